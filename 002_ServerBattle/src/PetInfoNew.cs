/*
 * Wraps one pet, pet piece or mount, built either from a table row (looked up in "Pet", else
 * "PetMounts") or from a server pet message. It exposes display, stat and cost values derived from
 * that row. Every constructor and Update ends in InitData, which caches the config rows, the
 * next-quality and rebirth rows, the sub type and the stat blocks that later getters read. Message
 * values such as the server type and the equip index are applied after InitData. Request methods
 * set PLAYER.curPet, send a game request and store a callback that the matching On* method fires
 * when called with the reply. The IGoods part reads a separate shop row given through InitGoods
 * for price, limits, purchase and rewards.
 */
using DataProperty;
using MasterServerLib;
using MasterServerLibUtil;
using Message.Server.Game.Protocol.ZC;
using static NET;
using UnityEngine;

public partial class PetInfoNew : PetBoxReward, IGoods
{
    /// <summary>
    /// StarLevel reaching this value makes IsFinalStar true; with the star arithmetic below that
    /// happens when stars is a positive multiple of 40, e.g. 40 → 40 / 5 = 8.
    /// </summary>
    public const int HighestStarLevel = 8;
    private int id;
    private ulong uid;
    /// <summary>
    /// Last server message applied by the message constructor or Update; null for instances built
    /// from table data.
    /// </summary>
    private PKS_ZC_PET msg;

    private string name;

    private string name_CN;

    private int type;

    private int subType;

    private int level;

    public IDropInfoNew dropInfo;

    private int stars;

    private int levelEXP;

    private int qualityEXP;

    private int curQualityEXPMax;

    /// <summary>
    /// Stats at the current level and star ratio, rebuilt in InitData; Score and the Atk-style
    /// getters read it.
    /// </summary>
    private Util.Nature nature = new Util.Nature();

    /// <summary>
    /// Stats at the next star's ratio; InitData refreshes it only while IsFinalStar is false, and
    /// the *Addition getters subtract nature from it.
    /// </summary>
    private Util.Nature nextStarNature = new Util.Nature();

    /// <summary>
    /// Stats of the rebirth form at level 1 with ratio 0, set only when CanHatch is true.
    /// </summary>
    private Util.Nature nextReviveNature = new Util.Nature();

    /// <summary>
    /// Largest of the three current attributes and the divisor of the *Normalized getters;
    /// CalculatePropMaxVal leaves it unchanged for pieces.
    /// </summary>
    private int propMaxValue;

    /// <summary>
    /// Largest attribute of the rebirth form, or of the current form when there is none; divisor of
    /// the *TotalNormalized and *1Normalized getters.
    /// </summary>
    private int propTotalMaxValue;

    private int pieceCount;

    private int pieceCntMax;

    private int score;

    private bool isEquip;

    private int equipIndex;

    private string mDeadTime;

    private bool isAlive;

    private System.Collections.Generic.List<PetMaterial> hatchCost = new System.Collections.Generic.List<PetMaterial>();

    private System.Collections.Generic.List<PetMaterial> starCost = new System.Collections.Generic.List<PetMaterial>();

    /// <summary>
    /// Table row of this pet; almost every getter reads it, so InitData must have run with a
    /// non-null row before any of them.
    /// </summary>
    private DataProperty.Data mData;

    /// <summary>
    /// Row 1 of PetConfig; supplies ReviveTime and the hatch cost amounts.
    /// </summary>
    private DataProperty.Data mConfigData;

    /// <summary>
    /// Pet row named by this row's UpgradeNext column; source of the NextQuality* getters and
    /// NextQualityScore.
    /// </summary>
    private DataProperty.Data nextQualityData;

    private int petMaxQuality;

    /// <summary>
    /// Pet row named by this row's RevivalNext column; null means no rebirth form, which CanHatch
    /// reports.
    /// </summary>
    private DataProperty.Data nextData;

    /// <summary>
    /// Each request method stores its callback here after sending, so a second request of the same
    /// kind replaces the first callback before its reply arrives at the On* method.
    /// </summary>
    private Callback_Request<PKS_ZC_PET_ACTIVATION> activeCallback;

    private Callback_Request<PKS_ZC_PET_FIGHTING> fightCallback;

    private Callback_Request<PKS_ZC_PET> levelEXPCallback;

    private Callback_Request<PKS_ZC_PET_GAIN_REINFORCE_EXP> qualityCallback1;

    private Callback_Request<PKS_ZC_PET_RAISE_STAR> starCallback;

    private Callback_Request<PKS_ZC_PET_REINCARNATION> hCallback;

    private int currentCnt;

    /// <summary>
    /// These flags are set from outside; the *Pass properties further down combine them with PLAYER
    /// feature switches.
    /// </summary>
    public bool RaiseStarGoldPass;

    public bool RaiseStarStarMaxPass;

    public bool RaiseStarMatPass;

    public bool RevivieGoldPass;

    public bool ReviveMatPass;

    public bool ReviveStarMaxPass;

    public bool UpgradeGoldPass;

    public bool UpgradeMaxQualityPass;

    public bool UpgradeEnoughPetPass;

    public bool LevelUpLevelPass;

    public bool LevelUpMatPass;

    public bool CallPetPass;

    public bool FightPlacePass;

    /// <summary>
    /// Shop row given by InitGoods; the goods members read it directly, so InitGoods must run
    /// before them, and only Price falls back to 999 when it is null.
    /// </summary>
    private DataProperty.Data goodsData;

    private bool isbuy;

    private Callback_Request<PKS_CC_CARD_BUY> callback;

    private bool isPromotion;

    private System.TimeSpan restTime;

    private System.DateTime endTime;

    private int limitCnt;

    /// <summary>
    /// Shared by RewardList, which clears and refills it on each read.
    /// </summary>
    private System.Collections.Generic.List<PLAYER.RewardInfo> rewardList = new System.Collections.Generic.List<PLAYER.RewardInfo>();

    /// <summary>
    /// Looks the id up in Pet, then in PetMounts. Level and star are stored before InitData because
    /// StarRatio and the stat blocks are computed from them.
    /// </summary>
    public PetInfoNew(int typeID, int level, int star = 1)
    {
        DataProperty.Data data_ = DataProperty.DataListManager.inst.GetData("Pet", typeID);
        if (data_ == null) data_ = DataProperty.DataListManager.inst.GetData("PetMounts", typeID);

        this.level = level;
        this.stars = star;

        id = typeID;

        InitData(data_);
    }

    /// <summary>
    /// Uses a row the caller already holds; the id and uid fields stay unset, so Id comes from the
    /// row.
    /// </summary>
    public PetInfoNew(DataProperty.Data data, int level, int star)
    {
        this.level = level;
        this.stars = star;

        InitData(data);
    }

    /// <summary>
    /// Copies identity, level, piece count and dead time, then the strengthen values when present,
    /// all before InitData so that stars feeds StarRatio and the stats.
    /// </summary>
    public PetInfoNew(PKS_ZC_PET msg)
    {
        this.msg = msg;

        id = msg.TypeId;
        uid = msg.Uid;
        level = msg.Level;
        pieceCount = msg.PileNum;
        mDeadTime = msg.DeadTime;

        if (subType != 2 && msg.Strengthen != null)
        {
            levelEXP = msg.Strengthen.Exp;
            qualityEXP = msg.Strengthen.ReiforceExp;
            stars = msg.Strengthen.StarLevel;
        }

        DataProperty.Data data_ = DataProperty.DataListManager.inst.GetData("Pet", id);
        if (data_ == null) data_ = DataProperty.DataListManager.inst.GetData("PetMounts", id);

        InitData(data_);
        // Replaces the table sub type that InitData just set with the server's type.
        subType = msg.Type;

        equipIndex = msg.EquipIndex;
        // An equip index of -1 marks a pet that is not equipped.
        isEquip = equipIndex == -1 ? false : true;
    }


    /// <summary>
    /// Read from the table row rather than the id field, so it follows whatever row InitData
    /// loaded.
    /// </summary>
    public int Id { get { return mData.ID; } }

    public ulong Uid { get { return uid; } set { uid = value; } }

    public PKS_ZC_PET Msg
    {
        get
        {
            return msg;
        }
    }

    public string Name
    {
        get
        {
            return mData.Name;
        }
    }

    public string Name_CN
    {
        get
        {
            return mData.GetString("PetName");
        }
    }

    public int Type
    {
        get
        {
            return mData.GetInt("TypeID");
        }
    }

    public string TypeIcon
    {
        get
        {
            // TypeID 0, 1 and 2 map to icon names; any other value gives null.
            switch (Type)
            {
                case 0:
                    return "gong";
                case 1:
                    return "fang";
                case 2:
                    return "fu";
                default: return null;
            }
        }
    }

    public int SubType
    {
        get
        {
            return subType;
        }
    }

    public string AtlasName { get { return mData.GetString("AtlasName"); } }

    public int skillId1 { get { return mData.GetInt("Skill"); } }

    public string IconName { get { return mData.GetString("IconName"); } }

    public int Level { get { return level; } set { level = value; } }

    public int Order { get { return mData.GetInt("Order"); } }

    public int Quality { get { return mData.GetInt("Grade"); } }

    public int RevivalType { get { return mData.GetInt("RevivalType"); } }

    /// <summary>
    /// Position of the grade within its group of three: grade 1 → 0, 2 → 1, 3 → 2, 4 → 0, 6 → 2.
    /// </summary>
    public int QualityStep { get { return (Quality % 3 != 0 ? Quality % 3 - 1 : 2); } }

    public bool IsFinalQuality
    {
        get
        {
            // petMaxQuality is cached from ConstConfig in InitData.
            return Quality == petMaxQuality;
        }
    }

    public Color QualityColor
    {
        get
        {
            int quality = 0;
            // Pieces use their own Quality column directly. Other grades fold into colour tiers,
            // two grades per tier below 5 and three from 5 on: grade 3 → 1 + 4/2 = 3, grade 4 → 1
            // + 5/2 = 3, grade 5 → 1 + 9/3 = 4, grade 8 → 1 + 12/3 = 5.
            if (SubType == 2)
            {
                quality = mData.GetInt("Quality");
                return COLOR_CARD.GetQualityColor(quality, false, false);

            }
            else
            {
                quality = Quality;
                int backType = 0;
                if (quality < 5)
                {
                    backType = 1 + ((quality + 1) / 2);
                }
                else
                {
                    backType = 1 + ((quality + 4) / 3);
                }

                return COLOR_CARD.GetQualityColor(backType, false, false);
            }

        }
    }

    /// <summary>
    /// Splits a grade into a tier and a plus count with the same folding as QualityColor: grade 2 →
    /// tier 1 with "+1", grade 5 → tier 3 with no plus, grade 6 → tier 3 with "+1". The suffix
    /// always ends in COLOR.NEnd and is formatted into the string for tier + 1.
    /// </summary>
    public static string GetQualityName(int quality)
    {
        int type = 0;
        int star = 0;
        string qualityName = string.Empty;

        if (quality < 5)
        {
            type = (quality + 1) / 2;
            star = (quality + 1) % 2;
        }
        else
        {
            type = (quality + 4) / 3;
            star = (quality + 4) % 3;
        }

        if (star == 0)
        {
            qualityName = COLOR.NEnd;
        }
        else
        {
            qualityName = "+" + star + COLOR.NEnd;
        }
        string petName = string.Format(COLOR_CARD.GetPetQualiyStr(type + 1), qualityName);

        return petName;

    }
    public string QualityName
    {
        get
        {
            int quality = 0;
            int type = 0;
            if (SubType == 2)
            {
                quality = mData.GetInt("Quality");
                type = quality;
            }
            else
            {

                quality = Quality;
                if (quality < 5)
                {
                    type = (quality + 1) / 2;
                }
                else
                {
                    type = (quality + 4) / 3;
                }
            }
            string type_star = string.Empty;
            // The plus suffix is the last two characters of the pet name, so a name ending in "+2"
            // yields "+2"; a name without "+" gives an empty suffix.
            if (Name_CN.Contains("+"))
            {
                type_star = Name_CN.Substring(Name_CN.Length - 2, 2);
            }
            string petName = string.Format(COLOR_CARD.GetPetQualiyStr(type + 1), type_star);

            return petName;
        }
    }

    public string QualityBorder
    {
        get
        {
            int quality = 0;
            int type = 0;
            if (SubType == 2)
            {
                quality = mData.GetInt("Quality");
                type = quality;
            }
            else
            {
                quality = Quality;
                if (quality < 5)
                {
                    type = (quality + 1) / 2;
                }
                else
                {
                    type = (quality + 4) / 3;
                }
            }
            // Uses the same tier folding as QualityName; GetBorderName then picks the frame from
            // the tier and SubType.
            return GetBorderName(type);
        }
    }

    public string QualityPieceBG
    {
        get
        {
            int quality = 0;
            quality = mData.GetInt("Quality");
            int type = quality;

            // Quality 1 to 4 share one background; every other value, including 0 and negatives,
            // uses the second one.
            switch (type)
            {
                case 1:
                    return "pieceFg";
                case 2:
                    return "pieceFg";
                case 3:
                    return "pieceFg";
                case 4:
                    return "pieceFg";
                case 5:
                    return "pieceFg1";
                case 6:
                    return "pieceFg1";
                case 7:
                    return "pieceFg1";
                default:
                    return "pieceFg1";
            }
        }
    }

    /// <summary>
    /// For pieces, tiers 1 to 4 share one frame and every other value gets the second. Other pets
    /// get one frame per tier 1 to 7 and the tier-1 frame for anything else.
    /// </summary>
    private string GetBorderName(int q)
    {
        if (SubType == 2)
        {
            switch (q)
            {
                case 1:
                    return "Purple_edge";
                case 2:
                    return "Purple_edge";
                case 3:
                    return "Purple_edge";
                case 4:
                    return "Purple_edge";
                case 5:
                    return "orange_edge";
                case 6:
                    return "orange_edge";
                case 7:
                    return "orange_edge";
                default:
                    return "orange_edge";
            }
        }
        else
        {

            switch (q)
            {
                case 1:
                    return "green_pet";
                case 2:
                    return "blue_pet";
                case 3:
                    return "Purple_pet";
                case 4:
                    return "orange_pet";
                case 5:
                    return "yellow_pet";
                case 6:
                    return "pink_pet";
                case 7:
                    return "red_blank_red";
                default:
                    return "green_pet";
            }
        }
    }

    public int Stars
    {
        get
        {
            return stars;
        }
    }

    public int LevelEXP
    {
        get { return levelEXP; }

        set { levelEXP = value; }
    }

    /// <summary>
    /// True once any of star count, level exp or quality exp is positive.
    /// </summary>
    public bool Strengthed
    {
        get
        {
            var result = false;

            if (stars > 0)
                return true;

            if (levelEXP > 0)
                return true;

            if (qualityEXP > 0)
                return true;

            return result;
        }
    }

    /// <summary>
    /// Width of the current level's band from Calc.GetPetExpRange; levelEXP is compared against
    /// that band's min and max, so it is a running total, not progress within one level.
    /// </summary>
    public int LevelEXPMAX
    {
        get
        {
            int min = 0;
            int max = 0;
            Calc.GetPetExpRange(Level, out min, out max);
            return max - min;
        }
    }

    /// <summary>
    /// Distance from the running total to the band's upper bound.
    /// </summary>
    public int LevelEXPNeed
    {
        get
        {
            int min = 0;
            int max = 0;
            Calc.GetPetExpRange(Level, out min, out max);
            return max - levelEXP;
        }
    }

    /// <summary>
    /// Same band as the instance getters but for any level; returns its width, e.g. min 100 and max
    /// 300 give 200.
    /// </summary>
    public static int GetExpRange(int level, out int min, out int max)
    {
        int _min = 0;
        int _max = 0;
        Calc.GetPetExpRange(level, out _min, out _max);
        min = _min;
        max = _max;
        return _max - _min;
    }

    /// <summary>
    /// Progress inside the band, wrapped in colour markup: min 100, max 300 and levelEXP 150 show
    /// 50 over 200.
    /// </summary>
    public string EXP_Label
    {
        get
        {
            int min = 0;
            int max = 0;
            Calc.GetPetExpRange(Level, out min, out max);
            return "[FF8E59]" + (levelEXP - min) + "[-]/" + (max - min);
        }
    }

    /// <summary>
    /// Checks whether adding addExp reaches the end of the band: min 100, max 300, levelEXP 250 and
    /// addExp 60 give 150 + 60 = 210 ≥ 200, so true.
    /// </summary>
    public bool CheckExpFull(int addExp)
    {
        int min = 0;
        int max = 0;
        Calc.GetPetExpRange(Level, out min, out max);
        return levelEXP - min + addExp >= LevelEXPMAX;
    }

    public float EXPNormalize
    {
        get
        {
            int min = 0;
            int max = 0;
            Calc.GetPetExpRange(Level, out min, out max);
            // Clamped so a total outside the band still lands in 0..1; levelEXP 350 with band
            // 100–300 gives 1.25, clamped to 1.
            float v = (float)(levelEXP - min) / (float)(max - min);
            return Mathf.Clamp01(v);
        }
    }

    public int QualityEXP
    {
        get { return qualityEXP; }

        set { qualityEXP = value; }
    }

    /// <summary>
    /// UpgradeCost of the PetUpgradeCost row for the current grade; PieceCntMax reads the same
    /// column.
    /// </summary>
    public int QualityEXPMax
    {
        get
        {
            var qualityData = DataProperty.DataListManager.inst.GetData("PetUpgradeCost", Quality);
            return qualityData.GetInt("UpgradeCost");
        }
    }

    public float QualityEXPNormalize
    {
        // Quality exp as a fraction of that cost; not clamped.
        get { return (float)qualityEXP / (float)QualityEXPMax; }
    }

    /// <summary>
    /// Folds stars into a cycle of 40, where a multiple of 40 counts as 40, then divides by 5:
    /// stars 12 → 2, stars 40 or 80 → 8, stars 0 → 0.
    /// </summary>
    public int StarLevel
    {
        get
        {
            int star = stars;

            if (stars > 0)
            {
                star = stars % 40;
                if (star == 0) star = 40;
            }

            int level = star;

            return level / 5;
        }
    }

    /// <summary>
    /// Like StarLevel, but a multiple of 5 other than 40 stays in the lower step: stars 10 → 1
    /// (StarLevel gives 2), 15 → 2, 40 → 8.
    /// </summary>
    public int StarLevel2
    {
        get
        {
            int star = stars;

            if (stars > 0)
            {
                star = stars % 40;
                if (star == 0) star = 40;
            }

            int level = star;
            if (level % 5 == 0 && level != 40)
            {
                return level / 5 - 1;
            }
            else
            {
                return level / 5;
            }
        }
    }

    public Color StarColor
    {
        get
        {
            Color result = COLOR_CARD.GetQualityColor(StarLevel, false, false);
            return result;
        }
    }

    /// <summary>
    /// Remainder within the step after the same folding: stars 12 → 2, 10 → 0, 40 → 0.
    /// </summary>
    public int StarCount
    {
        get
        {
            int star = stars;

            if (stars > 0)
            {
                star = stars % 40;

                if (star == 0) star = 40;
            }

            int count = star;
            return count % 5;
        }
    }

    public string StarIconName
    {
        get
        {
            // StarLevel2 + 1, clamped to 1..8, picks the icon: stars 10 → 2 → star_green, and
            // stars 40 → 9 → 8 → star_red.
            int star = Mathf.Clamp(StarLevel2 + 1, 1, 8);

            string result = GetStarColor(star);
            return result;
        }
    }

    public string GetStarColorByLevel(int level)
    {
        return GetStarColor(level);
    }

    public string StarIconNext
    {
        get
        {
            // Uses StarLevel rather than StarLevel2, so at stars 10 it gives 2 + 1 = 3 →
            // star_blue.
            int star = Mathf.Clamp(StarLevel + 1, 1, 8);

            string result = GetStarColor(star);
            return result;
        }
    }

    public bool IsFinalStar
    {
        get
        {
            return StarLevel == HighestStarLevel;
        }
    }

    // prop - attribute
    public int Ferity
    {
        get
        {
            return mData.GetInt("PRO_FERITY");
        }
    }

    /// <summary>
    /// Rebirth attribute minus the current one; NextFerity is 0 without a rebirth form, so the
    /// result is then zero or negative. The other *Addition attribute getters follow the same rule.
    /// </summary>
    public int FerityAddition
    {
        get
        {
            return NextFerity - Ferity;
        }
    }

    public int Agility
    {
        get
        {
            return mData.GetInt("PRO_AGILITY");
        }
    }

    public int AgilityAddition
    {
        get
        {
            return NextAgility - Agility;
        }
    }

    public int Survival
    {
        get
        {
            return mData.GetInt("PRO_SURVIVAL");
        }
    }

    public int SurvivalAddition
    {
        get
        {
            return NextSurvival - Survival;
        }
    }

    public int MaxDims
    {
        get
        {
            return mData.GetInt("MaxDims");
        }
    }

    /// <summary>
    /// Current attributes divided by the largest current one, so the largest of the three gives 1.
    /// </summary>
    public float FerityNormalized { get { return (float)Ferity / (float)propMaxValue; } }

    public float AgilityNormalized { get { return (float)Agility / (float)propMaxValue; } }

    public float SurvivalNormalized { get { return (float)Survival / (float)propMaxValue; } }

    /// <summary>
    /// Rebirth attributes divided by the largest rebirth attribute.
    /// </summary>
    public float FerityTotalNormalized { get { return (float)NextFerity / (float)propTotalMaxValue; } }

    public float AgilityTotalNormalized { get { return (float)NextAgility / (float)propTotalMaxValue; } }

    public float SurvivalTotalNormalized { get { return (float)NextSurvival / (float)propTotalMaxValue; } }

    /// <summary>
    /// Current attributes on the rebirth scale, directly comparable with the *TotalNormalized
    /// values.
    /// </summary>
    public float Ferity1Normalized { get { return (float)Ferity / (float)propTotalMaxValue; } }

    public float Agility1Normalized { get { return (float)Agility / (float)propTotalMaxValue; } }

    public float Survival1Normalized { get { return (float)Survival / (float)propTotalMaxValue; } }

    /// <summary>
    /// Largest of the three values.
    /// </summary>
    public static int GetMaxPropLength(int value1, int value2, int value3)
    {
        return Mathf.Max(new int[3] { value1, value2, value3 });
    }

    /// <summary>
    /// Scales value/total to a length: 50, 200, 0.5 and 100 give 0.25 × 0.5 × 100 = 12.5.
    /// </summary>
    public static float GetNormalized(int value, int total, float ratio, int widgetLen)
    {
        return ((float)value / (float)total) * ratio * widgetLen;
    }

    /// <summary>
    /// Reads ConstConfig row 1 on every call, whereas IsFinalQuality uses the value cached in
    /// InitData.
    /// </summary>
    public static bool IsHighestQuality(int quality)
    {
        DataProperty.Data constData = DataProperty.DataListManager.inst.GetData("ConstConfig", 1);
        return quality == constData.GetInt("PetMaxQuality");
    }

    public int NextFerity
    {
        get
        {
            // 0 when there is no rebirth form; NextAgility and NextSurvival do the same.
            return nextData == null ? 0 : nextData.GetInt("PRO_FERITY");
        }
    }

    public int NextAgility
    {
        get
        {
            return nextData == null ? 0 : nextData.GetInt("PRO_AGILITY");
        }
    }

    public int NextSurvival
    {
        get
        {
            return nextData == null ? 0 : nextData.GetInt("PRO_SURVIVAL");
        }
    }

    // value - nature
    public int Atk
    {
        get
        {
            return nature.PRO_ATK;
        }
    }

    /// <summary>
    /// Gain from the next star: stats at NextStarRatio minus stats at StarRatio, both at the
    /// current level; the other *Addition stat getters work the same way.
    /// </summary>
    public int AtkAddition
    {
        get
        {
            return nextStarNature.PRO_ATK - nature.PRO_ATK;
        }
    }

    public int Def
    {
        get
        {
            return nature.PRO_DEF;
        }
    }

    public int DefAddition
    {
        get
        {
            return nextStarNature.PRO_DEF - nature.PRO_DEF;
        }
    }

    public int Hit
    {
        get
        {
            return nature.PRO_HIT;
        }
    }

    public int HitAddition
    {
        get
        {
            return nextStarNature.PRO_HIT - nature.PRO_HIT;
        }
    }

    public int MaxHP
    {
        get
        {
            return nature.PRO_MAX_HP;
        }
    }

    public int MaxHPAddition
    {
        get
        {
            return nextStarNature.PRO_MAX_HP - nature.PRO_MAX_HP;
        }
    }

    public int Tenacity
    {
        get
        {
            return nature.PRO_TENACITY;
        }
    }

    public int TenacityAddition
    {
        get
        {
            return nextStarNature.PRO_TENACITY - nature.PRO_TENACITY;
        }
    }

    public int Dodge
    {
        get
        {
            return nature.PRO_DODGE;
        }
    }

    public int DodgeAddition
    {
        get
        {
            return nextStarNature.PRO_DODGE - nature.PRO_DODGE;
        }
    }

    public int Crit
    {
        get
        {
            return nature.PRO_CRIT;
        }
    }

    public int CritAddition
    {
        get
        {
            return nextStarNature.PRO_CRIT - nature.PRO_CRIT;
        }
    }

    public int EXP
    {
        get
        {
            // ExchangeNum of the current grade's PetUpgradeCost row.
            var qualityData = DataProperty.DataListManager.inst.GetData("PetUpgradeCost", Quality);

            return qualityData.GetInt("ExchangeNum");
        }
    }

    /// <summary>
    /// GoldCost of the current grade scaled by ratio and truncated: 1000 × 1.25 → 1250, 999 × 0.5 →
    /// 499.
    /// </summary>
    public int QualityCost(float ratio)
    {
        var qualityData = DataProperty.DataListManager.inst.GetData("PetUpgradeCost", Quality);
        return (int)(qualityData.GetInt("GoldCost") * ratio);
    }

    public float CostParam
    {
        get
        {
            var qualityData = DataProperty.DataListManager.inst.GetData("PetUpgradeCost", Quality);
            // Unlike the other PetUpgradeCost readers here, this one accepts a missing row and
            // returns 0.
            return qualityData != null ? qualityData.GetFloat("CostParam") : 0f;
        }
    }

    public int PieceCount
    {
        get
        {
            return pieceCount;
        }
        set
        {
            pieceCount = value;
        }
    }

    public int PieceCntMax
    {
        get
        {
            var qualityData = DataProperty.DataListManager.inst.GetData("PetUpgradeCost", Quality);
            return qualityData.GetInt("UpgradeCost");
        }
    }

    public int Score
    {
        get
        {
            // Power of the current stats computed through GetPowerScore.
            return GetPowerScore(nature);
        }
    }

    public int NextStarScore
    {
        get
        {
            return GetPowerScore(nextStarNature);
        }
    }

    public int NextQualityScore
    {
        get
        {
            // Built on demand from the next-quality row at the current level with ratio 0.
            var nextQualityNature = IntegrationManager.SCP_PET_BIND_STAT(nextQualityData, level, 0);
            return GetPowerScore(nextQualityNature);
        }
    }

    public int NextHatchScore
    {
        get
        {
            // Rebirth row at the current level, whereas nextReviveNature in InitData uses level 1.
            var nextHatchNature = IntegrationManager.SCP_PET_BIND_STAT(nextData, level, 0);
            return GetPowerScore(nextHatchNature);
        }
    }

    /// <summary>
    /// Ratio column of the PetRaiseStar row keyed by the star count; 0 stars gives 0 without a
    /// lookup.
    /// </summary>
    public int StarRatio
    {
        get
        {
            if (stars > 0)
            {
                var starData = DataProperty.DataListManager.inst.GetData("PetRaiseStar", stars);
                int ratio = starData.GetInt("Ratio");
                return ratio;
            }
            return 0;
        }
    }

    public int NextStarRatio
    {
        get
        {
            // Looks up the following row; the result is 0 when stars is 0 or that row is missing.
            if (stars > 0)
            {
                var starData = DataProperty.DataListManager.inst.GetData("PetRaiseStar", stars + 1);
                if (starData != null)
                {
                    int ratio = starData.GetInt("Ratio");
                    return ratio;
                }
                return 0;
            }
            return 0;
        }
    }

    /// <summary>
    /// Packs the ten stats as [id, value] pairs, with ids 1 to 10 in a fixed order (max HP 1
    /// through agility 10), and hands them to Fighting.SCP_PET_POWER with an empty second list. The
    /// ids are positional, so reordering the assignments changes which stat each id carries.
    /// </summary>
    public int GetPowerScore(Util.Nature petNature)
    {
        var s_property = new System.Collections.Generic.List<int[]>();
        for (int i = 0; i < 10; i++)
        {
            int[] _s_property = new int[2];
            _s_property[0] = i + 1;
            s_property.Add(_s_property);
        }

        s_property[0][1] = petNature.PRO_MAX_HP;
        s_property[1][1] = petNature.PRO_ATK;
        s_property[2][1] = petNature.PRO_DEF;
        s_property[3][1] = petNature.PRO_HIT;
        s_property[4][1] = petNature.PRO_DODGE;
        s_property[5][1] = petNature.PRO_CRIT;
        s_property[6][1] = petNature.PRO_TENACITY;
        s_property[7][1] = petNature.PRO_FERITY;
        s_property[8][1] = petNature.PRO_SURVIVAL;
        s_property[9][1] = petNature.PRO_AGILITY;

        return MasterServerLibUtil.Fighting.SCP_PET_POWER(s_property, new System.Collections.Generic.List<int[]>());
    }

    /// <summary>
    /// Merges one PropInfo into a map keyed by its ID: a repeated ID adds its Num to the existing
    /// pair, and a new ID adds [ID, Num].
    /// </summary>
    private void GetPropDic(System.Collections.Generic.Dictionary<int, int[]> list, Share.PropInfo info)
    {
        if (list.ContainsKey(info.ID))
        {
            list[info.ID][1] += info.Num;
        }
        else
        {
            int[] newInfo = new int[2];
            newInfo[0] = info.ID;
            newInfo[1] = info.Num;

            list.Add(newInfo[0], newInfo);
        }
    }

    /// <summary>
    /// Compares against -1, the not-equipped value taken from the message.
    /// </summary>
    public bool IsEquip
    {
        get
        {
            return equipIndex != -1;
        }
    }

    public int EquipIndex
    {
        get
        {
            return equipIndex;
        }
    }

    public string DeadTime
    {
        get { return mDeadTime; }
        set { mDeadTime = value; }
    }

    /// <summary>
    /// A null or empty dead time means alive; any other string means dead.
    /// </summary>
    public bool IsAlive
    {
        get
        {
            if (mDeadTime == null || mDeadTime == string.Empty)
                return true;
            else
                return false;
        }
    }

    public int ReviveTime
    {
        get
        {
            return mConfigData.GetInt("ReviveTime");
        }
    }

    /// <summary>
    /// Same tier folding as QualityColor, applied to the next-quality row's grade.
    /// </summary>
    public Color NextQualityColor
    {
        get
        {
            int quality = nextQualityData.GetInt("Grade");
            int backType = 0;
            if (quality < 5)
            {
                backType = 1 + ((quality + 1) / 2);
            }
            else
            {
                backType = 1 + ((quality + 4) / 3);
            }

            var result = COLOR_CARD.GetQualityColor(backType, false, false);
            return result;
        }
    }

    public string NextQualityName
    {
        get
        {
            return nextQualityData.GetString("PetName");
        }
    }

    /// <summary>
    /// Same step rule as QualityStep, applied to the next-quality row.
    /// </summary>
    public int NextStep
    {
        get
        {
            int quality = nextQualityData.GetInt("Grade");
            return quality % 3 != 0 ? quality % 3 - 1 : 2;
        }
    }

    /// <summary>
    /// 0 when there is no rebirth form.
    /// </summary>
    public int HatchID
    {
        get
        {
            if (CanHatch)
            {
                return nextData.ID;
            }

            return 0;
        }
    }
    public bool CanHatch
    {
        get
        {
            return nextData != null;
        }
    }

    /// <summary>
    /// Rebirth requires the final star, so this is true only when StarLevel equals
    /// HighestStarLevel.
    /// </summary>
    public bool HatchCondition
    {
        get
        {
            var conditionMeet = false;

            if (IsFinalStar)
            {
                conditionMeet = true;
            }
            else
            {
                conditionMeet = false;
            }
            return conditionMeet;
        }
    }

    public static string HatchStarCondition
    {
        get
        {
            return TEXT.LABEL("PetCanRevive");
        }
    }

    public static Color HatchStarColor
    {
        get
        {
            // Colour of the final star step.
            return COLOR_CARD.GetQualityColor(HighestStarLevel, false, false);
        }
    }

    public string HatchName
    {
        get
        {
            if (CanHatch)
            {
                return nextData.GetString("PetName");
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Reads nextData directly, so callers check CanHatch first; the same holds for HatchTypeIcon
    /// and HatchIconName.
    /// </summary>
    public int HatchType
    {
        get
        {
            return nextData.GetInt("TypeID");
        }
    }

    public string HatchTypeIcon
    {
        get
        {
            switch (HatchType)
            {
                case 0:
                    return "gong";
                case 1:
                    return "fang";
                case 2:
                    return "fu";
                default: return null;
            }
        }
    }

    public string HatchAtlasName
    {
        get
        {
            if (CanHatch)
            {
                return nextData.GetString("AtlasName");
            }
            return null;
        }
    }

    public string HatchIconName { get { return nextData.GetString("IconName"); } }

    public Color HatchQualityColor
    {
        get
        {
            Color color;
            int quality = nextData.GetInt("Grade");
            int backType = 0;
            if (quality < 5)
            {
                backType = 1 + ((quality + 1) / 2);
            }
            else
            {
                backType = 1 + ((quality + 4) / 3);
            }

            color = COLOR_CARD.GetQualityColor(backType, false, false);

            return color;
        }
    }

    public string HatchQualityBorder
    {
        get
        {
            int quality = 0;
            int type = 0;
            quality = nextData.GetInt("Grade");
            if (quality < 5)
            {
                type = (quality + 1) / 2;
            }
            else
            {
                type = (quality + 4) / 3;
            }
            return GetBorderName(type);
        }
    }

    /// <summary>
    /// Same column as RevivalType; GetHatchCost switches its cost keys on whether it is 0.
    /// </summary>
    public int HatchCnt
    {
        get
        {
            return mData.GetInt("RevivalType");
        }
    }

    /// <summary>
    /// Needs nextData loaded, which is why InitData calls it after resolving the rebirth row.
    /// Pieces return early and keep both maxima at their previous values.
    /// </summary>
    private void CalculatePropMaxVal()
    {
        if (subType == 2) return;

        int[] petprop = new int[3];
        petprop[0] = Ferity;
        petprop[1] = Agility;
        petprop[2] = Survival;
        propMaxValue = Mathf.Max(petprop);

        if (CanHatch)
        {
            petprop[0] = NextFerity;
            petprop[1] = NextAgility;
            petprop[2] = NextSurvival;
            propTotalMaxValue = Mathf.Max(petprop);
        }
        else
        {
            propTotalMaxValue = Mathf.Max(petprop);
        }
    }

    /// <summary>
    /// Refreshes this instance from a server pet message. It reloads the table row from "Pet", or
    /// from "PetMounts" for mounts, then recomputes every derived value through InitData.
    /// </summary>
    public void Update(PKS_ZC_PET msg)
    {
        this.msg = msg;

        id = msg.TypeId;
        uid = msg.Uid;
        level = msg.Level;
        pieceCount = msg.PileNum;

        if (subType != 2 && msg.Strengthen != null)
        {
            levelEXP = msg.Strengthen.Exp;
            qualityEXP = msg.Strengthen.ReiforceExp;
            stars = msg.Strengthen.StarLevel;
        }
        mDeadTime = msg.DeadTime;

        DataProperty.Data data_ = DataProperty.DataListManager.inst.GetData("Pet", id);
        if (data_ == null) data_ = DataProperty.DataListManager.inst.GetData("PetMounts", id);
        InitData(data_);

        // Equip index and server type are written after InitData because InitData resets isEquip
        // and subType.
        equipIndex = msg.EquipIndex;
        subType = msg.Type;
        isEquip = equipIndex == -1 ? false : true;
    }

    /// <summary>
    /// Order matters. mData is set first because every later lookup reads it, and the next-quality
    /// and rebirth rows are resolved before CalculatePropMaxVal and the stat blocks. Level and
    /// stars must already be set by the caller, since StarRatio and SCP_PET_BIND_STAT read them.
    /// </summary>
    private void InitData(DataProperty.Data data)
    {
        mData = data;

        mConfigData = DataProperty.DataListManager.inst.GetData("PetConfig", 1);
        petMaxQuality = DataProperty.DataListManager.inst.GetData("ConstConfig", 1).GetInt("PetMaxQuality");
        nextQualityData = DataProperty.DataListManager.inst.GetData("Pet", mData.GetInt("UpgradeNext"));
        nextData = DataProperty.DataListManager.inst.GetData("Pet", mData.GetInt("RevivalNext"));

        // Table SubType values 1, 2 and 3 are kept; any other value, including 0, becomes 1.
        int inttype = mData.GetInt("SubType");
        if (inttype == 1)
        {
            subType = 1;
        }
        else if (inttype == 2)
        {
            subType = 2;
        }
        else if (inttype == 3)
        {
            subType = 3;
        }
        else
        {
            subType = 1;
        }

        // Callers that know the equip slot set it after this call returns.
        isEquip = false;

        CalculatePropMaxVal();

        nature = IntegrationManager.SCP_PET_BIND_STAT(mData, level, StarRatio);
        // nextStarNature is refreshed only below the final star.
        if (!IsFinalStar)
        {
            nextStarNature = IntegrationManager.SCP_PET_BIND_STAT(mData, level, NextStarRatio);
        }

        if (CanHatch)
        {
            nextReviveNature = IntegrationManager.SCP_PET_BIND_STAT(nextData, 1, 0);
        }

        // A new drop descriptor is made for the current row on every call.
        dropInfo = new DropInfoNew(mData);
    }

    /// <summary>
    /// Builds three materials: material 3 with the PetConfig gold amount, a PetConfig item with its
    /// count, and the pet required by Reborn1. A non-zero HatchCnt switches to the second set of
    /// PetConfig keys. The pet entry is the one PLAYER.GetPetInfo picks from the "|"-separated
    /// Reborn1 ids, or else the first id parsed as an int. The same list instance is cleared and
    /// returned on each call.
    /// </summary>
    public System.Collections.Generic.List<PetMaterial> GetHatchCost()
    {
        string keyGold, keyMat, keyCount;
        if (HatchCnt != 0)
        {
            keyGold = "PetHatchGold2";
            keyMat = "PetHatchID2";
            keyCount = "PetHatchCnt2";
        }
        else
        {
            keyGold = "PetHatchGold1";
            keyMat = "PetHatchID1";
            keyCount = "PetHatchCnt1";

        }
        var str = mData.GetString("Reborn1").Split('|');
        var petInfo = PLAYER.GetPetInfo(str, mData.ID);

        int count = mData.GetInt("Reborn1Num");
        var cost = new PetMaterial(3, mConfigData.GetInt(keyGold), false);
        hatchCost.Clear();
        hatchCost.Add(cost);

        cost = new PetMaterial(mConfigData.GetInt(keyMat), mConfigData.GetInt(keyCount), false);
        hatchCost.Add(cost);

        if (petInfo != null)
        {
            cost = new PetMaterial(petInfo.ID, count, true);
        }
        else
        {
            cost = new PetMaterial(ZALVEROUtil.ToInt(str[0]), count, true);
        }
        hatchCost.Add(cost);
        return hatchCost;
    }

    /// <summary>
    /// Two materials from the PetRaiseStar row at the current star count: material 3 with Cost,
    /// then ItemID with Num. The list is reused, so an earlier result changes too.
    /// </summary>
    public System.Collections.Generic.List<PetMaterial> GetRaiseStarCost()
    {
        var starData = DataProperty.DataListManager.inst.GetData("PetRaiseStar", stars);
        var cost = new PetMaterial(3, starData.GetInt("Cost"), false);
        starCost.Clear();
        starCost.Add(cost);

        cost = new PetMaterial(starData.GetInt("ItemID"), starData.GetInt("Num"), false);
        starCost.Add(cost);

        return starCost;
    }

    /// <summary>
    /// Values 1 to 8 map to coloured stars; anything else gives star_black.
    /// </summary>
    private string GetStarColor(int star_level)
    {
        string result = "star_black";
        int type = star_level;

        switch (type)
        {
            case 1:
                result = "star_white";
                break;
            case 2:
                result = "star_green";
                break;
            case 3:
                result = "star_blue";
                break;
            case 4:
                result = "star_purple";
                break;
            case 5:
                result = "star_orange";
                break;
            case 6:
                result = "star_gold";
                break;
            case 7:
                result = "star_pink";
                break;
            case 8:
                result = "star_red";
                break;
        }

        return result;
    }

    // Mount
    public string NeedVip
    {
        get
        {
            return mData.GetString("ActivateNum");
        }
    }

    /// <summary>
    /// A string comparison of ActivateType against "1".
    /// </summary>
    public bool IsVipMount
    {
        get
        {
            return mData.GetString("ActivateType") == "1";
        }
    }

    /// <summary>
    /// Marks this pet as PLAYER.curPet, sends the activation request by uid and keeps the callback
    /// for OnActive.
    /// </summary>
    public void Active(Callback_Request<PKS_ZC_PET_ACTIVATION> callback = null)
    {
        PLAYER.curPet = this;

        NET.GAME_REQ.Request_PetActive(uid);

        activeCallback = callback;
    }

    public void OnActive(PKS_ZC_PET_ACTIVATION msg)
    {
        if (activeCallback != null)
        {
            activeCallback(msg);
        }
    }

    public void Fighting(bool isFighting, Callback_Request<PKS_ZC_PET_FIGHTING> callback = null)
    {
        PLAYER.curPet = this;

        NET.GAME_REQ.Request_PetFighting(uid, isFighting);

        fightCallback = callback;
    }

    /// <summary>
    /// Calls the stored callback with null; no reply message is passed on.
    /// </summary>
    public void OnFighting()
    {
        if (fightCallback != null)
        {
            fightCallback(null);
        }
    }

    // Level
    public void AddLevelEXP(Share.CardInfo card, Callback_Request<PKS_ZC_PET> callback, int num = 1)
    {
        // Feeds num of the given card, by its uid, to this pet; the reply goes to OnAddLevelEXP.
        PLAYER.curPet = this;

        NET.GAME_REQ.Request_PetLevelEXP(uid, card.uid, num);

        levelEXPCallback = callback;
    }

    public void OnAddLevelEXP(PKS_ZC_PET msg)
    {
        if (levelEXPCallback != null)
        {
            levelEXPCallback(msg);
        }
    }

    /// <summary>
    /// Walks PetUpgradeCost rows from the current grade up to 18, adding each UpgradeCost, and
    /// returns the ID of the first row whose running total exceeds exp. Example: grade 3, costs 10
    /// then 20, exp 15. Row 3 totals 10, which is not above 15, so quality is 3; row 4 totals 30
    /// &gt; 15, giving ID 4. If exp covers every row the result is 18, and a grade of 19 or more
    /// skips the loop and returns 1.
    /// </summary>
    public int CalcQualityByEXP(int exp)
    {
        int quality = 1;
        var qualityList = DataProperty.DataListManager.inst.GetDataList("PetUpgradeCost");
        int currentEXP = 0;
        for (int i = this.Quality; i < 19; i++)
        {
            var qualityData = qualityList.Get(i);
            currentEXP += qualityData.GetInt("UpgradeCost");

            if (currentEXP > exp)
            {
                quality = Mathf.Clamp(qualityData.ID, 0, System.Int32.MaxValue);
                break;
            }
            else
            {
                quality = i;
            }
        }

        return quality;
    }

    /// <summary>
    /// Sums UpgradeCost over rows 1 to 18 and reports whether expValue reaches that total; the
    /// pet's own grade plays no part.
    /// </summary>
    public bool IsExceedMaxExp(int expValue)
    {
        bool retu = false;
        var qualityList = DataProperty.DataListManager.inst.GetDataList("PetUpgradeCost");
        int currentEXP = 0;
        for (int i = 1; i < 19; i++)
        {
            var qualityData = qualityList.Get(i);
            currentEXP += qualityData.GetInt("UpgradeCost");
        }

        if (expValue >= currentEXP)
        {
            retu = true;
        }

        return retu;
    }

    /// <summary>
    /// Quality 4 gives back colour 2 + 6/3 = 4 and step 4 % 3 - 1 = 0; quality 3 gives 2 + 5/3 = 3
    /// and step 2.
    /// </summary>
    public Color GetQualityColor(int exp, out int quality, out int qualityStep)
    {
        quality = CalcQualityByEXP(exp);
        int backColor = 2 + ((quality + 2) / 3);
        Color result = COLOR_CARD.GetQualityColor(backColor, false, false);
        qualityStep = quality % 3 != 0 ? quality % 3 - 1 : 2;
        return result;
    }

    /// <summary>
    /// Takes the pet family as the four characters from index 2 of the row name, parsed as an int.
    /// For each Pet row of that family with the requested grade, it stores that row's attributes
    /// minus the current ones. With several matches the last one wins; with none the result stays
    /// 0, 0, 0. int.Parse throws when the name is shorter than 6 characters or those characters are
    /// not digits.
    /// </summary>
    public int[] GetPropAddiValueByQuality(int quality)
    {

        int[] addiVal = new int[3];
        var petDataList = DataProperty.DataListManager.inst.GetDataList("Pet");

        int petType = int.Parse(mData.Name.Substring(2, 4));
        foreach (Data item in petDataList.AllData.Values)
        {
            int itemType = int.Parse(item.Name.Substring(2, 4));
            if (itemType == petType && item.GetInt("Grade") == quality)
            {
                addiVal[0] = item.GetInt("PRO_FERITY") - Ferity;
                addiVal[1] = item.GetInt("PRO_AGILITY") - Agility;
                addiVal[2] = item.GetInt("PRO_SURVIVAL") - Survival;
            }
        }

        return addiVal;
    }

    public void AddQualityEXP1(System.Collections.Generic.List<PetInfoNew> petList, Callback_Request<PKS_ZC_PET_GAIN_REINFORCE_EXP> callback)
    {
        PLAYER.curPet = this;
        // Snapshot taken before the request: a new instance built from id, level and stars only,
        // so it carries no uid, exp or equip data.
        PLAYER.oldPet = new PetInfoNew(PLAYER.curPet.Id, PLAYER.curPet.Level, PLAYER.curPet.Stars);

        System.Collections.Generic.List<ulong> uidList = new System.Collections.Generic.List<ulong>();
        // Only the uids of the pets being fed are sent.
        foreach (PetInfoNew item in petList)
        {
            uidList.Add(item.Uid);
        }

        NET.GAME_REQ.Request_PetQualityEXP1(uidList, uid);

        qualityCallback1 = callback;
    }

    public void OnAddQualityEXP1(PKS_ZC_PET_GAIN_REINFORCE_EXP msg)
    {
        if (qualityCallback1 != null)
        {
            qualityCallback1(msg);
        }
    }

    public void RaiseStar(Callback_Request<PKS_ZC_PET_RAISE_STAR> callback)
    {
        // Raising a star calls UI.Wait(true, null) before the request, unlike the other request
        // methods here.
        UI.Wait(true, null);
        PLAYER.curPet = this;

        NET.GAME_REQ.Request_PetRaiseStar(uid);

        starCallback = callback;
    }

    public void OnRaiseStar(PKS_ZC_PET_RAISE_STAR msg)
    {
        if (starCallback != null)
        {
            starCallback(msg);
        }
    }

    public void Hatch(Callback_Request<PKS_ZC_PET_REINCARNATION> callback)
    {
        PLAYER.curPet = this;

        NET.GAME_REQ.Request_PetHatch(uid);

        hCallback = callback;
    }

    public void OnHatch(PKS_ZC_PET_REINCARNATION msg)
    {
        if (hCallback != null)
            hCallback(msg);
    }

    public string ItemName
    {
        get { return mData.GetString("PetName"); }
    }

    public string BorderName
    {
        get { return QualityBorder; }
    }

    /// <summary>
    /// These read SubType, which after a message holds the server's Type.
    /// </summary>
    public bool IsPet
    {
        get { return SubType == 1; }
    }

    public bool IsPiece
    {
        get { return SubType == 2; }
    }

    public bool IsMount
    {
        get { return SubType == 3; }
    }

    public int CurrentCount
    {
        get { return currentCnt; }
        set { currentCnt = value; }
    }

    /// <summary>
    /// Needs all three raise-star flags plus the feature switch.
    /// </summary>
    public bool RaiseStarPass
    {
        get { return RaiseStarGoldPass && RaiseStarStarMaxPass && RaiseStarMatPass && PLAYER.PetRaiseStarOpen; }
    }

    public bool RevivePass
    {
        // Also needs a rebirth row.
        get { return ReviveMatPass && RevivieGoldPass && ReviveStarMaxPass && PLAYER.PetReviveOpen && nextData != null; }
    }

    public bool RefinePass
    {
        // Gold is checked through PLAYER.RefinePetGoldEnough; UpgradeGoldPass is not part of this
        // check.
        get { return PLAYER.RefinePetGoldEnough && UpgradeMaxQualityPass && UpgradeEnoughPetPass && PLAYER.PetRefineOpen; }
    }

    public bool LevelUpPass
    {
        get { return LevelUpLevelPass && LevelUpMatPass && PLAYER.PetLevelUpOpen; }
    }

    #region Impliment of IGoods

    public int ID { get { return this.Id; } }

    /// <summary>
    /// Must run before any goods member except Price and HaveNum, the two that do not need
    /// goodsData.
    /// </summary>
    public void InitGoods(IShop shop, DataProperty.Data data)
    {
        this.myShop = shop;
        this.goodsData = data;
    }

    public IShop myShop { get; set; }

    public int Price
    {
        // 999 when no goods row is set.
        get { return goodsData != null ? goodsData.GetInt("Price") : 999; }
    }

    public int CurrentCurrenciesType
    {
        get { return goodsData.GetInt("Currency"); }
    }

    public int HaveNum
    {
        get { return 1; }
    }

    public bool IsBuy
    {
        get { return isbuy; }
        set { isbuy = value; }
    }

    public string Describe
    {
        get { return mData.GetString("Description"); }
    }

    public string SpecDescribe
    {
        get { return mData.GetString("Description"); }
    }

    public int Num
    {
        get { return goodsData.GetInt("Num"); }
    }

    public int Max
    {
        get { return goodsData.GetInt("Max"); }
    }

    public int Limit
    {
        get { return goodsData.GetInt("Limit"); }
    }

    public string Ratio
    {
        get { return goodsData.GetString("Ratio"); }
    }

    public int TypeId
    {
        get { return goodsData.ID; }
    }

    public void Buy(Callback_Request<PKS_CC_CARD_BUY> callback)
    {
        Buy(1, callback);
    }

    /// <summary>
    /// Keeps the callback for ResBuy and sends the goods row id, the count and the shop id.
    /// </summary>
    public void Buy(int _num, Callback_Request<PKS_CC_CARD_BUY> callback)
    {
        this.callback = callback;
        GAME_REQ.BuyCard(goodsData.ID, _num, this.myShop.ID);
    }

    /// <summary>
    /// A result of 0 marks success and sets IsBuy; the callback runs for every result.
    /// </summary>
    public void ResBuy(PKS_CC_CARD_BUY msg)
    {
        if (msg.result == 0)
        {
            IsBuy = true;
        }

        if (callback != null)
        {
            callback(msg);
        }

        if (HaveNum == 0 && msg.result == 0)
        {
            myShop.ReLoad4Zero(this);
        }
    }

    public int TypeForFrame
    {
        get { return Type; }
    }

    public bool fullmoney
    {
        get
        {
            return this.CoinCnt >= Price;
        }
    }


    /// <summary>
    /// Needs Price × count within the balance and count no greater than Max: Price 30, balance 100
    /// and count 3 give 90 ≤ 100, true when Max is at least 3.
    /// </summary>
    public bool CheckCoin(int count)
    {
        return this.CoinCnt >= Price * count && count <= Max;
    }

    /// <summary>
    /// Currency types above 53 are looked up as cards and give 0 when the card is missing; lower
    /// types index PLAYER.Currrencise.
    /// </summary>
    private int CoinCnt
    {
        get
        {
            if (CurrentCurrenciesType > 53)
            {

                Share.CardInfo data = PLAYER.GetCardByID(CurrentCurrenciesType);


                return data == null ? 0 : data.CurrentCount;
            }
            else
            {
                return PLAYER.Currrencise[CurrentCurrenciesType];
            }
        }
    }

    /// <summary>
    /// 最大购买数量
    /// </summary>
    /// <returns></returns>
    public int GetBuyMax()
    {
        // Counts down from Max until the total fits the balance: Max 10, Price 30 and balance 100
        // give 3. With Price 0 it returns Max, and a Max of 0 or less is returned unchanged.
        int haveCoin = CoinCnt;

        int max = Max;

        while (max > 0 && (max * Price) > haveCoin)
        {
            --max;
        }
        return max;
    }

    public string LimitInfo
    {
        get { return string.Empty; }
        set { }
    }

    #endregion


    #region 魔盒用

    public int ItemType { get { return 0; } }

    public int FamilyLimitLevel
    {
        get
        {
            return 0;
        }
        set
        {

        }
    }

    public bool IsPromotion
    {
        get { return isPromotion; }
        set { isPromotion = value; }
    }

    public int ConditionID
    {
        get { return goodsData.GetInt("TruggerType"); }
    }

    public System.TimeSpan RestTime { get { return restTime; } set { restTime = value; } }

    public System.DateTime EndTime { get { return endTime; } set { endTime = value; } }

    public int LimitCnt { get { return limitCnt; } set { limitCnt = value; } }

    public int VIPLevel
    {
        get { return goodsData.GetInt("VIPLevel"); }
    }

    public int Price1
    {
        get { return goodsData.GetInt("Price1"); }
    }

    public int Price2
    {
        get { return goodsData.GetInt("Price2"); }
    }

    /// <summary>
    /// Follows the goods row's ItemsID to an ItemUse row and parses each "|"-separated part of its
    /// Reward string. The shared list is cleared first, so a previously returned result is
    /// overwritten.
    /// </summary>
    public System.Collections.Generic.List<PLAYER.RewardInfo> RewardList
    {
        get
        {
            rewardList.Clear();

            int id = goodsData.GetInt("ItemsID");
            var itemData = DataProperty.DataListManager.inst.GetData("ItemUse", id);
            string str = itemData.GetString("Reward");

            string[] arr = str.Split('|');
            foreach (var item in arr)
            {
                PLAYER.RewardInfo info = PLAYER.ParseReward(item);
                rewardList.Add(info);
            }

            return rewardList;
        }
    }

    #endregion

    /// <summary>
    /// Restores the remaining limit to the goods row's Max.
    /// </summary>
    public void Reset()
    {
        limitCnt = Max;
    }
}
