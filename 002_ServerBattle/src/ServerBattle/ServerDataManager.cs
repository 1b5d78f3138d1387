/*
 * Builds lookup tables for equipment upgrades and jewels from data lists once Init runs. Each
 * Init* method walks one DataList and turns every row, or for jewels only the matching Card rows,
 * into a model stored in a dictionary keyed by row ID. Refine rows also carry per-slot nature
 * lists that GetNatureList parses from "key:value|key:value" strings. Stat numbering is shared:
 * keys 1, 2 and 3 are the HP, ATK and DEF columns in both the Ext tables and the jewel natures.
 * The single instance is created lazily by inst, and the properties expose the dictionaries with
 * setters that can replace them.
 */
namespace ServerBattle
{
    using DataProperty;
    using Message.Server.Master.Db.Model;
    using System;
    using System.Collections.Generic;

    public class ServerDataManager
    {
        private static ServerDataManager mInstance;
        private Dictionary<int, EquipRefineModel> equipRefines = new Dictionary<int, EquipRefineModel>();
        private Dictionary<int, EquipRefineModel> equipRaiseStars = new Dictionary<int, EquipRefineModel>();
        private Dictionary<int, JewelInfoModel> jewelInfos = new Dictionary<int, JewelInfoModel>();
        private Dictionary<int, StrengthenExtModel> raiseStarExts = new Dictionary<int, StrengthenExtModel>();
        private Dictionary<int, StrengthenExtModel> mosaicJewelExts = new Dictionary<int, StrengthenExtModel>();

        /// <summary>
        /// Each row contributes exactly one cost pair, [ItemID, Num], to CostItems, plus its Cost
        /// and Ratio.
        /// </summary>
        private void InitEquipRaiseStar()
        {
            DataList dataList = DataListManager.inst.GetDataList("EquipRaiseStar");
            EquipRefineModel item = new EquipRefineModel();
            // Dictionary.Add throws ArgumentException if an id is already present, so this table
            // can be loaded only once per instance.
            foreach (KeyValuePair<uint, Data> pair in dataList)
            {
                Data data = pair.Value;
                int id = data.ID;
                item = new EquipRefineModel();
                item.Cost = data.GetInt("Cost");
                int num2 = data.GetInt("ItemID");
                int num3 = data.GetInt("Num");
                item.CostItems.Add(new int[] { num2, num3 });
                item.Ratio = data.GetInt("Ratio");
                this.equipRaiseStars.Add(id, item);
            }
        }

        /// <summary>
        /// Each row stores its star-level threshold in CheckLevel and maps keys 1, 2 and 3 to its
        /// PRO_MAX_HP, PRO_ATK and PRO_DEF values.
        /// </summary>
        private void InitEquipRaiseStarExt()
        {
            DataList dataList = DataListManager.inst.GetDataList("EquipRaiseStarExt");
            StrengthenExtModel item = new StrengthenExtModel();
            foreach (KeyValuePair<uint, Data> pair in dataList)
            {
                Data data = pair.Value;
                int id = data.ID;
                item = new StrengthenExtModel();
                item.CheckLevel = data.GetInt("StarLv");
                item.EquipNum = data.GetInt("EquipNum");
                item.ExtMature.Add(1, data.GetInt("PRO_MAX_HP"));
                item.ExtMature.Add(2, data.GetInt("PRO_ATK"));
                item.ExtMature.Add(3, data.GetInt("PRO_DEF"));
                this.raiseStarExts.Add(id, item);
            }
        }

        /// <summary>
        /// Each row builds one refine model holding its Cost, two cost pairs and nine slot nature
        /// lists.
        /// </summary>
        private void InitEquipRefines()
        {
            DataList dataList = DataListManager.inst.GetDataList("EquipRefine");
            EquipRefineModel item = new EquipRefineModel();
            foreach (KeyValuePair<uint, Data> pair in dataList)
            {
                Data data = pair.Value;
                int id = data.ID;
                item = new EquipRefineModel();
                item.Cost = data.GetInt("Cost");
                // Builds the column names ItemID1/Num1 and ItemID2/Num2. Both pairs are added even
                // when their values are 0.
                for (int i = 1; i <= 2; i++)
                {
                    int num3 = data.GetInt("ItemID" + i);
                    int num4 = data.GetInt("Num" + i);
                    item.CostItems.Add(new int[] { num3, num4 });
                }
                // Each slot column is parsed independently, and an empty string yields an empty
                // list.
                string listString = data.GetString("Weapon");
                item.WeaponNatures.AddRange(this.GetNatureList(listString));
                string str = data.GetString("Armor");
                item.ArmorNatures.AddRange(this.GetNatureList(str));
                string str3 = data.GetString("Wrister");
                item.WristerNatures.AddRange(this.GetNatureList(str3));
                string str4 = data.GetString("Necklace");
                item.NecklaceNatures.AddRange(this.GetNatureList(str4));
                string str5 = data.GetString("Ring");
                item.RingNatures.AddRange(this.GetNatureList(str5));
                string str6 = data.GetString("Shoes");
                item.ShoesNatures.AddRange(this.GetNatureList(str6));
                string str7 = data.GetString("CampBadge");
                item.CampBadgeNatures.AddRange(this.GetNatureList(str7));
                string str8 = data.GetString("ClanBadge");
                item.ClanBadgeNatures.AddRange(this.GetNatureList(str8));
                string str9 = data.GetString("VIPBadge");
                item.VipBadgeNatures.AddRange(this.GetNatureList(str9));
                this.equipRefines.Add(id, item);
            }
        }

        /// <summary>
        /// Unlike the other loaders, this assigns through the indexer, so a later row with the same
        /// ID replaces an earlier one instead of throwing.
        /// </summary>
        private void InitJewelInfos()
        {
            DataList dataList = DataListManager.inst.GetDataList("Card");
            JewelInfoModel model = new JewelInfoModel();
            foreach (KeyValuePair<uint, Data> pair in dataList)
            {
                Data data = pair.Value;
                int num = data.GetInt("Type");
                int num2 = data.GetInt("ItemType");
                // Only Card rows with Type 2 and ItemType 4 become jewel entries; all other rows
                // are skipped.
                if ((num == 2) && (num2 == 4))
                {
                    int id = data.ID;
                    model = new JewelInfoModel();
                    model.JewelLevel = data.GetInt("Quality");
                    // Keys 1 to 7 follow the column order here. For example, a jewel with PRO_ATK
                    // 30 and every other stat 0 gets JewelNature [[2, 30]].
                    this.ItemAddBaseNature(model, 1, data.GetInt("PRO_MAX_HP"));
                    this.ItemAddBaseNature(model, 2, data.GetInt("PRO_ATK"));
                    this.ItemAddBaseNature(model, 3, data.GetInt("PRO_DEF"));
                    this.ItemAddBaseNature(model, 4, data.GetInt("PRO_HIT"));
                    this.ItemAddBaseNature(model, 5, data.GetInt("PRO_DODGE"));
                    this.ItemAddBaseNature(model, 6, data.GetInt("PRO_CRIT"));
                    this.ItemAddBaseNature(model, 7, data.GetInt("PRO_TENACITY"));
                    this.JewelInfos[id] = model;
                }
            }
        }

        /// <summary>
        /// Same shape as InitEquipRaiseStarExt, except that CheckLevel comes from the JewelLv
        /// column.
        /// </summary>
        private void InitMosaicJewelExt()
        {
            DataList dataList = DataListManager.inst.GetDataList("EquipMosaicExt");
            StrengthenExtModel item = new StrengthenExtModel();
            foreach (KeyValuePair<uint, Data> pair in dataList)
            {
                Data data = pair.Value;
                int id = data.ID;
                item = new StrengthenExtModel();
                item.CheckLevel = data.GetInt("JewelLv");
                item.EquipNum = data.GetInt("EquipNum");
                item.ExtMature.Add(1, data.GetInt("PRO_MAX_HP"));
                item.ExtMature.Add(2, data.GetInt("PRO_ATK"));
                item.ExtMature.Add(3, data.GetInt("PRO_DEF"));
                this.mosaicJewelExts.Add(id, item);
            }
        }

        /// <summary>
        /// Skill data is bound before the tables, camp and pet data after; ServerEntry.inst calls
        /// this on first access.
        /// </summary>
        public void Init()
        {
            SkillLibrary.BindSkillData();
            // The dictionaries are never cleared, so a second Init call throws ArgumentException
            // at the first Add in InitEquipRefines, after SkillLibrary.BindSkillData has already
            // run again.
            this.InitEquipRefines();
            this.InitEquipRaiseStarExt();
            this.InitMosaicJewelExt();
            this.InitEquipRaiseStar();
            this.InitJewelInfos();
            CampLibrary.BindDatas();
            PetLibrary.BindDatas();
        }

        /// <summary>
        /// Values of zero or below are left out, so JewelNature lists only the stats that have a
        /// positive bonus.
        /// </summary>
        private void ItemAddBaseNature(JewelInfoModel jewelInfo, int key, int addNum)
        {
            if (addNum > 0)
            {
                jewelInfo.JewelNature.Add(new int[] { key, addNum });
            }
        }

        /// <summary>
        /// For example, "1:100|3:50" becomes [[1, 100], [3, 50]]. An entry without a ":" part makes
        /// the index throw, and non-numeric text makes int.Parse throw FormatException.
        /// </summary>
        private List<int[]> GetNatureList(string listString)
        {
            List<int[]> list = new List<int[]>();
            string[] strArray = listString.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string str in strArray)
            {
                string[] strArray2 = str.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                list.Add(new int[] { int.Parse(strArray2[0]), int.Parse(strArray2[1]) });
            }
            return list;
        }

        /// <summary>
        /// Only creates the instance. Init is not run here, so the tables stay empty until
        /// something calls it.
        /// </summary>
        public static ServerDataManager inst
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new ServerDataManager();
                }
                return mInstance;
            }
        }

        internal Dictionary<int, EquipRefineModel> EquipRefines
        {
            get
            {
                return this.equipRefines;
            }
            set
            {
                this.equipRefines = value;
            }
        }

        public Dictionary<int, EquipRefineModel> EquipRaiseStars
        {
            get
            {
                return this.equipRaiseStars;
            }
            set
            {
                this.equipRaiseStars = value;
            }
        }

        public Dictionary<int, JewelInfoModel> JewelInfos
        {
            get
            {
                return this.jewelInfos;
            }
            set
            {
                this.jewelInfos = value;
            }
        }

        internal Dictionary<int, StrengthenExtModel> RaiseStarExts
        {
            get
            {
                return this.raiseStarExts;
            }
            set
            {
                this.raiseStarExts = value;
            }
        }

        internal Dictionary<int, StrengthenExtModel> MosaicJewelExts
        {
            get
            {
                return this.mosaicJewelExts;
            }
            set
            {
                this.mosaicJewelExts = value;
            }
        }
    }
}
