/*
 * Holds the game's shared UI constants: Unity colours, inline colour-tag strings, sound paths,
 * quality-to-colour and quality-to-text mappings, and a few mode, zone and currency lookups. TEXT
 * binds localized label and message tables from two data lists, and most quality helpers and
 * TRADE_TYPE read their display text through it. Because of that, TEXT.BindTable must run before
 * any of those helpers or TRADE_TYPE are first used. Comment is a per-object floating name and
 * message label: the caller binds text, repositions it each frame from a world point, ticks its
 * lifetime, and destroys it once IsAlived turns false.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/******************************* 基础模块 解除依赖 ***************************/
//颜色类
public static class COLOR
{
    #region 常用颜色
    /// <summary>
    /// 红色
    /// </summary>
    public static Color RedColor = new Color(255.0f / 255.0f, 0 / 255.0f, 0 / 255.0f);
    /// <summary>
    /// 深红色
    /// </summary>
    public static Color RedDarkColor = new Color(0.471f, 0.18f, 0.165f);
    /// <summary>
    /// 亮红色
    /// </summary>
    public static Color LightRedColor = new Color(255.0f / 255.0f, 0.251f, 0.251f);
    /// <summary>
    /// 亮红色 1
    /// </summary>
    public static Color LightRedColor1 = new Color(0.938f, 0.169f, 0.129f);
    /// <summary>
    /// 灰色
    /// </summary>
    public static Color GrayColor = new Color(255.0f / 255.0f, 255f / 255.0f, 255f / 255.0f);
    /// <summary>
    /// 绿色
    /// </summary>
    public static Color GreenColor = new Color(0 / 255.0f, 255f / 255.0f, 0 / 255.0f);
    /// <summary>
    /// 蓝色
    /// </summary>
    public static Color BlueColor = new Color(0 / 255.0f, 0 / 255.0f, 255f / 255.0f);
    /// <summary>
    /// 紫色
    /// </summary>
    public static Color PurpleColor = new Color(255.0f / 255.0f, 0 / 255.0f, 255f / 255.0f);
    /// <summary>
    /// 橙色
    /// </summary>
    public static Color OrangeColor = new Color(255.0f / 255.0f, 0.5f, 0 / 255.0f);
    /// <summary>
    /// 粉色
    /// </summary>
    public static Color PinkColor = new Color(255.0f / 255.0f, 0.75f, 0.79f);
    /// <summary>
    /// 草绿色
    /// </summary>
    public static Color BottleGreenColor = new Color(0.235f, 0.47f, 0.196f);
    /// <summary>
    /// 亮绿色
    /// </summary>
    public static Color LightGreenColor = new Color(0.533f, 0.878f, 0.305f);
    /// <summary>
    /// 亮绿色 1
    /// </summary>
    public static Color LightGreenColor1 = new Color(0.655f, 0.937f, 0.431f);
    /// <summary>
    /// 白色
    /// </summary>
    public static Color WhiteColor = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
    /// <summary>
    /// 米黄色  字体
    /// </summary>
    public static Color BeigeColor = new Color(0.996f, 0.937f, 0.858f);
    /// <summary>
    /// 米黄色  非字体
    /// </summary>
    public static Color BeigeConstColor = new Color(0.301f, 0.219f, 0.176f);
    /// <summary>
    /// 黑棕色  字体
    /// </summary>
    public static Color NiggerBrown = new Color(0.231f, 0.215f, 0.196f);
    /// <summary>
    /// 米黄色加深
    /// </summary>
    public static Color BeigeDarkColor = new Color(0.55f, 0.494f, 0.427f);
    /// <summary>
    /// Channels given as n / 255 turn 0–255 byte values into Unity's 0–1 range, so 0f / 255f is 0.
    /// The three-argument Color constructor sets alpha to 1. These are mutable statics, so
    /// assigning one at runtime changes it for every reader.
    /// </summary>
    public static Color BlackColor = new Color(0.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f);
    public static Color BlackDarkColor = new Color(0.188f, 0.18f, 0.164f);
    /// <summary>
    /// 消费数字下方的文字的黄色
    /// </summary>
    public static Color CostYellowColor = new Color(255f / 255.0f, 0.945f, 0.22f);
    /// <summary>
    /// 标题称谓的深粉色
    /// </summary>
    public static Color TitleMonColor = new Color(255.0f / 255.0f, 0.352f, 0.309f);
    #endregion

    #region 文本字符
    /// <summary>
    /// Inline colour tags in the bracketed hex form that UILabel markup reads. Wrap text as NGreen
    /// + text + NEnd so that "[-]" closes the colour again.
    /// </summary>
    public static string NCostYellow = "[f5e98c]";
    public static string NGreen = "[57A957]";
    public static string NRed = "[FA4122]";
    public static string NBeige = "[C1B5A6]";
    public static string NBeigeDark = "[8B7E6D]";
    public static string NEnd = "[-]";
    /// <summary>
    /// Not a colour: a separator string with a space on each side, for joining values in the same
    /// text.
    /// </summary>
    public static string Plus = " + ";
    #endregion

    #region 其他
    /// <summary>
    /// 受击穿透颜色
    /// </summary>
    public static Color HitColor = new Color(255.0f / 255f, 0.5f, 0.5f);
    /// <summary>
    /// 绿色效果颜色  51 99 51 
    /// </summary>
    public static Color EffColor_Green = new Color(0.203f, 0.388f, 0.203f);
    /// <summary>
    /// Derived from byte values, for example 104f / 255f ≈ 0.408 for red, 125f / 255f ≈ 0.490 for
    /// green and 53f / 255f ≈ 0.208 for blue.
    /// </summary>
    public static Color EffColor_Green1 = new Color(104f / 255f, 125f / 255f, 53f / 255f);
    /// <summary>
    /// 红色效果颜色  150 66 56
    /// </summary>
    public static Color EffColor_Red = new Color(0.588f, 0.258f, 0.219f);
    /// <summary>
    /// Same byte-to-float form: 179 / 255 ≈ 0.702, 63 / 255 ≈ 0.247, 44 / 255 ≈ 0.173.
    /// </summary>
    public static Color EffColor_Red1 = new Color(179f / 255f, 63f / 255f, 44f / 255f);
    /// <summary>
    /// 灰色效果颜色  
    /// </summary>
    public static Color EffColor_Gray = new Color(0.286f, 0.286f, 0.286f);
    public static Color EffColor_Gray1 = new Color(0.7f, 0.7f, 0.7f);
    /// <summary>
    /// 橙色效果颜色  
    /// </summary>
    public static Color EffColor_Orange = new Color(0.458f, 0.325f, 0.172f);
    /// <summary>
    /// The numbered orange variants sit beside EffColor_Orange as separate values. 255f / 255f
    /// gives a full red channel of 1.
    /// </summary>
    public static Color EffColor_Orange1 = new Color(255f / 255f, 142f / 255f, 89f / 255f);
    public static Color EffColor_Orange2 = new Color(184f / 255f, 98f / 255f, 0);
    public static Color EffColor_Orange3 = new Color(174f / 255f, 88f / 255f, 44f / 255f);
    /// <summary>
    /// 白色效果颜色  
    /// </summary>
    public static Color EffColor_White = new Color(238f / 255f, 210f / 255f, 191f / 255f);

    /// <summary>
    /// 装备图标上的框框，高亮显示的颜色，或者失望显示的颜色;
    /// </summary>
    public static Color EquipHighlight = new Color(255.0f / 255.0f, 0.94f, 0.88f);

    #endregion

    /// <summary>
    /// Its channels are close to Coin_PhysicalColor and Coin_DefaultColor, but it is a separate
    /// field, so changing one does not change the others.
    /// </summary>
    public static Color LabelColor = new Color(255.0f / 255.0f, 0.937f, 0.863f);

    #region 技能背包2.0的颜色字体
    /// <summary>
    /// Tags for the skill inventory screens, used the same way as the other tags: prefix the text
    /// and close it with "[-]".
    /// </summary>
    public static string NSkillInventoryGreen = "[79FE54]";
    public static string NSkillInventoryRed = "[FE6854]";
    public static string NSkillInventoryBlue = "[4AB8B9]";
    public static string NSkillInventoryWordBig = "[FEEEDB]";
    public static string NSkillInventoryWordSmall = "[C1B5A6]";
    public static string NSkillInventoryCostYellow = "[EAD138]";
    public static string NSkillInventoryCostRed = "[EA3838]";

    #endregion

    #region 卡包的字体颜色
    /// <summary>
    /// 卡包详情的普通字体颜色
    /// </summary>
    public static string NPackageDetailNormal = "[E6D8C6]";
    #endregion

    /// <summary>
    /// 浅红色
    /// </summary>
    public static Color PaleRedColor = new Color(0.949f, 0.2f, 0.2f);

    /// <summary>
    /// 浅绿色
    /// </summary>
    public static Color PaleGreenColor = new Color(0.407f, 0.729f, 0.258f);

    /// <summary>
    /// 金币的颜色  黄  金币
    /// </summary>
    public static Color Coin_GlodColor = new Color(255.0f / 255.0f, 255.0f / 255.0f, 0.45f);

    /// <summary>
    /// 竞技点(神格) 金币颜色  浅紫
    /// </summary>
    public static Color Coin_VirtueColor = new Color(0.721f, 0.658f, 255.0f / 255.0f);
    /// <summary>
    /// 美钻的颜色  红 钻石
    /// </summary>
    public static Color Coin_diamondColor = new Color(255.0f / 255.0f, 0.47f, 0.47f);
    /// <summary>
    /// 体力颜色  白 
    /// </summary>
    public static Color Coin_PhysicalColor = new Color(255.0f / 255.0f, 0.937f, 0.862f);
    /// <summary>
    /// 智力的颜色  蓝 
    /// </summary>
    public static Color Coin_IqColor = new Color(0.431f, 0.878f, 255.0f / 255.0f);
    /// <summary>
    /// 时装颜色   亮蓝
    /// </summary>
    public static Color Coin_FashionColor = new Color(0.658f, 0.972f, 255.0f / 255.0f);

    /// <summary>
    /// Fallback currency colour. Its values equal Coin_PhysicalColor, but the two are separate
    /// static fields.
    /// </summary>
    public static Color Coin_DefaultColor = new Color(255.0f / 255.0f, 0.937f, 0.862f);

    #region 宝箱预览的字体颜色
    //普通绿色
    public static string Box_GreenColor = "[57A957]";
    //普通蓝色
    public static string Box_BlueColor = "[74ADE8]";
    //幸运紫色
    public static string Box_PurpleColor = "[A892F7]";
    /// <summary>
    /// Same tag string as COLOR_CARD.NOrange, kept as its own field.
    /// </summary>
    public static string Box_OrangeColor = "[fC8C58]";
    //金色
    public static string Box_GlodColor = "[F5AC20]";
    #endregion

    #region Tip提示框的颜色
    /// <summary>
    /// Base tip colour. GetQualityColor falls back to it for grade 1 and for any grade it does not
    /// map.
    /// </summary>
    public static Color Tip_Default = new Color(0.99f, 0.98f, 0.96f);
    //品质绿色
    public static Color Tip_Green = new Color(87f / 255f, 169f / 255f, 87f / 255f);
    //品质蓝色
    public static Color Tip_Blue = new Color(116f / 255f, 173f / 255f, 232f / 255f);
    //品质紫色
    public static Color Tip_Purple = new Color(168f / 255f, 146f / 255f, 247f / 255f);
    //品质橙色
    public static Color Tip_Orange = new Color(252f / 255f, 140f / 255f, 88f / 255f);
    //品质金色
    public static Color Tip_Gold = new Color(245f / 255f, 172f / 255f, 32f / 255f);
    //品质粉色
    public static Color Tip_Pink = new Color(252f / 255f, 96f / 255f, 106f / 255f);
    //品质红色
    public static Color Tip_Red = new Color(250f / 255f, 65f / 255f, 34f / 255f);
    //黑色
    public static Color Tip_Black = new Color(89f / 255f, 81f / 255f, 75f / 255f);
    #endregion

    #region 聊天内容颜色
    /// <summary>
    /// The one Color in the chat group. The other chat entries are inline tag strings for label
    /// text.
    /// </summary>
    public static Color Chat_NormalName = new Color(255f / 255f, 0.78f, 0.44f);
    public static string Chat_P2PTargetYellow = "[E7D9C7]";
    public static string Chat_P2PTargetBlue = "[1494FF]";
    public static string Chat_ContentWhite = "[ffefdc]";
    public static string Chat_NameYellow = "[efb975]";

    #endregion


    #region 装备系统字体的颜色
    /// <summary>
    /// Single font colour for equipment info text, as a Color rather than a tag string.
    /// </summary>
    public static Color EquipInfo_NormalFont = new Color(0.98f, 0.75f, 0.56f);
    #endregion

    /// <summary>
    /// 荣成的配色
    /// </summary>
    public static Color HonorRank1 = new Color(0.99f, 0.44f, 0.27f);
    /// <summary>
    /// The HonorRank colours are three separate fields; no method here picks one by rank.
    /// </summary>
    public static Color HonorRank2 = new Color(0.38f, 0.56f, 0.78f);
    public static Color HonorRank3 = new Color(0.6f, 0.33f, 0.18f);
}


/// <summary>
/// These fields are filled by static initializers that call TEXT.LABEL or TEXT.MESSAGE when the
/// class is first touched. If TEXT.BindTable has not run by then, each field keeps whatever the
/// unbound lookup returned, and a later rebind does not refresh it.
/// </summary>
public static class TRADE_TYPE
{
    //购买
    public static string BuySuccess = TEXT.LABEL("BuySuccess");



    //出售
    public static string SellSuccess = TEXT.LABEL("SellSuccess");

    //开启 宠物
    public static string OpenSuccess = TEXT.MESSAGE("Pet_OpenSuccess");

    //分解 卡牌
    public static string DecomposeSuccess = TEXT.MESSAGE("CardDecomSuccess");

    //合成 卡牌
    public static string CombineSuccess = TEXT.MESSAGE("CardCombSuccess");
    //合成 卡牌
    public static string CombineFail = TEXT.MESSAGE("CardCombFail");

    //开启宝箱
    public static string BoxGetSuccess = TEXT.MESSAGE("BoxGetSuccess");

    //膜拜
    public static string WorshipSuccess = TEXT.MESSAGE("WorshipSuccess");
}

//声音片段
public static class SOUND_PATH
{
    //购买成功
    public static string BuySuccess = "Sound/system/item_buy";

    //购买失败
    public static string BuyFaild = "Sound/system/no_money";

    //按钮点击声音 1
    public static string BtnClick1 = "Sound/system/button_click";
    //按钮点击声音 2
    public static string BtnClick2 = "Sound/system/button_click_2";
    //按钮点击声音 3
    public static string BtnClick3 = "Sound/system/button_click_3";
    //按钮点击声音 4
    public static string BtnClick4 = "Sound/system/button_click_4";
    //按钮点击声音 5
    public static string BtnClick5 = "Sound/system/button_click_5";
    //按钮点击声音 6
    public static string BtnClick6 = "Sound/system/button_click_6";
    //领取奖励成功
    public static string GetReward = "Sound/system/reward_get";
    //门票专用的领取奖励成功
    public static string GetReward_SaoDang = "Sound/system/reward_saodang";
    //门票扫荡数量确认
    public static string QuestCount = "Sound/system/quest_count";
    //门票任务音效
    public static string QuestSuccess = "Sound/system/quest_sucess";
    //装备激活
    public static string EquipReinforce_JiHuo = "Sound/system/sys_equipreinforce_jihuo";
    //装备噢进阶
    public static string EquipReinforce_JinJie = "Sound/system/sys_equipreinforce_jinjie";
    //装备一张卡牌的声音
    public static string Card_Equip = "Sound/system/card_equip";
}

//卡牌类颜色变量
public static class COLOR_CARD
{
    //白色
    public const int White = 1;
    //绿色
    public const int Green = 2;
    //蓝色
    public const int Blue = 3;
    //紫色
    public const int Purple = 4;
    //橙色
    public const int Orange = 5;
    //金色
    public const int Gold = 6;
    //粉色
    public const int Pink = 7;
    //红色
    public const int Red = 8;
    //字母的颜色
    public const int Colours = 9;

    #region 卡牌底图的字体颜色
    /// <summary>
    /// Tag strings that match quality constants 1–8 one to one. NQualityColor and GetJewelGrade map
    /// quality numbers onto them.
    /// </summary>
    public const string NWhtie = "[ffffff]";
    public const string NGreen = "[57A957]";
    public const string NBlue = "[74ADE8]";
    public const string NPurple = "[A892F7]";
    public const string NOrange = "[fC8C58]";
    public const string NGold = "[F5AC20]";
    public const string NPink = "[FC606A]";
    public const string NRed = "[FA4122]";
    //宝石类，没有品质一说只有颜色的，基本就是黑棕色为主体颜色
    public const string DefaultJewelColor = "[4c3e33]";
    #endregion


    /// <summary>
    /// 得到字体颜色
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    public static string NQualityColor(int quality)
    {
        // White is the starting value, so quality 0, quality 9 (Colours) and any other unmapped
        // number all return the white tag. For example, NQualityColor(4) returns NPurple and
        // NQualityColor(12) returns NWhtie.
        string returnstr = NWhtie;
        switch (quality)
        {
            case White:
                returnstr = NWhtie;
                break;
            case Green:
                returnstr = NGreen;
                break;
            case Blue:
                returnstr = NBlue;
                break;
            case Purple:
                returnstr = NPurple;
                break;
            case Orange:
                returnstr = NOrange;
                break;
            case Gold:
                returnstr = NGold;
                break;
            case Pink:
                returnstr = NPink;
                break;
            case Red:
                returnstr = NRed;
                break;
        }
        return returnstr;
    }

    /// <summary>
    /// 得到品质颜色
    /// </summary>
    /// <param name="grade"></param>
    /// <returns></returns>
    public static Color GetQualityColor(int grade, bool isJewel = false, bool isBlackTip = false)
    {
        // Non-jewel grades 2–8 map to the Tip_ colour of the same quality. Grade 1 and any other
        // value keep Tip_Default. Jewels go to GetJewelGradeColor, which also maps grade 9.
        Color retColor = COLOR.Tip_Default;

        if (!isJewel)
        {
            if (grade == 1)
            {
                if (!isBlackTip)
                {
                    retColor = COLOR.Tip_Default;
                }
                else
                {
                    retColor = COLOR.Tip_Default;
                }

            }
            else if (grade == 2)
            {
                retColor = COLOR.Tip_Green;
            }
            else if (grade == 3)
            {
                retColor = COLOR.Tip_Blue;
            }
            else if (grade == 4)
            {
                retColor = COLOR.Tip_Purple;
            }
            else if (grade == 5)
            {
                retColor = COLOR.Tip_Orange;
            }
            else if (grade == 6)
            {
                retColor = COLOR.Tip_Gold;
            }
            else if (grade == 7)
            {
                retColor = COLOR.Tip_Pink;
            }
            else if (grade == 8)
            {
                retColor = COLOR.Tip_Red;
            }
        }
        else
        {
            // The jewel path returns Color.white, not Tip_Default, for grade 1 and unknown grades.
            retColor = GetJewelGradeColor(grade, isBlackTip);
        }

        return retColor;
    }


    /// <summary>
    /// 得到TIP的品质边框
    /// </summary>
    /// <param name="grade"></param>
    /// <returns></returns>
    public static string GetQualityTipTitle(int grade, bool isJewel = false)
    {
        // Returns a name string for the tip frame, chosen by quality. "tip_black" covers grade 1
        // and any unmapped grade. For example, grade 6 gives "tip_gold" and grade 0 gives
        // "tip_black".
        string retString = "tip_black";
        if (!isJewel)
        {
            if (grade == 1)
            {
                retString = "tip_black";
            }
            else if (grade == 2)
            {
                retString = "tip_green";
            }
            else if (grade == 3)
            {
                retString = "tip_blue";
            }
            else if (grade == 4)
            {
                retString = "tip_purple";
            }
            else if (grade == 5)
            {
                retString = "tip_orange";
            }
            else if (grade == 6)
            {
                retString = "tip_gold";
            }
            else if (grade == 7)
            {
                retString = "tip_pink";
            }
            else if (grade == 8)
            {
                retString = "tip_red";
            }
        }
        else
        {
            // GetJewelTipTitle adds grade 9 mapping to "tip_red". Every other grade gives the same
            // result as the non-jewel chain.
            retString = GetJewelTipTitle(grade);
        }
        return retString;
    }

    /// <summary>
    /// 得到宝石的品质颜色
    /// </summary>
    /// <param name="grade"></param>
    /// <returns></returns>
    public static string GetJewelGrade(int grade)
    {
        // Same as NQualityColor except that 9 (Colours) also returns the red tag. Unmatched grades
        // return the white tag.
        string retString = NWhtie;
        switch (grade)
        {
            case White:
                retString = NWhtie;
                break;
            case Green:
                retString = NGreen;
                break;
            case Blue:
                retString = NBlue;
                break;
            case Purple:
                retString = NPurple;
                break;
            case Orange:
                retString = NOrange;
                break;
            case Gold:
                retString = NGold;
                break;
            case Pink:
                retString = NPink;
                break;
            case Red:
                retString = NRed;
                break;
            case 9:
                retString = NRed;
                break;
        }
        return retString;
    }

    /// <summary>
    /// 得到装备类型
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static string GetEquipType(int index)
    {
        // Uses the numeric value of each EQUIP_TYPE member as the case label. An index that
        // matches none of them returns string.Empty, and the text comes from TEXT.LABEL.
        string retString = string.Empty;
        switch (index)
        {
            case (int)EQUIP_TYPE.WEAPON:
                retString = TEXT.LABEL("Weapon");
                break;
            case (int)EQUIP_TYPE.NECKLACE:
                retString = TEXT.LABEL("Necklace");
                break;
            case (int)EQUIP_TYPE.ARMOR:
                retString = TEXT.LABEL("Armor");
                break;
            case (int)EQUIP_TYPE.RING:
                retString = TEXT.LABEL("Ring");
                break;
            case (int)EQUIP_TYPE.WRIST:
                retString = TEXT.LABEL("Wrister");
                break;
            case (int)EQUIP_TYPE.SHOES:
                retString = TEXT.LABEL("Shoes");
                break;
            case (int)EQUIP_TYPE.CAMP:
                retString = TEXT.LABEL("CampBadge");
                break;
            case (int)EQUIP_TYPE.VIP:
                retString = TEXT.LABEL("VIPBadge");
                break;
            case (int)EQUIP_TYPE.FAMILY:
                retString = TEXT.LABEL("FamilyBadge");
                break;
        }
        return retString;
    }

    /// <summary>
    /// 宠物品质字符
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    public static string GetPetQualiyStr(int quality)
    {
        // Each check is a separate if, not an else-if chain, so only the one matching branch
        // assigns. Quality values outside 1–8 return string.Empty, unlike GetCardColorName, which
        // falls back to the white label.
        string petQualityStr = string.Empty;
        if (quality == 1)
        {
            petQualityStr = TEXT.LABEL("WhiteColor");
        }
        if (quality == 2)
        {
            petQualityStr = TEXT.LABEL("GreenColor");
        }
        if (quality == 3)
        {
            petQualityStr = TEXT.LABEL("BlueColor");
        }
        if (quality == 4)
        {
            petQualityStr = TEXT.LABEL("PurpleColor");
        }
        if (quality == 5)
        {
            petQualityStr = TEXT.LABEL("OrangeColor");
        }
        if (quality == 6)
        {
            petQualityStr = TEXT.LABEL("GoldColor");
        }
        if (quality == 7)
        {
            petQualityStr = TEXT.LABEL("PinkColor");
        }
        if (quality == 8)
        {
            petQualityStr = TEXT.LABEL("RedColor");
        }
        return petQualityStr;
    }

    /// <summary>
    /// 得到宠物培养的转数
    /// </summary>
    /// <param name="stars"></param>
    /// <param name="level"></param>
    /// <param name="rest"></param>
    /// <returns></returns>
    public static string GetPetStarStr(int stars, out int level, out int rest, bool restIsZero = false)
    {
        // Star counts cycle every 40: 8 colour tiers of 5 stars each. For example, stars = 47
        // gives 47 % 40 = 7, so level = (7 - 1) / 5 = 1 (green) and rest = 7 % 5 = 2.
        int tempStar = stars;
        level = 0;
        rest = 0;
        // Zero and negative counts skip the modulo. Stars = 0 gives level = -1 / 5 = 0, because C#
        // division truncates toward zero, and rest 0 becomes 5. A negative count such as -3 leaves
        // rest = -3 % 5 = -3.
        if (stars > 0)
        {
            tempStar = stars % 40;
            // A multiple of 40 is kept as the top of the cycle, not reset to 0. For example, stars
            // = 40 gives tempStar 40, level = 39 / 5 = 7 (red) and rest = 40 % 5 = 0, which then
            // becomes 5.
            if (tempStar == 0)
            {
                tempStar = 40;
            }
        }
        int temp = tempStar;
        level = (temp - 1) / 5;
        rest = temp % 5;
        if (rest == 0)
        {
            rest = 5;
        }
        // The clamp keeps level inside the switch's 0–7 range. For example, stars = -6 gives (-7)
        // / 5 = -1, which is raised to 0.
        if (level < 0)
        {
            level = 0;
        }
        else if (level > 7)
        {
            level = 7;
        }

        string str = string.Empty;
        // This runs after rest is worked out, so the out parameter rest is also 0 when restIsZero
        // is set, not only the formatted text.
        if (restIsZero)
        {
            rest = 0;
        }
        // Each tier label is a format string filled with rest as argument {0}. The level out
        // parameter keeps the clamped tier index.
        switch (level)
        {
            case 0:
                str = string.Format(TEXT.LABEL("RaiseStarWhite"), rest);
                break;
            case 1:
                str = string.Format(TEXT.LABEL("RaiseStarGreen"), rest);
                break;
            case 2:
                str = string.Format(TEXT.LABEL("RaiseStarBlue"), rest);
                break;
            case 3:
                str = string.Format(TEXT.LABEL("RaiseStarPurple"), rest);
                break;
            case 4:
                str = string.Format(TEXT.LABEL("RaiseStarOrange"), rest);
                break;
            case 5:
                str = string.Format(TEXT.LABEL("RaiseStarGold"), rest);
                break;
            case 6:
                str = string.Format(TEXT.LABEL("RaiseStarPink"), rest);
                break;
            case 7:
                str = string.Format(TEXT.LABEL("RaiseStarRed"), rest);
                break;
        }
        return str;
    }

    /// <summary>
    /// 得到符文的强化星级
    /// </summary>
    /// <param name="star"></param>
    /// <param name="isColor"></param>
    /// <returns></returns>
    public static string GetEquipStarStr(int star, bool isColor = false)
    {
        // Equipment stars use 8 per colour tier with no cycling. An exact multiple moves back one
        // tier with 8 stars: star = 16 gives level 2, rest 0, then level 1, rest 8, so "green 8".
        int level = star / 8;
        int rest = star % 8;
        string str = string.Empty;
        // The level > 0 guard keeps star = 0 at level 0 with rest 0, the white label with 0. Star
        // = 64 becomes level 7, rest 8 (red).
        if (rest == 0 && level > 0)
        {
            level--;
            rest = 8;
        }
        // Only levels 0–7 have a case. Star values of 65 and above give level 8 or more and return
        // string.Empty.
        switch (level)
        {
            case 0:
                // With isColor, the label is wrapped in the matching COLOR_CARD tag and closed
                // with "[-]"; otherwise the plain formatted label is returned.
                if (isColor)
                {
                    str = COLOR_CARD.NWhtie + string.Format(TEXT.LABEL("RaiseStarWhite"), rest) + "[-]";
                }
                else
                {
                    str = string.Format(TEXT.LABEL("RaiseStarWhite"), rest);
                }
                break;
            case 1:
                if (isColor)
                {
                    str = COLOR_CARD.NGreen + string.Format(TEXT.LABEL("RaiseStarGreen"), rest) + "[-]";
                }
                else
                {
                    str = string.Format(TEXT.LABEL("RaiseStarGreen"), rest);
                }
                break;
            case 2:
                if (isColor)
                {
                    str = COLOR_CARD.NBlue + string.Format(TEXT.LABEL("RaiseStarBlue"), rest) + "[-]";
                }
                else
                {
                    str = string.Format(TEXT.LABEL("RaiseStarBlue"), rest);
                }
                break;
            case 3:
                if (isColor)
                {
                    str = COLOR_CARD.NPurple + string.Format(TEXT.LABEL("RaiseStarPurple"), rest) + "[-]";
                }
                else
                {
                    str = string.Format(TEXT.LABEL("RaiseStarPurple"), rest);
                }
                break;
            case 4:
                if (isColor)
                {
                    str = COLOR_CARD.NOrange + string.Format(TEXT.LABEL("RaiseStarOrange"), rest) + "[-]";
                }
                else
                {
                    str = string.Format(TEXT.LABEL("RaiseStarOrange"), rest);
                }
                break;
            case 5:
                if (isColor)
                {
                    str = COLOR_CARD.NGold + string.Format(TEXT.LABEL("RaiseStarGold"), rest) + "[-]";
                }
                else
                {
                    str = string.Format(TEXT.LABEL("RaiseStarGold"), rest);
                }
                break;
            case 6:
                if (isColor)
                {
                    str = COLOR_CARD.NPink + string.Format(TEXT.LABEL("RaiseStarPink"), rest) + "[-]";
                }
                else
                {
                    str = string.Format(TEXT.LABEL("RaiseStarPink"), rest);
                }
                break;
            case 7:
                if (isColor)
                {
                    str = COLOR_CARD.NRed + string.Format(TEXT.LABEL("RaiseStarRed"), rest) + "[-]";
                }
                else
                {
                    str = string.Format(TEXT.LABEL("RaiseStarRed"), rest);
                }
                break;
        }
        return str;
    }


    /// <summary>
    /// 得到宝石的品质颜色
    /// </summary>
    /// <param name="grade"></param>
    /// <returns></returns>
    public static Color GetJewelGradeColor(int grade, bool isBlackTip)
    {
        // Starts from Color.white, so grade 1 (empty branch) and any unmapped grade return white.
        // Grades 8 and 9 both return Tip_Red.
        Color color = Color.white;
        if (grade == 1)
        {
        }
        else if (grade == 2)
        {
            color = COLOR.Tip_Green;
        }
        else if (grade == 3)
        {
            color = COLOR.Tip_Blue;
        }
        else if (grade == 4)
        {
            color = COLOR.Tip_Purple;
        }
        else if (grade == 5)
        {
            color = COLOR.Tip_Orange;
        }
        else if (grade == 6)
        {
            color = COLOR.Tip_Gold;
        }
        else if (grade == 7)
        {
            color = COLOR.Tip_Pink;
        }
        else if (grade == 8)
        {
            color = COLOR.Tip_Red;
        }
        else if (grade == 9)
        {
            color = COLOR.Tip_Red;
        }
        return color;
    }


    /// <summary>
    /// 得到宝石的TIP的品质颜色
    /// </summary>
    /// <param name="grade"></param>
    /// <returns></returns>
    public static string GetJewelTipTitle(int grade)
    {
        // Jewel version of the tip frame name: grades 2–8 follow GetQualityTipTitle, grade 9 also
        // gives "tip_red", and anything else gives "tip_black".
        string retString = "tip_black";
        if (grade == 1)
        {
            retString = "tip_black";
        }
        else if (grade == 2)
        {
            retString = "tip_green";
        }
        else if (grade == 3)
        {
            retString = "tip_blue";
        }
        else if (grade == 4)
        {
            retString = "tip_purple";
        }
        else if (grade == 5)
        {
            retString = "tip_orange";
        }
        else if (grade == 6)
        {
            retString = "tip_gold";
        }
        else if (grade == 7)
        {
            retString = "tip_pink";
        }
        else if (grade == 8)
        {
            retString = "tip_red";
        }
        else if (grade == 9)
        {
            retString = "tip_red";
        }
        return retString;
    }


    /// <summary>
    /// 得到卡牌品质字符
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    public static string GetCardColorName(int quality)
    {
        // Returns directly from each case. Unknown qualities, including 0 and 9, fall to the white
        // colour label, never string.Empty.
        switch (quality)
        {
            case 1:
                return TEXT.LABEL("WhiteColor");
            case 2:
                return TEXT.LABEL("GreenColor");
            case 3:
                return TEXT.LABEL("BlueColor");
            case 4:
                return TEXT.LABEL("PurpleColor");
            case 5:
                return TEXT.LABEL("OrangeColor");
            case 6:
                return TEXT.LABEL("GoldColor");
            case 7:
                return TEXT.LABEL("PinkColor");
            case 8:
                return TEXT.LABEL("RedColor");
            default:
                return TEXT.LABEL("WhiteColor");
        }
    }


    /// <summary>
    /// 装备洗练属性后品格
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    public static string GetBaptizeColorName(int quality)
    {
        // Same 1–8 mapping as GetCardColorName but with the Baptize label keys. The default is the
        // white baptize label.
        switch (quality)
        {
            case 1:
                return TEXT.LABEL("BaptizeWhite");
            case 2:
                return TEXT.LABEL("BaptizeGreen");
            case 3:
                return TEXT.LABEL("BaptizeBlue");
            case 4:
                return TEXT.LABEL("BaptizePurple");
            case 5:
                return TEXT.LABEL("BaptizeOrange");
            case 6:
                return TEXT.LABEL("BaptizeGold");
            case 7:
                return TEXT.LABEL("BaptizePink");
            case 8:
                return TEXT.LABEL("BaptizeRed");
            default:
                return TEXT.LABEL("BaptizeWhite");
        }
    }

}


/************************** chat *******************/
public static class CHAT
{
    public static string[] wildCard = { "0x1001" };
    /// <summary>
    /// Public mutable statics with no logic here: wildCard is an array holding one entry, and AppID
    /// starts at 0 until assigned elsewhere.
    /// </summary>
    public static uint AppID = 0;
}
/***************  荣誉战堂  ********************/
public static class ARENA
{
    /// <summary>
    /// Plain mutable statics; nothing here reads or checks them.
    /// </summary>
    public static int FirID = 12345678;
    public static int SecID = 87654321;
    public static int MapID = 907; //地图Id
}

public static class DEF_PVP
{
    public const string PVP2NPC = "ZhenYZFB"; //与守护神挑战的名称字段
    /// <summary>
    /// ZONE1/ZONE2 and ZoneName1/ZoneName2 are parallel pairs, but nothing here ties a zone number
    /// to its name.
    /// </summary>
    public static int ZONE1 = 501;
    public static int ZONE2 = 502;
    public static string ZoneName1 = "PVP_01";
    public static string ZoneName2 = "PVP_02";
    public static string JiaChi = "jiachi";    //加持
    public static string BanZhuan = "banzhuan";//瓶颈突破
    public static string XianFengQ = "XFQi"; // 先锋旗
}

public static class DEF_FAMILY
{
    /// <summary>
    /// Mutable int statics rather than const, so they cannot be used as switch case labels.
    /// </summary>
    public static int TitleNormal = 9999;
    public static int Top = 1;
    public static int Second = 2;
    public static int Elite = 3;
    public static int Normal = 4;
}


public static class Adaptation
{
    /// <summary>
    /// Picks a suffix from the exact GPU name Unity reports. Only "Apple A8 GPU" gets "_A8"; any
    /// other name, including a slightly different spelling, gets "_Default".
    /// </summary>
    public static string GetAdaptionShader()
    {
        var deviceModel = SystemInfo.graphicsDeviceName;
        switch (deviceModel)
        {
            case "Apple A8 GPU":
                return "_A8";
            default:
                return "_Default";
        }
    }

}

public static class DEF_CURRENCY
{
    public const string Atlas = "CoinAtlas";
    /// <summary>
    /// Only ids 3 and 4 have sprite names in the Atlas named above. Any other id returns
    /// string.Empty.
    /// </summary>
    public static string GetSpriteName(int id)
    {
        switch (id)
        {
            case 3:
                return "M001";
            case 4:
                return "M002";
            default:
                return string.Empty;
        }
    }

}


/// <summary>
/// Every override has an empty body, so anything written through this logger produces no output,
/// and Close releases nothing.
/// </summary>
public class LOGGER : Logger.AbstractLogger
{
    public override void Write(object obj)
    {

    }
    public override void WriteLine(object obj)
    {

    }

    public override void Warn(object obj)
    {

    }
    public override void WarnLine(object obj)
    {

    }

    public override void Error(object obj)
    {

    }
    public override void ErrorLine(object obj)
    {

    }

    public override void Info(object obj)
    {

    }
    public override void Close()
    {

    }

}


public static class TEXT
{
    /// <summary>
    /// Labels and messages are each stored twice, by row Name and by row ID, both pointing at the
    /// same localized text. All four maps are static and shared by every caller.
    /// </summary>
    static Dictionary<string, string> labelmap_string = new Dictionary<string, string>();
    static Dictionary<int, string> labelmap_int = new Dictionary<int, string>();

    static Dictionary<string, string> messagemap_string = new Dictionary<string, string>();
    static Dictionary<int, string> messagemap_int = new Dictionary<int, string>();

    /// <summary>
    /// Fills all four maps from the "StringLabel" and "StringMessage" data lists. It must run
    /// before any LABEL or MESSAGE lookup, including the ones in TRADE_TYPE's field initializers.
    /// </summary>
    public static void BindTable()
    {
        // The current language selects which column of each row is read, so calling BindTable
        // again after CFG.Language changes rebinds every string.
        string language = CFG.Language;
        // Clearing first lets BindTable be called again. Without it, the Add calls below would
        // throw on the second call, because the keys already exist.
        labelmap_string.Clear();
        labelmap_int.Clear();

        messagemap_string.Clear();
        messagemap_int.Clear();

        DataProperty.DataList datalist = DataProperty.DataListManager.inst.GetDataList("StringLabel");

        // Dictionary.Add throws ArgumentException on a duplicate Name or ID. The loop then stops
        // with the maps only partly filled, and the message table is never reached.
        for (int i = 0; i < datalist.Count; ++i)
        {
            DataProperty.Data data = datalist.GetByIndex(i);
            string text = data.GetString(language);

            labelmap_string.Add(data.Name, text);
            labelmap_int.Add(data.ID, text);
        }

        // Messages load only after all labels have been added.
        DataProperty.DataList messageDatalist = DataProperty.DataListManager.inst.GetDataList("StringMessage");
        for (int i = 0; i < messageDatalist.Count; ++i)
        {
            DataProperty.Data data = messageDatalist.GetByIndex(i);
            string text = data.GetString(language);

            messagemap_string.Add(data.Name, text);
            messagemap_int.Add(data.ID, text);
        }
    }

    /// <summary>
    /// On a miss, TryGetValue sets text to null, so an unknown id returns null rather than the
    /// initial string.Empty.
    /// </summary>
    public static string LABEL(int id)
    {
        string text = string.Empty;
        labelmap_int.TryGetValue(id, out text);

        return text;
    }
    /// <summary>
    /// Same miss behaviour: an unbound or unknown key returns null. TRADE_TYPE and the quality
    /// helpers pass this straight to the UI or to string.Format.
    /// </summary>
    public static string LABEL(string key)
    {
        string text = string.Empty;
        labelmap_string.TryGetValue(key, out text);
        return text;
    }

    /// <summary>
    /// An unknown id returns null, because TryGetValue overwrites the initial value on a miss.
    /// </summary>
    public static string MESSAGE(int id)
    {
        string text = string.Empty;
        messagemap_int.TryGetValue(id, out text);
        return text;
    }

    /// <summary>
    /// Unlike the other three lookups, this one returns string.Empty explicitly when the key is
    /// missing, never null.
    /// </summary>
    public static string MESSAGE(string key)
    {
        string text = string.Empty;
        if (messagemap_string.TryGetValue(key, out text))
        {
            return text;
        }
        else
        {
            return string.Empty;
        }
    }
}



/// <summary>
/// Floating label shown at a point in the world. The owner calls Bind, then calls SetWorldPosition
/// and Process each frame, and calls Destroy once IsAlived is false.
/// </summary>
public class Comment : MonoBehaviour
{
    UILabel m_label_message;
    UILabel m_label_name;
    float m_elapsedTime;
    float m_offset_y;
    /// <summary>
    /// Lifetime in seconds. Bind overwrites it, and a value of 0 or less means the label never
    /// expires.
    /// </summary>
    float m_duration = 1.0f;
    bool m_isAlived = true;

    public bool IsAlived
    {
        get { return m_isAlived; }
    }

    private void Awake()
    {
        // Both child objects must exist with these exact names; otherwise FindChild returns null
        // and the GetComponent call throws.
        m_label_message = transform.FindChild("Label_Message").GetComponent<UILabel>();
        m_label_name = transform.FindChild("Label_Name").GetComponent<UILabel>();
    }

    /// <summary>
    /// Stores the vertical offset that BindPosition uses and the lifetime that Process checks. The
    /// elapsed time is not reset here, so binding again does not restart the countdown.
    /// </summary>
    public void Bind(string actor_name, string message, float offsetY, float duration)
    {
        m_offset_y = offsetY;
        m_duration = duration;
        
            m_label_name.text = actor_name;
            m_label_message.text = message;
       
    }

    /// <summary>
    /// Call after Bind so that m_offset_y is set. The label follows a moving target only if this is
    /// called again each frame.
    /// </summary>
    public void SetWorldPosition(Vector3 position)
    {
        BindPosition(position);
    }



    void BindPosition(Vector3 world_position)
    {
        // If either camera is missing, the label keeps its last position instead of moving.
        if (Singleton<ZooGameCamera>.inst.mainCamera != null && UICamera.currentCamera != null)
        {
            // Raises the anchor by the bound offset in world space before projecting. For example,
            // offsetY = 2 places the label 2 units above the given point.
            Vector3 wp = world_position + Vector3.up * m_offset_y;

			// Maps the raised point to the game camera's viewport, where x and y run from 0 to 1
			// across the visible screen.
			wp = Singleton<ZooGameCamera>.inst.mainCamera.WorldToViewportPoint(wp);

            // Converts that viewport point to a world position for the UI camera, so the widget
            // sits at the same spot on screen as the 3D point.
            wp = UICamera.currentCamera.ViewportToWorldPoint(wp);
            wp.z = wp.z * 0.01f; // for the widget scale compute...
            transform.position = wp;
        }
    }

    /// <summary>
    /// Advances the timer by the given delta. Call it once per frame with the frame time.
    /// </summary>
    public void Process(float deltaTime)
    {
        m_elapsedTime += deltaTime;

        // Once m_isAlived turns false it stays false, because this check is skipped afterwards. A
        // label with duration 0 or less never expires.
        if (m_isAlived && m_duration > 0.0f)
        {
            // Stays alive up to and including the exact duration. For example, with duration 1.0
            // and deltas of 0.6, it is still alive at 0.6 and is no longer alive at 1.2.
            m_isAlived = (m_elapsedTime <= m_duration);
        }
    }
    /// <summary>
    /// The owner decides when to call this, usually after IsAlived turns false.
    /// </summary>
    public void Destroy()
    {
        // This resolves to Unity's static Object.Destroy, which removes the whole label GameObject
        // and its children at the end of the frame.
        Destroy(gameObject);
    }

}
