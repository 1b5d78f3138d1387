/// <summary>
/// Central table of resource path strings for animator controllers, effects, UI prefabs, sounds,
/// masks and textures. Every value is relative and has no file extension. Values ending in a slash
/// are folder prefixes, so an asset name can be appended straight after them; the others name one
/// asset. Because these are const, each value is copied into the reading code at compile time, so
/// an edit takes effect only once callers are rebuilt.
/// </summary>
public static class PATH
{
    // Effect
    public const string BASE_ANIM_CONTROLLER = "Character/BaseAnimator/Pc Base Animator Controller";
    /// <summary>
    /// Sits in the same BaseAnimator folder as BASE_ANIM_CONTROLLER; the three controller paths
    /// differ only in their last segment.
    /// </summary>
    public const string MOUNT_ANIM_CONTROLLER = "Character/BaseAnimator/Mount Animator Controller";
    public const string MONSTER_ANIM_CONTROLLER = "Character/BaseAnimator/Monster Animator Controller";

    public const string EFF_INDICATION = "Effect/indication";
    /// <summary>
    /// The drop effects from here through EFF_DROP_GUANGQIU share one folder and differ only in the
    /// final asset name. The box entries add a colour suffix, except EFF_DROP_BOX, which has none.
    /// </summary>
    public const string EFF_DROP_GOLD = "Effect/New_Effect/effect/xitong/eff_shiqu/eff_drop_gold";
    public const string EFF_DROP_BOX = "Effect/New_Effect/effect/xitong/eff_shiqu/eff_drop_box";
    public const string EFF_DROP_BOX_GREEN = "Effect/New_Effect/effect/xitong/eff_shiqu/eff_drop_box_green";
    public const string EFF_DROP_BOX_BLUE = "Effect/New_Effect/effect/xitong/eff_shiqu/eff_drop_box_blue";
    public const string EFF_DROP_BOX_PURPLE = "Effect/New_Effect/effect/xitong/eff_shiqu/eff_drop_box_purple";
    public const string EFF_DROP_BOX_ORANGE = "Effect/New_Effect/effect/xitong/eff_shiqu/eff_drop_box_orange";
    public const string EFF_DROP_BOX_GOLD = "Effect/New_Effect/effect/xitong/eff_shiqu/eff_drop_box_gold";
    public const string EFF_DROP_BOX_PINK = "Effect/New_Effect/effect/xitong/eff_shiqu/eff_drop_box_pink";
    public const string EFF_DROP_BOX_RED = "Effect/New_Effect/effect/xitong/eff_shiqu/eff_drop_box_red";
    public const string EFF_DROP_EXP = "Effect/New_Effect/effect/xitong/eff_shiqu/eff_drop_exp";
    public const string EFF_DROP_GUANGQIU = "Effect/New_Effect/effect/xitong/eff_shiqu/eff_shiqu_guangqiu";
    /// <summary>
    /// Lies outside the Effect tree, in a top-level DecalShadow folder.
    /// </summary>
    public const string EFF_DECAL_SHADOW = "DecalShadow/DecalShadow";

    //Gem
    public const string EFF_JEWEL_EQUIP = "Effect/UI/effect/UI_effect/equip_xiangqian_Bomb";

    //Special UI Effect
    public const string EFF_UI_AutoHunt = "Effect/Eff_Prefab/Eff_UI/Eff_UI_Common/Eff_UI_zhandouzhong";
    /// <summary>
    /// Like EFF_UI_AutoHunt above, this sits in Eff_UI_Common. The three entries after it sit in
    /// Eff_UI_ShuiJing instead.
    /// </summary>
    public const string EFF_UI_AutoQuest = "Effect/Eff_Prefab/Eff_UI/Eff_UI_Common/Eff_UI_Zdxlz";
    public const string EFF_UI_FreedomFlag = "Effect/Eff_Prefab/Eff_UI/Eff_UI_ShuiJing/Eff_UI_SXTW";
    public const string EFF_UI_RoyalFlag = "Effect/Eff_Prefab/Eff_UI/Eff_UI_ShuiJing/Eff_UI_SYLM";
    public const string EFF_UI_BaoZang = "Effect/Eff_Prefab/Eff_UI/Eff_UI_ShuiJing/Eff_UI_XZBC";

    // UI
    public const string UI_LIFEGAUGE = "UI/LifeGauge";
    public const string UI_DROP = "UI/DropLabel";
    public const string UI_BossCome = "UI/Panel/Panel_BossCome";
    /// <summary>
    /// Despite the UI_ prefix, this and the next constant point into the Effect tree, not under
    /// UI/.
    /// </summary>
    public const string UI_DunCompleteStar = "Effect/Eff_Prefab/Eff_UI/Eff_UI_Common/Eff_UI_jiesuan_xingxing";
    public const string UI_DunCompleteLight = "Effect/Eff_Prefab/Eff_UI/Eff_UI_Common/Eff_UI_ShengLi_JieSuan2";
    /// <summary>
    /// The folder prefixes from here to UI_IconAtlas end in a slash, so a name joins by plain
    /// concatenation: UI_Panel + "X" gives "UI/Panel/X".
    /// </summary>
    public const string UI_Panel = "UI/Panel/";
    public const string UI_Panel_Interaction = "UI/Panel/Interaction/";
    public const string UI_Panel_Dialog = "UI/Panel/Dialog/";
    public const string UI_Panel_Notify = "UI/Panel/Notify/";
    public const string UI_Panel_JobChanging = "UI/Panel/JobChanging/";
    public const string UI_Panel_PropertyDetail = "UI/Panel/PropertyDetail/";
    public const string UI_Panel_Dungeon = "UI/Panel/Dungeon/";
    public const string UI_Panel_WonderLand = "UI/Panel/WonderLand/";
    public const string UI_Panel_OgreCard = "UI/Panel/OgreCard/";
    /// <summary>
    /// Has the same value as UI_Panel_Dungeon, so both resolve to UI/Panel/Dungeon/.
    /// </summary>
    public const string UI_Panel_Toast = "UI/Panel/Dungeon/";
    public const string UI_Panel_Chat = "UI/Panel/Chat/";
    public const string UI_Panel_Family = "UI/Panel/Family/";
    public const string UI_Panel_FamilyDungeon = "UI/Panel/FamilyDungeon/";
    public const string UI_Panel_Wedding = "UI/Panel/Wedding/";
	public const string UI_Panel_Baptize = "UI/Panel/Baptize/";
    public const string UI_ListItem_Dungeon = "UI/ListItem/Dungeon/";
    public const string UI_ListItem_WonderLand = "UI/ListItem/WonderLand/";
    public const string UI_ListItem = "UI/ListItem/";
    public const string UI_ObjectItem = "UI/ObjectItem/";
    public const string UI_Minimap = "UI/Minimap/";
    public const string UI_Effect = "UI/UIEffect/";
    public const string UI_IconAtlas = "UI/Icon_Atlas/";

    // Sound
    public const string SOUND_HIT = "Sound/Battle/hit/";
    /// <summary>
    /// Placed after SOUND_HIT, but it points under UI/, not Sound/.
    /// </summary>
    public const string UI_ScrollViewItem = "UI/ScrollViewItem/";

    //    全局
    public const string Hud_Icon = "UI/Texture/Hud_Icon/";
    /// <summary>
    /// Like Hud_Icon, this is a subfolder of the UI/Texture/ root that Texture names on its own.
    /// </summary>
    public const string Npc_lihui = "UI/Texture/npc_lihui/";

    // Mask
    public const string RoundMask = "RoundMask/RoundMask";

    // Texture
    public const string JobTexture = "UI/Texture/Job/";
    /// <summary>
    /// Root folder for UI textures; JobTexture, Hud_Icon and Npc_lihui all sit beneath it.
    /// </summary>
    public const string Texture = "UI/Texture/";
}
