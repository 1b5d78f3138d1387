/*
 * Stores a hard-coded number in Id<T>.Value for each PKS_CZ_ type, all from one static method,
 * Api.GenerateId. The method takes no input and returns nothing, so its only effect is these
 * writes. Code that reads Id<T>.Value for one of these types sees the numbers below only after
 * GenerateId has run. From the eighth entry on, the list runs in ascending numeric order. The
 * seven entries before that are out of numeric place, and a few values fall outside the range most
 * entries share.
 */
namespace Message.Server.Game.Protocol.CZ
{
    using Engine.Foundation;

    /// <summary>
    /// Has no fields or instance members, only the static GenerateId, so callers use
    /// Api.GenerateId() directly and never need an instance.
    /// </summary>
    public class Api
    {
        /// <summary>
        /// Each line writes one literal into Id&lt;T&gt;.Value for one PKS_CZ_ type. Nothing is
        /// read, compared or branched on, so the order of the statements does not change the stored
        /// results. A second call writes the same numbers again.
        /// </summary>
        public static void GenerateId()
        {
            // This value and the next sit between 536873300 and 536873303 in the ascending run
            // further down. Search the whole method before giving a number from that stretch to a
            // new type.
            Id<PKS_CZ_DUNGEON_LOTTERY>.Value = 536873301;
            Id<PKS_CZ_BUY_BENEFIT_DUGEON_COUNT>.Value = 536873302;
            // The values here and on the next line fall between 536887297 and 536895488 in the
            // ascending run below, yet they are assigned up here.
            Id<PKS_CZ_REFRESH_DAILY_QUEST_STARS>.Value = 536887361;
            Id<PKS_CZ_QUICK_REFRESH_DAILY_QUEST_STARS>.Value = 536887362;
            // Out of numeric place: 536896512 belongs between 536896019 and 536899584 in the later
            // ascending run.
            Id<PKS_CZ_PLAYER_DETAIL_INFO>.Value = 536896512;
            // 536900096 is one below 536900097, which is assigned much later. The two numbers sit
            // next to each other even though the statements are far apart.
            Id<PKS_CZ_PVP_CHALLENGE>.Value = 536900096;
            // 536900887 fills the gap between 536900886 and 536900888, which are set further down.
            // Checking only the neighbouring lines there would miss this value.
            Id<PKS_CZ_NEED_TEAM_HELP>.Value = 536900887;
            // At 268436241 this is lower than every other value in the method, so it lies outside
            // the band the ascending run below starts from.
            Id<PKS_CZ_GlobalCHAT>.Value = 268436241;
            // From here to the end of the method each value is larger than the one before it. A
            // new entry can be placed by value, as long as the seven entries above are checked
            // too.
            Id<PKS_CZ_ENTER_WORLD>.Value = 536870928;
            Id<PKS_CZ_LEAVE_WORLD>.Value = 536870944;
            Id<PKS_CZ_MOVE_ZONE>.Value = 536870960;
            Id<PKS_CZ_ZONE_CHANGECHANNEL>.Value = 536870961;
            Id<PKS_CZ_CHARACTER_MOVE>.Value = 536871184;
            Id<PKS_CZ_CHARACTER_ATTACK>.Value = 536871200;
            Id<PKS_CZ_CHARACTER_TRIGGER>.Value = 536871216;
            Id<PKS_CZ_CHARACTER_GOODS>.Value = 536871220;
            Id<PKS_CZ_CHARACTER_COLLECT>.Value = 536871221;
            Id<PKS_CZ_REVIVE>.Value = 536871232;
            Id<PKS_CZ_HOLD>.Value = 536871233;
            Id<PKS_CZ_CHARACTER_AUTOATTACK>.Value = 536871234;
            Id<PKS_CZ_CHARACTER_AUTOPATHFINDING>.Value = 536871235;
            Id<PKS_CZ_SAVE_GUIDE>.Value = 536871236;
            Id<PKS_CZ_QUEST_WRAP>.Value = 536871237;
            Id<PKS_CZ_QUEST_PLAY_WRAP>.Value = 536871238;
            Id<PKS_CZ_EXAMINE_PC_INFO>.Value = 536871248;
            Id<PKS_CZ_CARD_EQUIP>.Value = 536871440;
            Id<PKS_CZ_ITEM_USE>.Value = 536871442;
            Id<PKS_CZ_ITEM_SELL>.Value = 536871443;
            Id<PKS_CZ_CARD_UNEQUIP>.Value = 536871456;
            Id<PKS_CZ_CARD_UPGRADE>.Value = 536871504;
            Id<PKS_CZ_CARD_EVOLUTION>.Value = 536871520;
            Id<PKS_CZ_ITEM_UNRAVEL>.Value = 536871522;
            Id<PKS_CZ_PC_EQUIP_INFO>.Value = 536871523;
            Id<PKS_CZ_ITEM_REINFORCE>.Value = 536871537;
            Id<PKS_CZ_ITEM_CALLREINFORCE>.Value = 536871538;
            Id<PKS_CZ_ITEM_COMBIN>.Value = 536871539;
            Id<PKS_CZ_GET_EMAILITEMS>.Value = 536871540;
            Id<PKS_CZ_ADD_INVENTORY_COUNT>.Value = 536871541;
            Id<PKS_CZ_ITEM_FORGE>.Value = 536871542;
            Id<PKS_CZ_EQUIP_STRENGTHEN>.Value = 536871552;
            Id<PKS_CZ_EQUIP_STAR>.Value = 536871554;
            Id<PKS_CZ_EQUIP_MOSAIC>.Value = 536871556;
            Id<PKS_CZ_EQUIP_EXCISE>.Value = 536871558;
            Id<PKS_CZ_EQUIP_PUNCH>.Value = 536871559;
            Id<PKS_CZ_EQUIP_OPEN_REFINING>.Value = 536871560;
            Id<PKS_CZ_EQUIP_RESET_REFINING>.Value = 536871568;
            Id<PKS_CZ_EQUIP_INTENSIFY_REFINING>.Value = 536871570;
            Id<PKS_CZ_ITEM_CONVERSION>.Value = 536871571;
            Id<PKS_CZ_ITEM_RANDOM_COMBIN>.Value = 536871572;
            Id<PKS_CZ_CHAT>.Value = 536871696;
            Id<PKS_CZ_EMOTICON>.Value = 536871712;
            Id<PKS_CZ_POSE>.Value = 536871728;
            Id<PKS_CZ_QUEST_COMPLETE>.Value = 536871936;
            Id<PKS_CZ_QUEST_ADD_NUM>.Value = 536871937;
            Id<PKS_CZ_CHARACTER_BUFF>.Value = 536872192;
            Id<PKS_CZ_CHARACTER_PET>.Value = 536872193;
            Id<PKS_CZ_CHARACTER_MOUNT>.Value = 536872194;
            Id<PKS_CZ_CHARACTER_APC>.Value = 536872195;
            Id<PKS_CZ_CHARACTER_SKILL>.Value = 536872448;
            Id<PKS_CZ_SKILL_SKILLSTART>.Value = 536872449;
            Id<PKS_CZ_SKILLBOTTON>.Value = 536872451;
            Id<PKS_CZ_SKILL_SKILLREADY>.Value = 536872452;
            Id<PKS_CZ_SKILL_SKILLPROCESS>.Value = 536872453;
            Id<PKS_CZ_SKILLUP>.Value = 536872454;
            Id<PKS_CZ_AUTOSKILL>.Value = 536872455;
            Id<PKS_CZ_SKILL_BREAKTHROUGH>.Value = 536872456;
            Id<PKS_CZ_TIME_FILTER>.Value = 536872704;
            Id<PKS_CZ_ADD_FRIEND>.Value = 536872706;
            Id<PKS_CZ_REMOVE_FRIEND>.Value = 536872707;
            Id<PKS_CZ_SEND_HEART>.Value = 536872708;
            Id<PKS_CZ_RECEIVE_HEART>.Value = 536872709;
            Id<PKS_CZ_SEARCH_FRIEND>.Value = 536872720;
            Id<PKS_CZ_FRIEND_LIST>.Value = 536872721;
            Id<PKS_CZ_PLAYER_NEARBY>.Value = 536872722;
            Id<PKS_CZ_HEART_LIST>.Value = 536872723;
            Id<PKS_CZ_FRIEND_DETAIL>.Value = 536872724;
            Id<PKS_CZ_HAS_NEW_HEART>.Value = 536872725;
            Id<PKS_CZ_FRIEND_CHALLENGE>.Value = 536872726;
            Id<PKS_CZ_CHANGE_STATE>.Value = 536872960;
            Id<PKS_CZ_UNION_ADD>.Value = 536873217;
            Id<PKS_CZ_UNION_REMOVE>.Value = 536873218;
            Id<PKS_CZ_UNION_APPLY>.Value = 536873219;
            Id<PKS_CZ_UNION_INVITE>.Value = 536873220;
            Id<PKS_CZ_GET_DUNGEONSTATE>.Value = 536873232;
            Id<PKS_CZ_ENTER_DUNGEON>.Value = 536873248;
            Id<PKS_CZ_RESET_DUNGEON_NUMBER>.Value = 536873264;
            Id<PKS_CZ_RESET_DUNGEON_STAMINA>.Value = 536873280;
            Id<PKS_CZ_LEAVE_DUNGEON>.Value = 536873296;
            Id<PKS_CZ_DUNGEON_END>.Value = 536873297;
            Id<PKS_CZ_DUNGEON_RAIDS>.Value = 536873298;
            Id<PKS_CZ_REFRESH_MONSTER>.Value = 536873299;
            // The sequence skips from 536873300 to 536873303. The two numbers in between are
            // assigned at the top of the method, not missing.
            Id<PKS_CZ_DUNGEON_AREA_REWARD>.Value = 536873300;
            Id<PKS_CZ_BUY_TEAM_DUNGEON_COUNT>.Value = 536873303;
            Id<PKS_CZ_QUICK_FINISH_DUNGEON>.Value = 536873304;
            Id<PKS_CZ_BUY_FAMILY_DUNGEON_COUNT>.Value = 536873305;
            Id<PKS_CZ_ENTER_FAMILY_DUNGEON>.Value = 536873312;
            Id<PKS_CZ_GET_ACTIVITY_REWARD>.Value = 536875008;
            Id<PKS_CZ_INTERACTION>.Value = 536875009;
            Id<PKS_CZ_EMAIL_ATTACHMENT>.Value = 536875024;
            Id<PKS_CZ_EMAIL_DELETE>.Value = 536875040;
            Id<PKS_CZ_EMAIL_READ>.Value = 536875056;
            Id<PKS_CZ_PICKUP_ATTACHMENT>.Value = 536875072;
            Id<PKS_CZ_EMAIL_OPENE_BOX>.Value = 536875073;
            Id<PKS_CZ_ADD_WONDERLAND_C_NUMBER>.Value = 536875088;
            Id<PKS_CZ_ADD_WONDERLAND_R_NUMBER>.Value = 536875089;
            Id<PKS_CZ_LEAVE_WONDERLAND>.Value = 536875090;
            Id<PKS_CZ_WONDERLAND_END>.Value = 536875091;
            Id<PKS_CZ_WONDERLAND_PRAYER>.Value = 536875092;
            Id<PKS_CZ_GET_PRAYER_REWARD>.Value = 536875093;
            Id<PKS_CZ_RESET_PRAYER>.Value = 536875094;
            Id<PKS_CZ_AREA_REWARD>.Value = 536875104;
            Id<PKS_CZ_JJC_ENTER>.Value = 536875264;
            Id<PKS_CZ_JJC_CHALLENGE_PC>.Value = 536875265;
            Id<PKS_CZ_JJC_REFRESH_CHALLENGER>.Value = 536875266;
            Id<PKS_CZ_JJC_CHALLENGE_NOW>.Value = 536875267;
            Id<PKS_CZ_JJC_BUY_CHALLENGE>.Value = 536875268;
            Id<PKS_CZ_JJC_SHOW_RANK>.Value = 536875269;
            Id<PKS_CZ_JJC_SHOW_VS_RECORD>.Value = 536875270;
            Id<PKS_CZ_JJC_ENABLE>.Value = 536875271;
            Id<PKS_CZ_JJC_CHALLENGE_FINISH>.Value = 536875272;
            Id<PKS_CZ_BATTLE_ENTER>.Value = 536875273;
            Id<PKS_CZ_JJC_SAVE_SKILL>.Value = 536875296;
            Id<PKS_CZ_JJC_VIDEO>.Value = 536875297;
            Id<PKS_CZ_AbilityBookRecast>.Value = 536879105;
            Id<PKS_CZ_AbilityBookOpen>.Value = 536879106;
            Id<PKS_CZ_ChooseAbilityRecast>.Value = 536879107;
            Id<PKS_CZ_PetGetResource>.Value = 536879108;
            Id<PKS_CZ_AbilityOpenSlot2>.Value = 536879109;
            Id<PKS_CZ_AbilityOpenSlot3>.Value = 536879110;
            Id<PKS_CZ_AbilityOpenSlot2And3>.Value = 536879111;
            Id<PKS_CZ_PET_BUY>.Value = 536879361;
            Id<PKS_CZ_PET_HATCH>.Value = 536879362;
            Id<PKS_CZ_MONSTERCARD_UNEQUIP>.Value = 536883472;
            Id<PKS_CZ_MONSTERCARD_EQUIP>.Value = 536883488;
            Id<PKS_CZ_MONSTERCARD_REINFORCE>.Value = 536883504;
            Id<PKS_CZ_MONSTERCARD_COMBIN>.Value = 536883520;
            Id<PKS_CZ_ADD_DEALNUM>.Value = 536883536;
            Id<PKS_CZ_CARD_DEAL>.Value = 536883552;
            Id<PKS_CZ_INVITE_HUNTER>.Value = 536883568;
            Id<PKS_CZ_OPEN_TAVERN_BOX>.Value = 536883584;
            Id<PKS_CZ_GET_TAVERN_BOX>.Value = 536883600;
            Id<PKS_CZ_REFRESH_TAVERN_BOX>.Value = 536883712;
            Id<PKS_CZ_GET_SHOP>.Value = 536883716;
            Id<PKS_CZ_OPEN_SHOP>.Value = 536883717;
            Id<PKS_CZ_BUY_GIFT_SHOP>.Value = 536883718;
            // The run jumps from 536883718 here to 536887297, then to 536895488 on the next line.
            // Two values in that range were assigned near the top.
            Id<PKS_CZ_EXCHANGE>.Value = 536887297;
            Id<PKS_CZ_PET_ACTIVATION>.Value = 536895488;
            Id<PKS_CZ_PET_FIGHTING>.Value = 536895504;
            Id<PKS_CZ_PET_REVIVE>.Value = 536895520;
            Id<PKS_CZ_PET_GAIN_EXP>.Value = 536895536;
            Id<PKS_CZ_PET_RAISE_STAR>.Value = 536895552;
            Id<PKS_CZ_PET_REINCARNATION>.Value = 536895568;
            Id<PKS_CZ_PET_GAIN_REINFORCE_EXP>.Value = 536895584;
            Id<PKS_CZ_PET_ON_DEAD>.Value = 536895600;
            Id<PKS_CZ_PET_TREASURE>.Value = 536895616;
            Id<PKS_CZ_PET_MOUNTS>.Value = 536895632;
            Id<PKS_CZ_GET_LEGEND_MOUNTS>.Value = 536895633;
            Id<PKS_CZ_ACTIVATE_MOUNTS>.Value = 536895634;
            Id<PKS_CZ_MOUNTS_STRENGTHEN_LEVEL>.Value = 536895635;
            Id<PKS_CZ_MOUNTS_STRENGTHEN_STAR>.Value = 536895636;
            Id<PKS_CZ_INVITE_JOIN_TEAM>.Value = 536896000;
            Id<PKS_CZ_ANSWER_INVITE_JOIN_TEAM>.Value = 536896001;
            Id<PKS_CZ_CREATE_TEAM>.Value = 536896002;
            Id<PKS_CZ_JOIN_TEAM>.Value = 536896003;
            Id<PKS_CZ_ANSWER_JOIN_TEAM>.Value = 536896004;
            Id<PKS_CZ_QUIT_TEAM>.Value = 536896005;
            Id<PKS_CZ_KICK_TEAM_MEMBER>.Value = 536896006;
            Id<PKS_CZ_DELETE_TEAM>.Value = 536896007;
            Id<PKS_CZ_PUBLISH_TEAM>.Value = 536896008;
            Id<PKS_CZ_TEAM_TYPE_LIST>.Value = 536896009;
            Id<PKS_CZ_UNPUBLISH_TEAM>.Value = 536896016;
            Id<PKS_CZ_TRANSFER_CAPTAIN>.Value = 536896017;
            Id<PKS_CZ_ANSWER_TRANSFER_CAPTAIN>.Value = 536896018;
            // The next value, 536899584, is far above this one. 536896512, which falls in that
            // gap, is assigned at the top of the method.
            Id<PKS_CZ_FOLLOW_CAPTAIN>.Value = 536896019;
            Id<PKS_CZ_JOININ_CAMP>.Value = 536899584;
            Id<PKS_CZ_REPLACE_CAMP>.Value = 536899600;
            Id<PKS_CZ_TOTEM_CHARGED>.Value = 536899616;
            Id<PKS_CZ_GET_ACQUISITION_TASK>.Value = 536899621;
            Id<PKS_CZ_FINISH_ACQUISITION_TASK>.Value = 536899632;
            Id<PKS_CZ_OPEN_ELECTION>.Value = 536899637;
            Id<PKS_CZ_CAMP_VOTE>.Value = 536899648;
            Id<PKS_CZ_CAMP_RUNFOR>.Value = 536899653;
            Id<PKS_CZ_CAMP_WORSHIP>.Value = 536899654;
            Id<PKS_CZ_CAMP_CELEBRITY>.Value = 536899655;
            Id<PKS_CZ_CAMP_LEADERBOARD>.Value = 536899656;
            Id<PKS_CZ_OPEN_CAMP_WORSHIP>.Value = 536899657;
            Id<PKS_CZ_OPEN_CAMP_CELEBRITY>.Value = 536899664;
            // The jump to 536900097 on the next line skips 536900096, which is set near the top.
            Id<PKS_CZ_USE_CAMP_SPEAKER>.Value = 536899665;
            Id<PKS_CZ_ANSWER_PVP_CHALLENGE>.Value = 536900097;
            Id<PKS_CZ_MAP_LOADING_DONE>.Value = 536900352;
            Id<PKS_CZ_ENTER_TEAM_BOSS_DUNGEON>.Value = 536900353;
            Id<PKS_CZ_STRANGER_LIST>.Value = 536900354;
            Id<PKS_CZ_USE_SPEAKER>.Value = 536900355;
            Id<PKS_CZ_HEARTBEAT>.Value = 536900356;
            Id<PKS_CZ_BACK_TO_BARRACK>.Value = 536900357;
            Id<PKS_CZ_GET_FIRST_SEVEN_DAILY>.Value = 536900608;
            Id<PKS_CZ_REPARATION_FIRST_SEVEN_DAILY>.Value = 536900613;
            Id<PKS_CZ_GET_WELFARE>.Value = 536900624;
            Id<PKS_CZ_GET_SIGNING_DAILY>.Value = 536900629;
            Id<PKS_CZ_REPARATION_SIGNING_DAILY>.Value = 536900640;
            Id<PKS_CZ_GET_LEVEL_REWARD>.Value = 536900645;
            Id<PKS_CZ_GET_ONLINE_REWARD>.Value = 536900656;
            Id<PKS_CZ_GET_GODDESS_POOL>.Value = 536900658;
            Id<PKS_CZ_CLOSE_GODDESS_POOL>.Value = 536900659;
            Id<PKS_CZ_GET_CHRISMAS_DAILY>.Value = 536900660;
            Id<PKS_CZ_GET_REDPACKET_WALL>.Value = 536900661;
            Id<PKS_CZ_RESET_REDPACKET_WALL>.Value = 536900662;
            Id<PKS_CZ_FAMILY_INFO>.Value = 536900864;
            Id<PKS_CZ_SEARCH_FAMILY>.Value = 536900865;
            Id<PKS_CZ_JOIN_FAMILY>.Value = 536900866;
            Id<PKS_CZ_CREATE_FAMILY>.Value = 536900867;
            Id<PKS_CZ_FAMILY_APPLY_LIST>.Value = 536900868;
            Id<PKS_CZ_FAMILY_APPLICATION_AGREE>.Value = 536900869;
            Id<PKS_CZ_ASSIGN_FAMILY_TITLE>.Value = 536900870;
            Id<PKS_CZ_QUIT_FAMILY>.Value = 536900871;
            Id<PKS_CZ_KICK_FAMILY_MEMBER>.Value = 536900872;
            Id<PKS_CZ_FAMILY_RANK>.Value = 536900873;
            Id<PKS_CZ_FAMILY_BLESS>.Value = 536900880;
            Id<PKS_CZ_FAMILY_CONTENT_EDIT>.Value = 536900881;
            Id<PKS_CZ_HELP_FAMILY_MEMBER>.Value = 536900882;
            Id<PKS_CZ_UNFREEZE_FAMILY_CONTRIBUTION>.Value = 536900883;
            Id<PKS_CZ_FAMILY_PRACTICE>.Value = 536900884;
            Id<PKS_CZ_FAMILY_PRACTICE_INFO>.Value = 536900885;
            // 536900886 is followed here by 536900888. The value one between them is assigned near
            // the top of the method.
            Id<PKS_CZ_CHOOSE_MAP>.Value = 536900886;
            Id<PKS_CZ_IGNORE_TEAM_HELP>.Value = 536900888;
            Id<PKS_CZ_OFFLINE_LOGIN>.Value = 536900889;
            Id<PKS_CZ_GIFT_CODE>.Value = 536900896;
            Id<PKS_CZ_GET_FAMILY_DUNGEON_INFO>.Value = 536900897;
            Id<PKS_CZ_GET_FAMILY_DUNGEON_FIRST>.Value = 536900898;
            Id<PKS_CZ_GET_FAMILY_DUNGEON_SINGLE>.Value = 536900899;
            Id<PKS_CZ_GET_FAMILY_DUNGEON_ACCUMULATE>.Value = 536900900;
            Id<PKS_CZ_GET_FAMILY_DUNGEON_REWARD>.Value = 536900901;
            Id<PKS_CZ_LEAVE_FAMILY_DUNGEON>.Value = 536900902;
            Id<PKS_CZ_GET_FAMILY_WAR_INFO>.Value = 536900903;
            Id<PKS_CZ_OPEN_FAMILY_WAR_MEMBER>.Value = 536900904;
            Id<PKS_CZ_SAVE_FAMILY_WAR_MEMBER>.Value = 536900905;
            Id<PKS_CZ_GET_FAMILY_WAR_REWARD>.Value = 536900912;
            Id<PKS_CZ_ENTER_FAMILY_WAR>.Value = 536900913;
            Id<PKS_CZ_COLLECT_ITEM>.Value = 536900914;
            Id<PKS_CZ_GET_FAMILY_WAR_OBSERVER_REWARD>.Value = 536900915;
            Id<PKS_CZ_GET_ACTIVITY_TREASURE_TASK>.Value = 536901120;
            Id<PKS_CZ_TREASURE_KILL_MONSTER>.Value = 536901121;
            Id<PKS_CZ_TREASURE_RANDOM_EVENT>.Value = 536901122;
            Id<PKS_CZ_ACTIVATION_CODE>.Value = 536901123;
            Id<PKS_CZ_CAMPBATTLE_INFO>.Value = 536901376;
            Id<PKS_CZ_CHANGE_NAME>.Value = 536901377;
            Id<PKS_CZ_GET_OFFLINE_REWARD>.Value = 536901378;
            Id<PKS_CZ_SAVE_ORDER>.Value = 536901632;
            Id<PKS_CZ_GET_RECHARGE_HISTORY>.Value = 536901633;
            Id<PKS_CZ_DELETE_RECHARGE_HISTORY>.Value = 536901634;
            Id<PKS_CZ_GET_VIP_REWARD>.Value = 536901635;
            Id<PKS_CZ_GET_FIRST_REWARD>.Value = 536901636;
            Id<PKS_CZ_GET_GROWTH_FUND>.Value = 536901637;
            Id<PKS_CZ_GET_SANTO_FUND>.Value = 536901638;
            Id<PKS_CZ_ACCUMULATE_REWARD>.Value = 536901639;
            Id<PKS_CZ_DAILY_REWARD>.Value = 536901640;
            Id<PKS_CZ_DAILY_COST>.Value = 536901641;
            Id<PKS_CZ_GET_TURNTABLE_HISTORY>.Value = 536901648;
            Id<PKS_CZ_GET_TURNTABLE_REWARD>.Value = 536901649;
            Id<PKS_CZ_DAILY_COST_DIAMOND>.Value = 536901650;
            Id<PKS_CZ_ACCUMULATE_DIAMOND_REWARD>.Value = 536901651;
            Id<PKS_CZ_GET_BONUS_TREASURE>.Value = 536901652;
            Id<PKS_CZ_GET_RECHARGE_TREASURE_RECEIVE>.Value = 536901653;
            Id<PKS_CZ_GET_RECHARGE_TREASURE_DAYS>.Value = 536901654;
            Id<PKS_CZ_GET_DIAMOND_TURNTABLE_REWARD>.Value = 536901655;
            Id<PKS_CZ_ACTIVATION_BOSS>.Value = 536901656;
            Id<PKS_CZ_ADD_OPEN_RECHARGE_TASK>.Value = 536901657;
            Id<PKS_CZ_GET_PRIVILEGE_GIFT_REWARD>.Value = 536901664;
            Id<PKS_CZ_EQUIP_TITLE>.Value = 536901888;
            Id<PKS_CZ_CAMP_HONOR_BATTLE_RANK>.Value = 536901920;
            Id<PKS_CZ_CAMP_HONOR_BATTLE_REWARD>.Value = 536901921;
            Id<PKS_CZ_BIND_LANRETIX_WECHAT>.Value = 536901922;
            Id<PKS_CZ_ENTER_FAMILY_BAR>.Value = 536901968;
            Id<PKS_CZ_GRAP_RED_PACKET>.Value = 536902000;
            Id<PKS_CZ_SHARE_RED_PACKET>.Value = 536902001;
            Id<PKS_CZ_LOVER_GET_ENGAGEMENT>.Value = 536903680;
            Id<PKS_CZ_LOVER_GET_WEDDINGTIMES>.Value = 536903681;
            Id<PKS_CZ_LOVER_CHOOSE_WEDDINGTIME>.Value = 536903682;
            Id<PKS_CZ_LOVER_GET_MARRIED_REQUSET>.Value = 536903683;
            Id<PKS_CZ_LOVER_GET_MARRIED_ANSWER>.Value = 536903684;
            Id<PKS_CZ_LOVER_DIVORCE>.Value = 536903685;
            Id<PKS_CZ_LOVER_GET_LOVER_CARDINFO>.Value = 536903686;
            Id<PKS_CZ_LOVER_GET_GIFTBAG>.Value = 536903687;
            Id<PKS_CZ_LOVER_USE_WEDDINGSPEAKER>.Value = 536903688;
            Id<PKS_CZ_LOVER_SEND_WEDDINGINVITATION>.Value = 536903689;
            Id<PKS_CZ_ENTER_MARRIAGE_DUNGEON>.Value = 536903696;
            Id<PKS_CZ_LOVER_SHOW_RANK>.Value = 536903697;
            Id<PKS_CZ_LOVER_GET_CURRENT_IDENTITY>.Value = 536903728;
            Id<PKS_CZ_LOVER_DEFAULT_SELECT>.Value = 536903729;
            Id<PKS_CZ_LOVER_SELECT>.Value = 536903730;
            Id<PKS_CZ_LOVER_SEND_BULLET_SCREEN>.Value = 536903731;
            Id<PKS_CZ_LOVER_SEND_FIREWORKS>.Value = 536903732;
            Id<PKS_CZ_EQUIP_BATPIZE>.Value = 536903744;
            Id<PKS_CZ_EQUIP_BATPIZE_BATCH>.Value = 536903745;
            Id<PKS_CZ_EQUIP_BATPIZE_CHOOSE>.Value = 536903746;
            Id<PKS_CZ_UPLOAD_FACE_URL>.Value = 536903760;
            Id<PKS_CZ_GEN_FACE_URL>.Value = 536903761;
            // This is the largest value in the main ascending run. The entries after it move to
            // much higher, separate values.
            Id<PKS_CZ_UNUSE_FACE_URL>.Value = 536903762;
            // 553648129 and the next value are well above the main run that ends at 536903762.
            Id<PKS_CZ_QueryNature>.Value = 553648129;
            Id<PKS_CZ_Operation>.Value = 553648144;
            // 570425360 is larger again than the two values before it, and smaller than the final
            // entry.
            Id<PKS_CZ_Command>.Value = 570425360;
            // 2147485832 is above int.MaxValue (2147483647), so C# types this literal as uint
            // rather than int. Value must accept that width for the assignment to compile.
            // Converting the stored number to int without a check would not give back 2147485832.
            Id<PKS_CZ_GM_COMMAND>.Value = 2147485832;
        }
    }
}
