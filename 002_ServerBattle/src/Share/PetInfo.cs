using System;
using System.Collections.Generic;
using DataProperty;
using UnityEngine;
using Message.Server.Game.Protocol.ZC;
using Util;
using static NET;

namespace Share
{
    /// <summary>
    /// A mount (or a pet shown as a reward), read from its PetMounts or Pet row. The mount level
    /// and the immune star level are shared by every mount, so they are static and come from the
    /// strengthen messages; the PetMountLevel and PetMountImmune rows of those levels give the
    /// stats, the experience bounds and the immune time.
    /// </summary>
    public class PetInfo : IPetInfo
    {
        public static int exp;
        public static int propLevel;
        public static int immuneLevel;

        static Data LevelData(int level) { return DataListManager.inst.GetData("PetMountLevel", level); }
        static Data ImmuneData(int level) { return DataListManager.inst.GetData("PetMountImmune", level); }

        /// <summary>Stats of a mount level, from its Nature column "natureId:value|...".</summary>
        public static Dictionary<int, PropInfo> GetBaseProp(int level)
        {
            Dictionary<int, PropInfo> props = new Dictionary<int, PropInfo>();
            Data data = LevelData(level);
            if (data == null || string.IsNullOrEmpty(data.GetString("Nature")))
                return props;
            DataList natureList = DataListManager.inst.GetDataList("NatureORM");
            foreach (string item in data.GetString("Nature").Split('|'))
            {
                string[] pair = item.Split(':');
                int id = int.Parse(pair[0]);
                Data nature = natureList == null ? null : natureList.Get(id);
                string name = nature == null ? string.Empty : nature.Name;
                string cnName = nature == null ? string.Empty : nature.GetString("NameCN");
                props[id] = new PropInfo(id, name, cnName, int.Parse(pair[1]));
            }
            return props;
        }

        /// <summary>Percent added to the level stats by the immune star level.</summary>
        public static int PropRatio1()
        {
            Data data = ImmuneData(immuneLevel);
            return data == null ? 0 : data.GetInt("PropRatio");
        }

        /// <summary>Percent the next immune star would add to the level stats.</summary>
        public static int PropRatioNext2()
        {
            Data data = ImmuneData(ImmuneNextLevel());
            return data == null ? PropRatio1() : data.GetInt("PropRatio");
        }

        public static float ImmuneTimeExt()
        {
            Data data = ImmuneData(immuneLevel);
            return data == null ? 0f : data.GetFloat("ImmuneTime");
        }

        public static float ImmuneNextTimeExt()
        {
            Data data = ImmuneData(ImmuneNextLevel());
            return data == null ? 0f : data.GetFloat("ImmuneTime");
        }

        public static int ImmuneNextLevel()
        {
            return immuneLevel + 1;
        }

        /// <summary>The highest immune star the current mount level allows.</summary>
        public static int ImmuneLevelLimit()
        {
            Data data = LevelData(propLevel);
            return data == null ? 0 : data.GetInt("ImmuneLimit");
        }

        /// <summary>True when no further immune star exists.</summary>
        public static bool IsOver
        {
            get { return ImmuneData(ImmuneNextLevel()) == null; }
        }

        /// <summary>The next level as shown, or the "max" text at the last level.</summary>
        public static string NextPropLevel()
        {
            return LevelData(propLevel + 1) == null ? TEXT.LABEL("MaxText") : (propLevel + 1).ToString();
        }

        /// <summary>Total experience needed to reach the current level.</summary>
        public static int Exp()
        {
            Data data = LevelData(propLevel);
            return data == null ? 0 : data.GetInt("Exp");
        }

        /// <summary>Total experience needed to reach the next level.</summary>
        public static int EXPNext()
        {
            Data data = LevelData(propLevel + 1);
            return data == null ? Exp() : data.GetInt("Exp");
        }

        public static float EXPProcess()
        {
            int span = EXPNext() - Exp();
            return span <= 0 ? 1f : Mathf.Clamp01((exp - Exp()) / (float)span);
        }

        Data data;
        int instanceId;
        ulong petUid;
        int isEquip;
        int isExist;
        int level;
        bool isHave;

        public PetInfo(Data data)
        {
            this.data = data;
        }

        public void Init(PKS_ZC_MOUNT_PET pet)
        {
            level = pet.Level;
            petUid = pet.Uid;
            isEquip = pet.EquipIndex == -1 ? 0 : 1;
            isHave = true;
        }

        /// <summary>Records the server's instance, equip and summon state of this mount.</summary>
        public void SetState(int instanceId, int isEquip, int isExist)
        {
            this.instanceId = instanceId;
            this.isEquip = isEquip;
            this.isExist = isExist;
        }

        public DataProperty.Data PetData { get { return data; } }
        public DataProperty.Data DataInfo { get { return data; } }
        public int ID { get { return data == null ? 0 : data.ID; } }
        public int Type_id { get { return ID; } }
        public string Name { get { return data == null ? string.Empty : (data.GetString("PetName") != string.Empty ? data.GetString("PetName") : data.Name); } }
        public string AtlasName { get { return data == null ? string.Empty : data.GetString("AtlasName"); } }
        public string IconName { get { return data == null ? string.Empty : data.GetString("IconName"); } }
        public int Quality { get { return data == null ? 0 : data.GetInt("Quality"); } }
        public int SubType { get { return data == null ? 0 : data.GetInt("SubType"); } }
        public bool isPiece { get { return SubType == (int)PetInfoNew.SUBTYPE.PIECE; } }
        public string QualityBorder { get { return "edge" + Quality; } }
        public Color QualityColor { get { return COLOR_CARD.GetQualityColor(Quality, false); } }
        public int Order { get { return data == null ? 0 : data.GetInt("Order"); } }
        public bool IsUnique { get { return data != null && data.GetInt("IsUnique") == 1; } }
        public int Score { get { return data == null ? 0 : data.GetInt("Score"); } }
        public int LevelLimit { get { return data == null ? 0 : data.GetInt("LevelLimit"); } }
        public bool LevelCondition { get { return PLAYER.CurrentActorInfo != null && PLAYER.CurrentActorInfo.level >= LevelLimit; } }
        public int StarCount { get { return immuneLevel; } }
        public float ImmuneTime { get { return data == null ? 0f : data.GetFloat("ImmuneTime"); } }
        public int Position { get { return data == null ? 0 : data.GetInt("Position"); } }
        public int CoinNum { get { return ConditionKVP.Value; } }
        public int Help { get { return data == null ? 0 : data.GetInt("Help"); } }
        public Nature Nature1 { get { return null; } }
        public Nature Nature2 { get { return null; } }
        public IPetNode PetNode { get; set; }

        /// <summary>
        /// The unlock price: the Condition column "currencyOrItemId:count" (a key of 0 means the
        /// mount is activated by its other condition).
        /// </summary>
        public KeyValuePair<int, int> ConditionKVP
        {
            get
            {
                string cond = data == null ? string.Empty : data.GetString("Condition");
                string[] pair = cond.Split(':');
                int key, value;
                if (pair.Length == 2 && int.TryParse(pair[0], out key) && int.TryParse(pair[1], out value))
                    return new KeyValuePair<int, int>(key, value);
                return new KeyValuePair<int, int>(0, 0);
            }
        }

        public KeyValuePair<int, int> GetVirtueValue() { return ConditionKVP; }

        /// <summary>A mount without a price is activated once the character reaches its level; one
        /// of a VIP level (key 1) once the character's VIP level reaches it, the camp leader's (key 2)
        /// by the leader, one with a price (a currency or an item) once the character also holds it.</summary>
        public bool OtherCondition
        {
            get
            {
                KeyValuePair<int, int> cond = ConditionKVP;
                if (cond.Key == 1)
                    return LevelCondition && VIPManager.Inst.VIPLevel >= cond.Value;
                if (cond.Key == 2)
                    return LevelCondition && CampManager.IsCampLeader;
                int have = DataProperty.DataListManager.inst.GetData("Currencies", cond.Key) != null ? PLAYER.Currrencise[cond.Key] : PLAYER.GetItemNum(cond.Key);
                return LevelCondition && (cond.Key == 0 || have >= cond.Value);
            }
        }
        public string ConditionStr { get { return data == null ? string.Empty : data.GetString("ConditionDesc"); } }

        /// <summary>The items that make the mount: its "Material" column "itemId:count|...".</summary>
        public List<INeedMaterial> GetMaterailList() { return Materials("Material"); }

        /// <summary>The item its illusion costs: the "IllusionMaterial" column "itemId:count"; null without one.</summary>
        public INeedMaterial IllusionMaterail
        {
            get
            {
                List<INeedMaterial> list = Materials("IllusionMaterial");
                return list.Count == 0 ? null : list[0];
            }
        }

        List<INeedMaterial> Materials(string column)
        {
            List<INeedMaterial> list = new List<INeedMaterial>();
            string str = data == null ? string.Empty : data.GetString(column);
            foreach (string item in str.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = item.Split(':');
                if (pair.Length == 2)
                    list.Add(new NeedMaterial(ZALVEROUtil.ToInt(pair[1]), PLAYER.GetMaterial(ZALVEROUtil.ToInt(pair[0]))));
            }
            return list;
        }

        public bool IsHave { get { return isHave; } set { isHave = value; } }
        public bool IsAllowIllusion { get { return !isHave && (OtherCondition || ConditionKVP.Key != 0); } }
        public bool CanGet { get { return IsAllowIllusion; } }
        public bool IsCanIllusion { get { return IsAllowIllusion; } }
        public bool IsShadow { get { return isEquip == 1; } }
        public bool IsCurrent { get { return PLAYER.CurrentActorInfo != null && PLAYER.CurrentActorInfo.mountId == ID; } }
        public bool IsOpen { get { return isHave; } }
        public TimeSpan OpenTime { get { return TimeSpan.Zero; } }

        public int Instance_id { get { return instanceId; } }
        public ulong Pet_uid { get { return petUid; } }
        public int IsEquip { get { return isEquip; } set { isEquip = value; } }
        public int IsExist { get { return isExist; } }
        public int Level { get { return level; } set { level = value; } }

        public string GetStateInfo()
        {
            return isHave ? (isEquip == 1 ? TEXT.LABEL("MountRiding") : TEXT.LABEL("MountOwned")) : ConditionStr;
        }

        /// <summary>Asks the server to unlock this mount; the answer is PLAYER.OnActivateMounts.</summary>
        public void Activate()
        {
            PLAYER.curPetInfo = this;
            NET.GAME_REQ.Request_ActivateMounts(ID);
        }

        public void Reset()
        {
            isHave = false;
            isEquip = 0;
            isExist = 0;
            instanceId = 0;
            petUid = 0;
        }

        Callback_Request<PKS_ZC_PetBuy> openCallback;
        public void OpenPet(Callback_Request<PKS_ZC_PetBuy> callback = null)
        {
            openCallback = callback;
            NET.GAME_REQ.Request_OpenPet(ID);
        }

        public void ResOpenPet(PKS_ZC_PetBuy pks)
        {
            isHave = true;
            if (openCallback != null)
                openCallback(pks);
        }

        Callback_Request<PKS_ZC_PetHatch> illusionCallback;
        public void Illusion(Callback_Request<PKS_ZC_PetHatch> callback = null)
        {
            illusionCallback = callback;
            NET.GAME_REQ.Request_IllusionPet(ID);
        }

        public void ResIllusion(PKS_ZC_PetHatch pks)
        {
            isHave = true;
            if (illusionCallback != null)
                illusionCallback(pks);
        }
    }
}
