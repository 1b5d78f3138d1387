/*
 * Builds the client's routing table for server-to-client game messages. Bind first runs the
 * GenerateId call of each of the two message namespaces. It then pairs every message type's
 * Id<...>.Value with a handler method through m_protocol.AddResponser, one call per type. The
 * calls are grouped by game feature under short labels. The only state involved is m_protocol,
 * which takes every pairing; the handlers are plain static methods that are looked up by name,
 * wrapped as Protocol.Responser delegates, and handed over here.
 */
using Engine.Foundation;
using UnityEngine;
using LitJson;
using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;

public static partial class NET
{
    internal static partial class GAME_RES
    {
        /// <summary>
        /// Registers the whole table in one pass with no branching, so every pairing below is made
        /// each time Bind runs. A message type gets a handler only if a line here names it. What
        /// happens when a second handler is added for an id that already has one is decided inside
        /// AddResponser, not in this method.
        /// </summary>
        internal static void Bind()
        {
            // Both GenerateId calls come before the first Id<...>.Value read in this method, so
            // every id used below is read after they return. New registrations belong below these
            // two lines, not above them. The CZ call is kept even though only ZC message types are
            // registered in this method.
            Message.Server.Game.Protocol.CZ.Api.GenerateId();
            // The ZC namespace supplies every message type in this method, including the two whose
            // type names begin with PKS_CC (card buy and job change). Those two are still read
            // through the ZC namespace, so they follow the same ordering rule as the rest.
            Message.Server.Game.Protocol.ZC.Api.GenerateId();

            // Each call has the same shape: the id of one message type, then a handler method
            // converted explicitly to Protocol.Responser. Because of that conversion, each
            // handler's parameter list and return type must match the Protocol.Responser delegate,
            // or the line will not compile. The name OnEnterWorld is resolved first among
            // GAME_RES's own static members and then among NET's, because C# searches enclosing
            // classes in that order.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ENTER_WORLD>.Value, (Protocol.Responser)OnEnterWorld);
            // Leave-world, back-to-barrack and new-instance messages sit next to enter-world. When
            // searching for the code that runs on PKS_ZC_NEW_INSTANCE_ID, look for OnNewInstance,
            // because the handler name drops the _ID part.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LEAVE_WORLD>.Value, (Protocol.Responser)OnLeaveWorld);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_BACK_TO_BARRACK>.Value, (Protocol.Responser)OnBackToBarrack);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_NEW_INSTANCE_ID>.Value, (Protocol.Responser)OnNewInstance);
            // Map choice, character info and face-URL messages follow. PKS_ZC_GEN_FACE_URL goes to
            // OnChangeFaceUrl, not to a method named after GEN, so a search by message name will
            // not find the handler.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHOOSE_MAP>.Value, (Protocol.Responser)OnChooseMap);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_INFO>.Value, (Protocol.Responser)OnCharacterInfo);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_GEN_FACE_URL>.Value, (Protocol.Responser)OnChangeFaceUrl);
            // Simple info messages for monsters, NPCs and pets each get their own handler.
            // PKS_ZC_PET_INFO and PKS_ZC_PET_SIMPLE_INFO are separate types and go to OnPetInfo
            // and OnPetSimpleInfo; changing one does not affect the other.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_MONSTER_SIMPLE_INFO>.Value, (Protocol.Responser)OnMonsterSimpleInfo);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_NPC_INFO>.Value, (Protocol.Responser)OnNpcInfo);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PET_INFO>.Value, (Protocol.Responser)OnPetInfo);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PET_SIMPLE_INFO>.Value, (Protocol.Responser)OnPetSimpleInfo);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_STAT>.Value, (Protocol.Responser)OnCharacterStat);
            // PKS_ZC_NATURELIST goes to OnNATURELIST, keeping the message's upper-case spelling in
            // the handler name.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_NATURELIST>.Value, (Protocol.Responser)OnNATURELIST);
            // Enter, leave and zone-change messages for characters. PKS_ZC_ENTER_ZONE and
            // PKS_ZC_ENTER_OTHER_ZONE are separate message types, each with its own handler.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_ENTER>.Value, (Protocol.Responser)OnCharacterEnter);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_LEAVE>.Value, (Protocol.Responser)OnCharacterLeave);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ENTER_ZONE>.Value, (Protocol.Responser)OnEnterZone);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ENTER_OTHER_ZONE>.Value, (Protocol.Responser)OnEnterOtherZone);
            // The three face-URL message types are split over three handlers: OnChangeFaceUrl for
            // generation, OnUploadFaceUrl for upload and OnUnUseFaceUrl for the unuse message.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_UPLOAD_FACE_URL>.Value, (Protocol.Responser)OnUploadFaceUrl);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_UNUSE_FACE_URL>.Value, (Protocol.Responser)OnUnUseFaceUrl);

            //Dungeon
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ENTER_DUNGEON>.Value, (Protocol.Responser)OnEnterDungeon);
            // In the dungeon group, handler names often differ from message names.
            // PKS_ZC_DUNGEON_MONSTER_REWARDS goes to OnDungeonRewards. PKS_ZC_DUNGEONSTATES goes
            // to OnDungeonInit. PKS_ZC_DUNGEON_AREA_REWARD goes to OnDungeonBoxReward.
            // PKS_ZC_DUNGEON_REWARD, a different type, goes to OnDungeonResult.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_DUNGEON_MONSTER_REWARDS>.Value, (Protocol.Responser)OnDungeonRewards);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_DUNGEON_RAIDS>.Value, (Protocol.Responser)OnDungeonRaids);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_DUNGEONSTATES>.Value, (Protocol.Responser)OnDungeonInit);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_DUNGEON_AREA_REWARD>.Value, (Protocol.Responser)OnDungeonBoxReward);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_DUNGEON_REWARD>.Value, (Protocol.Responser)OnDungeonResult);
            // The reset-number message goes to OnDungeonRestNumber. The benefit-count purchase
            // type is spelled PKS_ZC_BUY_BENEFIT_DUGEON_COUNT and goes to OnBenefitDungeonBuy. The
            // stamina reset goes to OnDungeonBuyStamina.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_RESET_DUNGEON_NUMBER>.Value, (Protocol.Responser)OnDungeonRestNumber);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_BUY_BENEFIT_DUGEON_COUNT>.Value, (Protocol.Responser)OnBenefitDungeonBuy);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_RESET_DUNGEON_STAMINA>.Value, (Protocol.Responser)OnDungeonBuyStamina);

            //WorldLand
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_WONDERLAND_STATE>.Value, (Protocol.Responser)OnWonderLandState);
            // Although the group label says WorldLand, every message and handler here uses
            // WonderLand. Prayer goes to OnWonderLandPray, and PKS_ZC_GET_PRAYER goes to
            // OnWonderLandPrayObtain.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_WONDERLAND_PRAYER>.Value, (Protocol.Responser)OnWonderLandPray);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_GET_PRAYER>.Value, (Protocol.Responser)OnWonderLandPrayObtain);
            // PKS_ZC_ADD_WONDERLAND_C_NUMBER goes to OnWonderLandBuyEnterNum. The generic
            // PKS_ZC_AREA_REWARD also lands in this group, on OnWonderLandBoxReward. It is a
            // separate type from PKS_ZC_DUNGEON_AREA_REWARD above.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ADD_WONDERLAND_C_NUMBER>.Value, (Protocol.Responser)OnWonderLandBuyEnterNum);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_AREA_REWARD>.Value, (Protocol.Responser)OnWonderLandBoxReward);

            // The list form of character entry, PKS_ZC_CHARACTER_ENTERList, goes to OnPCEnetr
            // (name as it stands). The single PKS_ZC_CHARACTER_ENTER above goes to
            // OnCharacterEnter. These are two handlers for two types.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_ENTERList>.Value, (Protocol.Responser)OnPCEnetr);
            // Simple character info goes to OnSimplePCEnter, so it sits with the entry handlers
            // rather than with the other simple-info messages above.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHAR_SIMPLE_INFO>.Value, (Protocol.Responser)OnSimplePCEnter);
            // The List variants for monsters, NPCs, derives and pets all go to
            // OnEnterZone-prefixed handlers. The single-object variants above go to the *Info
            // handlers instead.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_MONSTER_INFOList>.Value, (Protocol.Responser)OnEnterZoneMonster);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_NPC_INFOList>.Value, (Protocol.Responser)OnEnterZoneNpc);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_DERIVE_INFOList>.Value, (Protocol.Responser)OnEnterZoneDerive);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PET_INFOList>.Value, (Protocol.Responser)OnEnterZonePet);
            // PKS_ZC_PET_LIST goes to OnInitPet. It is separate from PKS_ZC_PET_INFOList on the
            // line above and from PKS_ZC_UPDATE_PET_LIST in the later pet group.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PET_LIST>.Value, (Protocol.Responser)OnInitPet);
            // The APC list goes to OnEnterZoneApc. The single PKS_ZC_APC_INFO is registered much
            // later, under the APC label, with OnAPCInfo.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_APC_INFOList>.Value, (Protocol.Responser)OnEnterZoneApc);

            // Removal messages for each object kind. Note that PKS_ZC_PET_REMOVE goes to
            // OnRemovePet here, while the later PKS_ZC_REMOVE_PET goes to OnPetRemove: two types
            // and two handlers with near-identical names.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_MONSTER_REMOVE>.Value, (Protocol.Responser)OnMonsterRemove);
            // PKS_ZC_DERIVE_SIMPLE_INFO is registered among the removals rather than with the
            // other simple-info messages; only its position differs, not how it is registered.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_DERIVE_SIMPLE_INFO>.Value, (Protocol.Responser)OnDeriveSimpleInfo);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_DERIVE_REMOVE>.Value, (Protocol.Responser)OnDeriveRemove);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PET_REMOVE>.Value, (Protocol.Responser)OnRemovePet);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_APC_REMOVE>.Value, (Protocol.Responser)OnAPCRemove);
            // PKS_ZC_INSTANCES_REMOVE has its own handler, separate from the per-kind removals
            // above it.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_INSTANCES_REMOVE>.Value, (Protocol.Responser)OnInstancesRemove);

            //JJC
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_BATTLE_ENTER>.Value, (Protocol.Responser)OnBattleEntry);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHECK_ENTER>.Value, (Protocol.Responser)OnCheckJJCEnter);

            // Field-object movement messages go to character-named handlers:
            // PKS_ZC_FieldObject_MOVE goes to OnCharacterMove, and PKS_ZC_FieldObject_Position
            // goes to OnFieldObjectPosition.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FieldObject_MOVE>.Value, (Protocol.Responser)OnCharacterMove);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FieldObject_Position>.Value, (Protocol.Responser)OnFieldObjectPosition);
            // OnCharacterStop handles the stop message.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_STOP>.Value, (Protocol.Responser)OnCharacterStop);
            // HP and EP each come as a single message, a broadcast variant and a combined HPEP
            // message, and all four have distinct handlers. Changing how HP is applied can
            // therefore mean touching OnCharacterHP, OnCharacterHPBroadcast and OnCharacterHPEP.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_HP>.Value, (Protocol.Responser)OnCharacterHP);
            // The broadcast HP variant has its own handler, OnCharacterHPBroadcast, separate from
            // the single HP message.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_HP_BROADCAST>.Value, (Protocol.Responser)OnCharacterHPBroadcast);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_EP>.Value, (Protocol.Responser)OnCharacterEP);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_HPEP>.Value, (Protocol.Responser)OnCharacterHPEP);
            // There are three buff message types. PKS_ZC_CHARACTER_BUFF goes to OnCharacterBuff,
            // PKS_ZC_BUFF to OnBuff, and PKS_ZC_BUFFS to OnCharacterBuffs. The plural message
            // shares the Character prefix with the first handler, not the second.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_BUFF>.Value, (Protocol.Responser)OnCharacterBuff);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_BUFF>.Value, (Protocol.Responser)OnBuff);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_BUFFS>.Value, (Protocol.Responser)OnCharacterBuffs);
            // PKS_ZC_CONTRAL goes to OnActorControl. The message type's spelling is kept as it
            // stands.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CONTRAL>.Value, (Protocol.Responser)OnActorControl);
            // Attack, skill, buff damage and skill process each get one handler.
            // PKS_ZC_SKILL_SKILLPROCESS goes to OnSkillProcess.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_ATTACK>.Value, (Protocol.Responser)OnCharacterAttack);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL>.Value, (Protocol.Responser)OnCharacterSkill);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_BUFFDAMAGE>.Value, (Protocol.Responser)OnCharacterBuffDamage);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_SKILL_SKILLPROCESS>.Value, (Protocol.Responser)OnSkillProcess);
            // Reward, level-up and revive messages. The broadcast level-up goes to OnPCLevelUp,
            // separate from the single one (OnLevelUp). Broadcast variants use the OnPC prefix,
            // and the job-change group follows the same pattern.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_REWARD>.Value, (Protocol.Responser)OnReward);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LEVELUP>.Value, (Protocol.Responser)OnLevelUp);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LEVELUP_BROADCAST>.Value, (Protocol.Responser)OnPCLevelUp);
            // OnRevive handles the revive message.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_REVIVE>.Value, (Protocol.Responser)OnRevive);

            //Item
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CARD_EQUIP>.Value, (Protocol.Responser)OnCardEquip);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CARD_UNEQUIP>.Value, (Protocol.Responser)OnCardUnEquip);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_UPDATE>.Value, (Protocol.Responser)OnItemsUpdate);
            // Opening a shop and getting a shop are separate types, handled by OnOpenShop and
            // OnGetShop.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_OPEN_SHOP>.Value, (Protocol.Responser)OnOpenShop);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_GET_SHOP>.Value, (Protocol.Responser)OnGetShop);
            // Card removal, item sale and card addition are handled by OnCardRemove, OnItemSell
            // and OnCardAdd.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CARD_REMOVE>.Value, (Protocol.Responser)OnCardRemove);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_SELL>.Value, (Protocol.Responser)OnItemSell);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CARD_ADD>.Value, (Protocol.Responser)OnCardAdd);
            // This type's name begins with PKS_CC, yet it is taken from the ZC namespace like
            // every other line here. Its handler is OnItemBuy, not a card-named method.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_CC_CARD_BUY>.Value, (Protocol.Responser)OnItemBuy);
            // PKS_ZC_EXCHANGERESULTLIST goes to OnEXCHANGERESULTLIST, keeping the upper-case
            // spelling.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_EXCHANGERESULTLIST>.Value, (Protocol.Responser)OnEXCHANGERESULTLIST);
            //Equip
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_EQUIP_STRENGTHEN>.Value, (Protocol.Responser)OnItemRefine);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_EQUIP_STAR>.Value, (Protocol.Responser)OnItemRaiseStar);
            //Item 
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_USE>.Value, (Protocol.Responser)OnItemUse);
            // Chat
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHAT>.Value, (Protocol.Responser)OnChat);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHAT_LIST>.Value, (Protocol.Responser)OnTextChatMsg);
            // PKS_ZC_SILENCE goes to OnForbitTalk, so searching for Silence will not find the
            // handler.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_SILENCE>.Value, (Protocol.Responser)OnForbitTalk);
            // Single emoticon messages and emoticon lists have separate handlers, OnEmoticon and
            // OnEmoticonList.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_EMOTICON>.Value, (Protocol.Responser)OnEmoticon);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_EMOTICONLIST>.Value, (Protocol.Responser)OnEmoticonList);
            //POSE
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_POSE>.Value, (Protocol.Responser)OnPose);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_INTERACTION>.Value, (Protocol.Responser)OnInteraction);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_INTERACTION_BROADCAST>.Value, (Protocol.Responser)OnInteractionBroadCast);
            // PKS_ZC_INTERACTION_UIOPEN goes to OnInteractionOpenUI.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_INTERACTION_UIOPEN>.Value, (Protocol.Responser)OnInteractionOpenUI);
            //Quest
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_QUEST_LIST>.Value, (Protocol.Responser)QuestInit);
            // Single quest info, notify and remove messages each have their own handler.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_QUEST>.Value, (Protocol.Responser)OnQuestInfo);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_QUEST_NOTIFY>.Value, (Protocol.Responser)OnQuestNotify);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_QUEST_REMOVE>.Value, (Protocol.Responser)OnQuestRemove);
            // PKS_ZC_PLAY_WRAP goes to OnQuestPlayWrap, inside the quest group.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PLAY_WRAP>.Value, (Protocol.Responser)OnQuestPlayWrap);

            //Skill
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_SKILLUP>.Value, (Protocol.Responser)OnSkillUpgrade);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_SKILL_BREAKTHROUGH>.Value, (Protocol.Responser)OnSkillBreakThrough);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_SKILL_LIST>.Value, (Protocol.Responser)OnSkillChangeList);
            // PKS_ZC_JJC_SKILL goes to OnPVPSkillUpdate, so it is found under the PVP name rather
            // than the message's own prefix.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_JJC_SKILL>.Value, (Protocol.Responser)OnPVPSkillUpdate);

            //Job
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_CHANGEJOB>.Value, (Protocol.Responser)OnCharacterJobChange);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_CHANGEJOB_BROADCAST>.Value, (Protocol.Responser)OnPCJobChange);
            // The third job-change type is named PKS_CC_CHANGEJOB but is read from the ZC
            // namespace. It goes to OnJobChangeRes.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_CC_CHANGEJOB>.Value, (Protocol.Responser)OnJobChangeRes);

            //APC
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_APC_INFO>.Value, (Protocol.Responser)OnAPCInfo);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PC_EQUIP_INFO>.Value, (Protocol.Responser)OnShowTargetEquip);

            //Pvp pc切换地图
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHANGECHANNEL>.Value, (Protocol.Responser)OnCHANGECHANNEL);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_AnotherSiteLogin>.Value, (Protocol.Responser)OnAnotherSiteLogin);

            //AbilityBook
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_AbilityBook>.Value, (Protocol.Responser)OnAbilityBook);

            // Currency
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_Currencies>.Value, (Protocol.Responser)OnCurrencies);
           
            //recast
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_RecastResult>.Value, (Protocol.Responser)OnRecastResult);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_EnterWordAbilityBooksInfo>.Value, (Protocol.Responser)OnEnterWordAbilityBooksInfo);

            //Pet
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PetResourcesList>.Value, (Protocol.Responser)OnPetResourcesList);
            // PKS_ZC_AbiltyAttribute goes to OnAbiltyAttribute. Both keep the spelling as it
            // stands.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_AbiltyAttribute>.Value, (Protocol.Responser)OnAbiltyAttribute);
            // A single pet resource goes to OnPetResource, separate from the resource list above.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PetResource>.Value, (Protocol.Responser)OnPetResource);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_AbilityOpenSlot2>.Value, (Protocol.Responser)OnAbilityOpenSlot2);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_AbilityOpenSlot3>.Value, (Protocol.Responser)OnAbilityOpenSlot3);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_AbilityOpenSlot2And3>.Value, (Protocol.Responser)OnAbilityOpenSlot2And3);

            //Diamond
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PetBuy>.Value, (Protocol.Responser)OnPKS_ZC_PetBuy);
            // OnPKS_ZC_PetHatch is a different method from OnPetHatch, which the later pet group
            // registers for PKS_ZC_PET_REINCARNATION.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PetHatch>.Value, (Protocol.Responser)OnPKS_ZC_PetHatch);

            // ConcordSys
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_JJC_ENTER>.Value, (Protocol.Responser)OnJJCPanelEnter);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_JJC_REFRESH_CHALLENGER>.Value, (Protocol.Responser)OnJJCRefreshChallenger);
            // The rank view goes to OnShowRankList, and the VS record goes to
            // OnShowArenaFightRecList.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_JJC_SHOW_RANK>.Value, (Protocol.Responser)OnShowRankList);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_JJC_SHOW_VS_RECORD>.Value, (Protocol.Responser)OnShowArenaFightRecList);
            // Challenge-now goes to OnChallengeImmed. The challenge purchase goes to
            // OnBuyChallengeCnt.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_JJC_CHALLENGE_NOW>.Value, (Protocol.Responser)OnChallengeImmed);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_JJC_BUY_CHALLENGE>.Value, (Protocol.Responser)OnBuyChallengeCnt);
            // PKS_ZC_JJC_CHALLENGE_RESULT goes to OnStartChallenge, and PKS_ZC_JJC_NEW goes to
            // OnRankGoDown. In both cases the handler name does not follow from the message name.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_JJC_CHALLENGE_RESULT>.Value, (Protocol.Responser)OnStartChallenge);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_JJC_NEW>.Value, (Protocol.Responser)OnRankGoDown);
            // The enable message goes to OnJJCEnable, and the video message goes to OnShowReply.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_JJC_ENABLE>.Value, (Protocol.Responser)OnJJCEnable);            
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_JJC_VIDEO>.Value, (Protocol.Responser)OnShowReply);

            //WorldBoss
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_BOSSWORNING>.Value, (Protocol.Responser)OnBossWorning);

            //Upgrade
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_REINFORCE>.Value, (Protocol.Responser)OnItemActive);
            // Combine and random combine are separate types with separate handlers.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_COMBIN>.Value, (Protocol.Responser)OnItemCombine);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_RANDOM_COMBIN>.Value, (Protocol.Responser)OnItemRandomCombine);
            // PKS_ZC_ITEM_CONVERSION goes to OnItemConvert, and forge goes to OnItemForge.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_CONVERSION>.Value, (Protocol.Responser)OnItemConvert);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_FORGE>.Value, (Protocol.Responser)OnItemForge);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_CALLREINFORCE>.Value, (Protocol.Responser)OnItemReinforce);
            // Reinforce states go to OnInitEquipReInforceState, which is named as an initializer.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_REINFORCE_STATES>.Value, (Protocol.Responser)OnInitEquipReInforceState);

            //MonsterCard
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_MONSTERCARD_EQUIP>.Value, (Protocol.Responser)OnMonsterEquipResult);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_MONSTERCARD_UNEQUIP>.Value, (Protocol.Responser)OnMonsterUnequipResult);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_MONSTERCARD_INFO>.Value, (Protocol.Responser)OnMonsterCardInfo);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_MONSTERCARD_UPDATE>.Value, (Protocol.Responser)OnMonsterCardUpdate);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_MONSTERCARD_REINFORCE>.Value, (Protocol.Responser)OnMonsterCardUpgrade);

            //Battle
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_POWER>.Value, (Protocol.Responser)OnUpdateBattlePower);

            //Guide
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_SEND>.Value, (Protocol.Responser)OnSend);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_GUIDE_INFO>.Value, (Protocol.Responser)OnRecGuideInfo);

            //Friend
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FRIEND_LIST>.Value, (Protocol.Responser)OnFriendListResult);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PLAYER_NEARBY>.Value, (Protocol.Responser)OnNearByResult);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_HEART_LIST>.Value, (Protocol.Responser)OnHeartListResult);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_SEARCH_FRIEND_INFO>.Value, (Protocol.Responser)OnFindFriendResult);
            // PKS_ZC_PLAYER_DETAIL_INFO goes to OnFriendDetail, even though the message name says
            // player rather than friend.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PLAYER_DETAIL_INFO>.Value, (Protocol.Responser)OnFriendDetail);
            // Adding and removing friends, and sending and receiving hearts, each have one
            // handler.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ADD_FRIEND>.Value, (Protocol.Responser)OnAddFriend);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_REMOVE_FRIEND>.Value, (Protocol.Responser)OnRemoveFriend);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_SEND_HEART>.Value, (Protocol.Responser)OnSendHeart);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_RECEIVE_HEART>.Value, (Protocol.Responser)OnReceiveHeart);

            // The heart notify and new-heart messages are two types. PKS_ZC_NOTIFY_HEART goes to
            // OnNotiFyHeart and PKS_ZC_HAS_NEW_HEART goes to OnNewHeart.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_NOTIFY_HEART>.Value, (Protocol.Responser)OnNotiFyHeart);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_HAS_NEW_HEART>.Value, (Protocol.Responser)OnNewHeart);

            // The friend challenge is registered separately, at the end of the friend group.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FRIEND_CHALLENGE>.Value, (Protocol.Responser)OnFriendChallenge);

            //Email
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_EMAIL_OPENE_BOX>.Value, (Protocol.Responser)OnEmailOpen);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_EMAIL_READ>.Value, (Protocol.Responser)OnEmailDetail);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ATTACHMENT_PICKUP>.Value, (Protocol.Responser)OnEmailAttachment);
            // The remind and email-items update messages finish the group.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_EMAIL_REMIND>.Value, (Protocol.Responser)OnEmailRemind);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_UPDATE_EMAILITEMS>.Value, (Protocol.Responser)OnEmailItemsUpdate);
            //Activity
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ACTIVITY_VALUE>.Value, (Protocol.Responser)OnActivityBoxInfo);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_GET_ACTIVITY_REWARD>.Value, (Protocol.Responser)OnGetActivityReward);

            //猎人交易
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_TAVERN_INFO>.Value, (Protocol.Responser)OnHunterTradeCnt);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ADD_DEALNUM>.Value, (Protocol.Responser)OnHunterBuyCnt);
            // PKS_ZC_CARD_DEAL goes to OnHunterBuyMonsterCard, and the hunter invite goes to
            // OnHunterInvite.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CARD_DEAL>.Value, (Protocol.Responser)OnHunterBuyMonsterCard);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_INVITE_HUNTER>.Value, (Protocol.Responser)OnHunterInvite);
            // The tavern box info goes to OnHunterBox, and getting the tavern box goes to
            // OnHunterBoxCard.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_TAVERN_BOX_INFO>.Value, (Protocol.Responser)OnHunterBox);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_GET_TAVERN_BOX>.Value, (Protocol.Responser)OnHunterBoxCard);
            // 背包扩充
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ADD_INVENTORY_COUNT>.Value, (Protocol.Responser)OnPackAdd);

            //Compose
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_UNRAVEL>.Value, (Protocol.Responser)OnItemDecompose);

            // The equip mosaic, excise and punch messages go to OnJewelAss, OnJewelDisass and
            // OnJewelPun respectively. The names are used as they stand.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_EQUIP_MOSAIC>.Value, (Protocol.Responser)OnJewelAss);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_EQUIP_EXCISE>.Value, (Protocol.Responser)OnJewelDisass);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_EQUIP_PUNCH>.Value, (Protocol.Responser)OnJewelPun);

            //NICE
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_DUNGEON_LOTTERY_LIST>.Value, (Protocol.Responser)OnDungeonLottery);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_DUNGEON_LOTTERY_REWARD>.Value, (Protocol.Responser)OnDungeonLotteryReward);
            //Quest
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_UPDATE_QUESTS>.Value, (Protocol.Responser)OnQuestInfoList);

            //boardcast
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_BROADCAST_LIST>.Value, (Protocol.Responser)OnBroadcastList);

            //pet
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PET_ACTIVATION>.Value, (Protocol.Responser)OnPetActive);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_UPDATE_PET_LIST>.Value, (Protocol.Responser)OnPetUpdate);
            // PKS_ZC_REMOVE_PET goes to OnPetRemove. This is a different pair from
            // PKS_ZC_PET_REMOVE → OnRemovePet near the top.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_REMOVE_PET>.Value, (Protocol.Responser)OnPetRemove);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PET_FIGHTING>.Value, (Protocol.Responser)OnPetFighting);
            // PKS_ZC_PET_GAIN_EXP goes to OnPetLevelEXP, and PKS_ZC_PET_GAIN_REINFORCE_EXP goes to
            // OnPetQualityEXP1.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PET_GAIN_EXP>.Value, (Protocol.Responser)OnPetLevelEXP);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PET_REVIVE>.Value, (Protocol.Responser)OnPetRevive);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PET_GAIN_REINFORCE_EXP>.Value, (Protocol.Responser)OnPetQualityEXP1);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PET_RAISE_STAR>.Value, (Protocol.Responser)OnPetRaiseStar);
            // PKS_ZC_PET_REINCARNATION goes to OnPetHatch, which is a different method from
            // OnPKS_ZC_PetHatch registered under the Diamond label.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PET_REINCARNATION>.Value, (Protocol.Responser)OnPetHatch);
            // Treasure and treasure refresh are separate types, handled by OnPetTreasure and
            // OnPetTreasureRefresh.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PET_TREASURE>.Value, (Protocol.Responser)OnPetTreasure);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PET_TREASURE_REFRESH>.Value, (Protocol.Responser)OnPetTreasureRefresh);

            //传奇坐骑
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_GET_LEGEND_MOUNTS>.Value, (Protocol.Responser)OnGetGiftMount);
            //阵营
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_JOININ_CAMP>.Value, (Protocol.Responser)OnCampJoin);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_REPLACE_CAMP>.Value, (Protocol.Responser)OnCampChange);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_TOTEM_CHARGED>.Value, (Protocol.Responser)OnCampTotemCharge);
            //team
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_INVITE_JOIN_TEAM>.Value, (Protocol.Responser)OnInviteJoinTeam);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ASK_INVITE_JOIN_TEAM>.Value, (Protocol.Responser)OnAskInviteJoinTeam);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ANSWER_INVITE_JOIN_TEAM>.Value, (Protocol.Responser)OnAnswerInviteJoinTeam);
            // Creating a team, asking to join and joining are handled by OnCreateTeam,
            // OnAskJoinTeam and OnJoinTeam.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CREATE_TEAM>.Value, (Protocol.Responser)OnCreateTeam);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ASK_JOIN_TEAM>.Value, (Protocol.Responser)OnAskJoinTeam);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_JOIN_TEAM>.Value, (Protocol.Responser)OnJoinTeam);
            // PKS_ZC_ANSWER_ASK_JOIN_TEAM goes to OnAnswerJoinTeam. PKS_ZC_ANSWER_JOIN_TEAM,
            // further down, goes to OnAnswerCaptain. The handler names do not match the message
            // names.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ANSWER_ASK_JOIN_TEAM>.Value, (Protocol.Responser)OnAnswerJoinTeam);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_TEAM_MEMBER>.Value, (Protocol.Responser)OnTeamMember);
            // Quitting the team yourself and another member quitting are two types, handled by
            // OnQuitTeam and OnMemberQuitTeam.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_QUIT_TEAM>.Value, (Protocol.Responser)OnQuitTeam);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_MEMBER_QUIT_TEAM>.Value, (Protocol.Responser)OnMemberQuitTeam);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_KICK_TEAM_MEMBER>.Value, (Protocol.Responser)OnKickTeamMember);
            // Publishing, the team type list and unpublishing are handled by OnPublishTeam,
            // OnTeamTypeList and OnUnpublishTeam.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PUBLISH_TEAM>.Value, (Protocol.Responser)OnPublishTeam);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_TEAM_TYPE_LIST>.Value, (Protocol.Responser)OnTeamTypeList);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_UNPUBLISH_TEAM>.Value, (Protocol.Responser)OnUnpublishTeam);
            // The ask-transfer and transfer captain messages are handled by OnASKTransferCaptain
            // and OnTransferCaptain.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ASK_TRANSFER_CAPTAIN>.Value, (Protocol.Responser)OnASKTransferCaptain);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_TRANSFER_CAPTAIN>.Value, (Protocol.Responser)OnTransferCaptain);
            // Member online, offline and HP updates have their own handlers, separate from the
            // character HP handlers above.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_TEAM_MEMBER_ONLINE>.Value, (Protocol.Responser)OnTeamMemberOnline);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_TEAM_MEMBER_OFFLINE>.Value, (Protocol.Responser)OnTeamMemberOffline);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_TEAM_MEMBER_HP>.Value, (Protocol.Responser)OnTeamMemberHP);
            // PKS_ZC_ANSWER_JOIN_TEAM goes to OnAnswerCaptain; see the paired line above for the
            // look-alike type.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ANSWER_JOIN_TEAM>.Value, (Protocol.Responser)OnAnswerCaptain);
            // PKS_ZC_BUY_TEAM_DUNGEON_COUNT goes to OnTeamNormalDungeonBuy, and following the
            // captain goes to OnFollowCaptain.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_BUY_TEAM_DUNGEON_COUNT>.Value, (Protocol.Responser)OnTeamNormalDungeonBuy);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FOLLOW_CAPTAIN>.Value, (Protocol.Responser)OnFollowCaptain);
            // PKS_ZC_MAP_WAITING_TIME_END goes to OnMapWaitingEnd.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_MAP_WAITING_TIME_END>.Value, (Protocol.Responser)OnMapWaitingEnd);

            // PK
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ASK_PVP_CHALLENGE>.Value, (Protocol.Responser)OnAskPVPChallenge);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PVP_CHALLENGE>.Value, (Protocol.Responser)OnPVPChallenge);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_STREANGER_LIST>.Value, (Protocol.Responser)OnReflushOnLine);

            // 各种野外boss
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_NPC_APPEAR>.Value, (Protocol.Responser)OnWorldBossInfo);
            // PKS_ZC_NPC_DISAPPEAR goes to OnWorldBossRemove.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_NPC_DISAPPEAR>.Value, (Protocol.Responser)OnWorldBossRemove);

            // 各种野外新手BOSS
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ENTER_TEAM_BOSS_DUNGEON>.Value, (Protocol.Responser)OnEnterTeamBossDungeon);

            //采集任务
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ACQUISITION_TASK>.Value, (Protocol.Responser)OnAcquisitionTask);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_GET_ACQUISITION_TASK>.Value, (Protocol.Responser)OnReceiveBuildMession);
            
            // PKS_ZC_ANNOUNCEMENT goes to OnNotice, and PKS_ZC_USE_SPEAKER goes to OnSpeaker.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ANNOUNCEMENT>.Value, (Protocol.Responser)OnNotice);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_USE_SPEAKER>.Value, (Protocol.Responser)OnSpeaker);
            // The heartbeat message goes to OnHeartbeat.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_HEARTBEAT>.Value, (Protocol.Responser)OnHeartbeat);
            // PKS_ZC_OFFLINE_LOGIN goes to OnUseReconnect.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_OFFLINE_LOGIN>.Value, (Protocol.Responser)OnUseReconnect);

            // PKS_ZC_ACQUISITION_BRICK_ID goes to OnReceiveGemId.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ACQUISITION_BRICK_ID>.Value, (Protocol.Responser)OnReceiveGemId);

            /// PVP相关
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PVP_DEAD>.Value, (Protocol.Responser)NET.OnResponsePVPDead);
            // The PVP kill handler is qualified with NET. in the same way as the PVP dead handler
            // above.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PVP_KILL>.Value, (Protocol.Responser)NET.OnResponsePVPKill);
            
            //福利相关
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_WELFARE>.Value, (Protocol.Responser)OnWelfare);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FIRST_SEVEN_DAILY>.Value, (Protocol.Responser)OnWelfare7Days);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHRISTMAS_SEVEN_DAILY>.Value, (Protocol.Responser)OnChristmas);
            // PKS_ZC_SIGNING_DAILY goes to OnSign. The level and online rewards go to
            // OnWelfareLevel and OnWelfareOnline.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_SIGNING_DAILY>.Value, (Protocol.Responser)OnSign);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LEVEL_REWARD>.Value, (Protocol.Responser)OnWelfareLevel);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ONLINE_REWARD>.Value, (Protocol.Responser)OnWelfareOnline);
            // The offline reward info goes to OnOfflineExp, and getting the offline reward goes to
            // OnGetOfflineExp. Both handler names say Exp where the messages say reward.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_OFFLINE_REWARD_INFO>.Value, (Protocol.Responser)OnOfflineExp);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_GET_OFFLINE_REWARD>.Value, (Protocol.Responser)OnGetOfflineExp);

            // The change-name message goes to OnChangeName.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHANGE_NAME>.Value, (Protocol.Responser)OnChangeName);

            // 阵营战
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_OPEN_ELECTION>.Value, (Protocol.Responser)OnOpenElection);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CAMP_VOTE>.Value, (Protocol.Responser)OnCampVote);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CAMP_RUNFOR>.Value, (Protocol.Responser)OnCampRunFor);
            // PKS_ZC_CAMP_WORSHIP and PKS_ZC_OPEN_CAMP_WORSHIP are two types with two handlers,
            // and the same holds for celebrity. Editing OnCampWorship does not change
            // OnCampOpenWorship.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CAMP_WORSHIP>.Value, (Protocol.Responser)OnCampWorship);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CAMP_CELEBRITY>.Value, (Protocol.Responser)OnCampCelebrity);
            // The leaderboard goes to OnCampLeaderBoard.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CAMP_LEADERBOARD>.Value, (Protocol.Responser)OnCampLeaderBoard);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_OPEN_CAMP_WORSHIP>.Value, (Protocol.Responser)OnCampOpenWorship);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_OPEN_CAMP_CELEBRITY>.Value, (Protocol.Responser)OnCampOpenCelebrity);
            
            // PKS_ZC_CHANGE_TITLE goes to OnCampChangeTitle. The later title group uses
            // OnTitleList and OnUpdateTitle for PKS_ZC_TITLE_LIST and PKS_ZC_UPDATE_TITLE.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHANGE_TITLE>.Value, (Protocol.Responser)OnCampChangeTitle);
            

            //家族
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_LIST>.Value, (Protocol.Responser)OnFamilyInfo);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_DETAIL_INFO>.Value, (Protocol.Responser)OnFamilyDetailInfo);
            // Search, join and create go to Result-suffixed handlers.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_SEARCH_FAMILY>.Value, (Protocol.Responser)OnFamilySearchResult);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_JOIN_FAMILY>.Value, (Protocol.Responser)OnFamilyJoinResult);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CREATE_FAMILY>.Value, (Protocol.Responser)OnFamilyCreateResult);
            // The apply list goes to OnFamilyApplyList. PKS_ZC_ASSIGN_FAMILY_TITLE goes to
            // OnFamilyChangeTitle, and the application agree message goes to
            // OnFamilyApplyAcceptResult.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_APPLY_LIST>.Value, (Protocol.Responser)OnFamilyApplyList);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_QUIT_FAMILY>.Value, (Protocol.Responser)OnFamilyQuit);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ASSIGN_FAMILY_TITLE>.Value, (Protocol.Responser)OnFamilyChangeTitle);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_APPLICATION_AGREE>.Value, (Protocol.Responser)OnFamilyApplyAcceptResult);
            // Kick, rank and bless are handled by OnFamilyKick, OnFamilyRank and OnFamilyBless.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_KICK_FAMILY_MEMBER>.Value, (Protocol.Responser)OnFamilyKick);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_RANK>.Value, (Protocol.Responser)OnFamilyRank);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_BLESS>.Value, (Protocol.Responser)OnFamilyBless);
            // PKS_ZC_FAMILY_CONTENT_EDIT goes to OnFamilyEditContent, and
            // PKS_ZC_UNFREEZE_FAMILY_CONTRIBUTION goes to OnFamilyUnlockContribution.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_CONTENT_EDIT>.Value, (Protocol.Responser)OnFamilyEditContent);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_UNFREEZE_FAMILY_CONTRIBUTION>.Value, (Protocol.Responser)OnFamilyUnlockContribution);
            // PKS_ZC_HELP_FAMILY_MEMBER goes to OnFamilyHelp, and PKS_ZC_FAMILY_NOTIFY goes to
            // OnFamilyInfoChange.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_HELP_FAMILY_MEMBER>.Value, (Protocol.Responser)OnFamilyHelp);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_NOTIFY>.Value, (Protocol.Responser)OnFamilyInfoChange);
            // Practice and practice info are two types, handled by OnFamilyPractice and
            // OnFamilyPracticeInfo.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_PRACTICE>.Value, (Protocol.Responser)OnFamilyPractice);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_PRACTICE_INFO>.Value, (Protocol.Responser)OnFamilyPracticeInfo);
            // PKS_ZC_NEW_FAMILY_APPLICANT goes to OnFamilyNewApplication.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_NEW_FAMILY_APPLICANT>.Value, (Protocol.Responser)OnFamilyNewApplication);

            //宝图
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_TREASURE_EVENT_REWRD>.Value, (Protocol.Responser)NET.OnTreasureEventReward);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_USE_TREASURE>.Value, (Protocol.Responser)NET.OnStartTreasure);
            // Kill-monster and team-dungeon treasure messages are also qualified with NET.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_TREASURE_KILL_MONSTER>.Value, (Protocol.Responser)NET.OnTreasureKillMonster);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_TREASURE_TEAM_DUNGEON>.Value, (Protocol.Responser)NET.OnTreasureTeamDungeon);

            // The team-help request goes to OnNeedTeamHelp, between the treasure and camp battle
            // groups.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_NEED_TEAM_HELP>.Value, (Protocol.Responser)OnNeedTeamHelp);
            // 阵营战
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CAMPBATTLE_AREA_PROCESS>.Value, (Protocol.Responser)OnCampBattleAreaProcess);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CAMPBATTLE_AREA_CHANGE>.Value, (Protocol.Responser)OnCampBattleChange);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CAMPBATTLE_AREA_ALLDONE>.Value, (Protocol.Responser)OnCampBattleAreaDone);
            // PKS_ZC_NOTIFY_CAMP_BATTLE_START goes to OnCampBattleNotify, and kills go to
            // OnCampBattleKill.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_NOTIFY_CAMP_BATTLE_START>.Value, (Protocol.Responser)OnCampBattleNotify);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CAMPBATTLE_KILL>.Value, (Protocol.Responser)OnCampBattleKill);
            // The area result goes to OnCampBattleResult, not to an Area-named method. Info goes
            // to OnCampBattleInfo.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CAMPBATTLE_AREA_RESULT>.Value, (Protocol.Responser)OnCampBattleResult);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CAMPBATTLE_INFO>.Value, (Protocol.Responser)OnCampBattleInfo);
            // PKS_ZC_CHANGE_FAMOUS goes to OnCampFamous, and PKS_ZC_CAMPBATTLE_NOTOPEN goes to
            // OnCampBattleLimit.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CHANGE_FAMOUS>.Value, (Protocol.Responser)OnCampFamous);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CAMPBATTLE_NOTOPEN>.Value, (Protocol.Responser)OnCampBattleLimit);
            // The equal result and last winner messages finish the group, handled by
            // OnCampBattleEqualResult and OnCampBattleLastWinner.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CAMPBATTLE_EQUAL>.Value, (Protocol.Responser)OnCampBattleEqualResult);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CAMPBATTLE_LAST_WINNER>.Value, (Protocol.Responser)OnCampBattleLastWinner);

            //打劫
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_NOTIFY_PEEPED>.Value, (Protocol.Responser)OnNotifyPeeded);
            //激活码
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ACTIVATION_CODE>.Value, (Protocol.Responser)OnActivationCode);


            //充值系統
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_GET_FIRST_REWARD>.Value, (Protocol.Responser)OnFirstReward);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_GET_GROWTH_FUND>.Value, (Protocol.Responser)OnGrowthFund);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_GET_SANTO_FUND>.Value, (Protocol.Responser)OnSantoFund);
            // Accumulated reward and daily reward are handled by OnAccumulateReward and
            // OnDailyReward.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ACCUMULATE_REWARD>.Value, (Protocol.Responser)OnAccumulateReward);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_DAILY_REWARD>.Value, (Protocol.Responser)OnDailyReward);
            // Daily cost and daily cost diamond are separate types, handled by OnDailyCostReward
            // and OnDailyCostDiamondReward.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_DAILY_COST>.Value, (Protocol.Responser)OnDailyCostReward);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_DAILY_COST_DIAMOND>.Value, (Protocol.Responser)OnDailyCostDiamondReward);
            // The accumulated diamond reward goes to OnAccumulateDiamondReward.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ACCUMULATE_DIAMOND_REWARD>.Value, (Protocol.Responser)OnAccumulateDiamondReward);
            // VIP recharge, the VIP reward and the recharge history are handled by OnVIPRecharge,
            // OnGetVIPReward and OnRechargeHistory.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_VIP_RECHARGE>.Value, (Protocol.Responser)OnVIPRecharge);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_GET_VIP_REWARD>.Value, (Protocol.Responser)OnGetVIPReward);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_RECHARGE_HISTORY>.Value, (Protocol.Responser)OnRechargeHistory);

            //女神秘宝
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_GET_GODDESS_POOL>.Value, (Protocol.Responser)OnGetGoddessPool);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_OPEN_GODDESS_POOL>.Value, (Protocol.Responser)OnOpenGoddessPool);
            
            //坐骑
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ACTIVATE_MOUNTS>.Value, (Protocol.Responser)OnActivateMounts);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_UPDATE_MOUNT_PET_LIST>.Value, (Protocol.Responser)OnUpdateMounts);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PET_MOUNTS>.Value, (Protocol.Responser)OnMounts);
            
            // The title list and title update go to OnTitleList and OnUpdateTitle. A failed title
            // equip has its own message type and handler, OnEquipTitleFailed.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_TITLE_LIST>.Value, (Protocol.Responser)OnTitleList);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_UPDATE_TITLE>.Value, (Protocol.Responser)OnUpdateTitle);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_EQUIP_TITLE_FAILED>.Value, (Protocol.Responser)OnEquipTitleFailed);
            
            //阵营决战
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CAMP_HONOR_BATTLE_NOTIFY>.Value, (Protocol.Responser)HonorBattleInfo);
            // All info, end, rank and reward each go to a matching HonorBattle method.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CAMP_HONOR_BATTLE_ALL_INFO>.Value, (Protocol.Responser)HonorBattleAllInfo);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CAMP_HONOR_BATTLE_END>.Value, (Protocol.Responser)HonorBattleEnd);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CAMP_HONOR_BATTLE_RANK>.Value, (Protocol.Responser)HonorBattleRank);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_CAMP_HONOR_BATTLE_REWARD>.Value, (Protocol.Responser)HonorBattleReward);

            //小黑屋
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ADD_GIFT_SHOP>.Value, (Protocol.Responser)OnAddGiftShop);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_BUY_GIFT_SHOP>.Value, (Protocol.Responser)OnBuyGiftShop);

            //转盘
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_TURNTABLE_HISTORY>.Value, (Protocol.Responser)OnLuckyRecordList);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_GET_TURNTABLE_REWARD>.Value, (Protocol.Responser)OnLuckyReward);
            
            //黄金宝箱
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_GET_BONUS_TREASURE>.Value, (Protocol.Responser)OnGetBonusTreasure);
            
            // 野外经验怪
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_PVE_EXP_BOSS>.Value, (Protocol.Responser)OnPVEExpBoss);

            //坐騎升级,升星
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_MOUNTS_STRENGTHEN_LEVEL>.Value, (Protocol.Responser)OnMountLevel);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_MOUNTS_STRENGTHEN_STAR>.Value, (Protocol.Responser)OnMountStar);

            // 家族秘境
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ENTER_FAMILY_BAR>.Value, (Protocol.Responser)OnEnterFamilyBar);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_BAR_ITEM>.Value, (Protocol.Responser)OnFamilyBarItem);
            // There are three family dungeon history lists. FIRST_WIN_LIST goes to
            // OnFamilyDungeonRecFastPassHis, SINGLE_DAMAGE_LIST goes to
            // OnFamilyDungeonRecSingleHis, and ACCUMULATE_DAMAGE_LIST goes to
            // OnFamilyDungeonRecFamilyDamageHis.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_DUNGEON_FIRST_WIN_LIST>.Value, (Protocol.Responser)OnFamilyDungeonRecFastPassHis);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_DUNGEON_SINGLE_DAMAGE_LIST>.Value, (Protocol.Responser)OnFamilyDungeonRecSingleHis);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_DUNGEON_ACCUMULATE_DAMAGE_LIST>.Value, (Protocol.Responser)OnFamilyDungeonRecFamilyDamageHis);
            // The reward, kill reward and leave reward are three types with three handlers.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_DUNGEON_REWARD>.Value, (Protocol.Responser)OnFamilyDungeonReward);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_DUNGEON_KILL_REWARD>.Value, (Protocol.Responser)OnFamilyDungeonKillReward);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_DUNGEON_LEAVE_REWARD>.Value, (Protocol.Responser)OnFamilyDungeonLeaveReward);
            // PKS_ZC_FAMILY_DUNGEON_VIEW goes to OnFamilyDungeonBattleInfo, and the count purchase
            // goes to OnRecFamilyDungeonBuy.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_DUNGEON_VIEW>.Value, (Protocol.Responser)OnFamilyDungeonBattleInfo);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_BUY_FAMILY_DUNGEON_COUNT>.Value, (Protocol.Responser)OnRecFamilyDungeonBuy);
            // Entering the family dungeon goes to OnFamilyDungeonEnter, separate from entering the
            // family bar.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ENTER_FAMILY_DUNGEON>.Value, (Protocol.Responser)OnFamilyDungeonEnter);

            //女神钻石礼包
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_GET_PRIVILEGE_GIFT_REWARD>.Value, (Protocol.Responser)OnPrivilegeReward);

            //家族战
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_WAR_LIST>.Value, (Protocol.Responser)OnFamilyWarList);
            // PKS_ZC_FAMILY_WAR_MEMVER_LIST goes to OnFamilyWarMemberList. Saving the war member
            // list goes to OnFamilySaveWarMemberList.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_WAR_MEMVER_LIST>.Value, (Protocol.Responser)OnFamilyWarMemberList);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_SAVE_FAMILY_WAR_MEMBER>.Value, (Protocol.Responser)OnFamilySaveWarMemberList);
            // Two look-alike reward types: PKS_ZC_GET_FAMILY_WAR_REWARD goes to
            // OnFamilyWarGetReward, while PKS_ZC_FAMILY_WAR_REWARD, further down, goes to
            // OnFamilyBattleReward.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_GET_FAMILY_WAR_REWARD>.Value, (Protocol.Responser)OnFamilyWarGetReward);
            // Entering the war and the member notice go to OnFamilyWarEnter and
            // OnNoticeFamilyWarMember.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ENTER_FAMILY_WAR>.Value, (Protocol.Responser)OnFamilyWarEnter);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_NOTICE_FAMILY_WAR_MEMBER>.Value, (Protocol.Responser)OnNoticeFamilyWarMember);
            // PKS_ZC_COLLECT_ITEM goes to OnFamilyWarCollect, so this collect message is handled
            // under the family war.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_COLLECT_ITEM>.Value, (Protocol.Responser)OnFamilyWarCollect);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_WAR_REWARD>.Value, (Protocol.Responser)OnFamilyBattleReward);
            // PKS_ZC_FAMILY_WAR_SORCE goes to OnFamilyBattleInfo.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_WAR_SORCE>.Value, (Protocol.Responser)OnFamilyBattleInfo);
            // The single war buff and the war buff list are two types, handled by
            // OnFamilyBattleBuffInfo and OnFamilyBattleBuffsInfo.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ADD_FAMILY_WAR_BUFF>.Value, (Protocol.Responser)OnFamilyBattleBuffInfo);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_FAMILY_WAR_BUFFS>.Value, (Protocol.Responser)OnFamilyBattleBuffsInfo);
            // The observer reward goes to OnFamilyBattleOBReward.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_GET_FAMILY_WAR_OBSERVER_REWARD>.Value, (Protocol.Responser)OnFamilyBattleOBReward);

            //阵营战挑夫
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_DUNGEON_COUNT_DOWN>.Value, (Protocol.Responser)OnTowerDungeon);

            //红包走廊
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_GET_REDPACKET_WALL>.Value, (Protocol.Responser)OnRedPackOpen);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_RESET_REDPACKET_WALL>.Value, (Protocol.Responser)OnRedPackReset);
            
            //爱情
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_ENGAGEMENT>.Value, (Protocol.Responser)OnWeddingGoRegistry);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_WEDDINGTIMES>.Value, (Protocol.Responser)OnGetWeddingTimes);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_CHOOSE_WEDDINGTIME>.Value, (Protocol.Responser)OnChooseWeddingTimes);
            // The married request and answer are two types, handled by OnGetMarriedRequest and
            // OnGetMarriedAnswer.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_MARRIED_REQUSET>.Value, (Protocol.Responser)OnGetMarriedRequest);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_MARRIED_ANSWER>.Value, (Protocol.Responser)OnGetMarriedAnswer);
            // Entering the marriage dungeon goes to OnEnterMarriageDungeon.
            // PKS_ZC_LOVER_GET_LOVER_CARDINFO goes to OnGetWeddingInfo.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_ENTER_MARRIAGE_DUNGEON>.Value, (Protocol.Responser)OnEnterMarriageDungeon);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_LOVER_CARDINFO>.Value, (Protocol.Responser)OnGetWeddingInfo);
            // The gift bag goes to OnGetMarriageGift, divorce goes to OnGetDivorce, and
            // PKS_ZC_LOVER_FAIL goes to OnGetFailMessage.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_GIFTBAG>.Value, (Protocol.Responser)OnGetMarriageGift);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_DIVORCE>.Value, (Protocol.Responser)OnGetDivorce);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_FAIL>.Value, (Protocol.Responser)OnGetFailMessage);
            // The current identity goes to OnGetCurrentWeddingIdentity. PKS_ZC_LOVER_SELECT goes
            // to OnWeddingItemSelect, and PKS_ZC_LOVER_REWARD_NUMBER goes to OnWeddingResult.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GET_CURRENT_IDENTITY>.Value, (Protocol.Responser)OnGetCurrentWeddingIdentity);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_SELECT>.Value, (Protocol.Responser)OnWeddingItemSelect);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_REWARD_NUMBER>.Value, (Protocol.Responser)OnWeddingResult);
            // Party notify goes to OnWeddingNotifyParties. PKS_ZC_LOVER_USE_WEDDINGSPEAKER goes to
            // OnGetWeddingTrumpet.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_NOTIFY_PARTIES>.Value, (Protocol.Responser)OnWeddingNotifyParties);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_USE_WEDDINGSPEAKER>.Value, (Protocol.Responser)OnGetWeddingTrumpet);
            // Going to the priest and sending invitations are handled by OnWeddingGotoPriest and
            // OnSendWeddingInvitation.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_GOTO_PRIEST>.Value, (Protocol.Responser)OnWeddingGotoPriest);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_SEND_WEDDINGINVITATION>.Value, (Protocol.Responser)OnSendWeddingInvitation);
            // PKS_ZC_LOVER_CHAR_INFO goes to OnGetLoverInfo, and the lover rank goes to
            // OnGetLoverRanking.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_CHAR_INFO>.Value, (Protocol.Responser)OnGetLoverInfo);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_SHOW_RANK>.Value, (Protocol.Responser)OnGetLoverRanking);
            // PKS_ZC_LOVER_SEND_BULLET_SCREEN goes to OnGetBarrage, and fireworks go to
            // OnGetFirework.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_SEND_BULLET_SCREEN>.Value, (Protocol.Responser)OnGetBarrage);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_LOVER_SEND_FIREWORKS>.Value, (Protocol.Responser)OnGetFirework);



            //洗炼
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_EQUIP_BATPIZE>.Value, (Protocol.Responser)OnBaptizeOne);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_EQUIP_BATPIZE_BATCH>.Value, (Protocol.Responser)OnBaptizeTen);
            // The temp batch message goes to OnGetTempBaptizeTen. The choose message goes to
            // OnBaptizeChoose and is the last registration Bind makes.
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_EQUIP_BATPIZE_TEMP>.Value, (Protocol.Responser)OnGetTempBaptizeTen);
            m_protocol.AddResponser(Id<Message.Server.Game.Protocol.ZC.PKS_ZC_EQUIP_BATPIZE_CHOOSE>.Value, (Protocol.Responser)OnBaptizeChoose);

        }
    }
}
