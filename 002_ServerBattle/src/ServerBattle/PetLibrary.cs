/*
 * Holds process-wide pet settings and lookup tables loaded from the static data tables. BindDatas
 * fills the upgrade cost and raise star dictionaries and then the config values.
 * Pet.UpdatePetNature looks up the raise star table by star level, so pets built before loading
 * get no star bonus.
 */
namespace ServerBattle
{
    using DataProperty;
    using LitJson;
    using System.Collections.Generic;
    public static class PetLibrary
    {
        public static int PetHatchID1;
        public static int PetHatchCnt1;
        public static int PetHatchGold1;

        public static int PetHatchID2;
        public static int PetHatchCnt2;
        public static int PetHatchGold2;

        /// <summary>
        /// Config values; BindPetConfig overwrites them for every PetConfig row, so the last row
        /// wins.
        /// </summary>
        public static int SearchRange;
        public static int ReviveTime;

        /// <summary>
        /// Keyed by table row ID; raise star rows are looked up by star level.
        /// </summary>
        static Dictionary<int, PetUpgradeCostModel> upgradeCostDatas = new Dictionary<int, PetUpgradeCostModel>();
        static Dictionary<int, PetRaiseStarModel> raiseStarDatas = new Dictionary<int, PetRaiseStarModel>();

        internal static Dictionary<int, PetUpgradeCostModel> UpgradeCostDatas
        {
            get { return PetLibrary.upgradeCostDatas; }
        }
        public static Dictionary<int, PetRaiseStarModel> RaiseStarDatas
        {
            get { return raiseStarDatas; }
        }

        public static void BindDatas()
        {
            BindUpgradeCostData();
            BindRaiseStarData();
            BindPetConfig();
        }

        /// <summary>
        /// Any exception is swallowed, including a duplicate ID from a second call, and the rows
        /// added before it stay in place.
        /// </summary>
        private static void BindRaiseStarData()
        {
            try
            {
                DataList dataList = DataListManager.inst.GetDataList("PetRaiseStar");
                PetRaiseStarModel tempModel = new PetRaiseStarModel();
                foreach (var dataKey in dataList)
                {
                    var data = dataKey.Value;

                    tempModel = new PetRaiseStarModel();
                    tempModel.Cost = data.GetInt("Cost");
                    tempModel.Ratio = data.GetInt("Ratio");
                    tempModel.ItemId = data.GetInt("ItemID");
                    tempModel.Num = data.GetInt("Num");

                    raiseStarDatas.Add(data.ID, tempModel);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Same loading pattern as BindRaiseStarData: a failure is silent and keeps the rows added
        /// so far.
        /// </summary>
        private static void BindUpgradeCostData()
        {
            try
            {
                DataList dataList = DataListManager.inst.GetDataList("PetUpgradeCost");
                PetUpgradeCostModel tempModel = new PetUpgradeCostModel();
                foreach (var dataKey in dataList)
                {
                    var data = dataKey.Value;

                    tempModel = new PetUpgradeCostModel();
                    tempModel.Id = data.ID;
                    tempModel.UpgradeCost = data.GetInt("UpgradeCost");
                    tempModel.ExchangeNum = data.GetInt("ExchangeNum");

                    upgradeCostDatas.Add(data.ID, tempModel);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Not wrapped in a try, so a failure here propagates out of BindDatas, after both
        /// dictionaries have been filled.
        /// </summary>
        static void BindPetConfig()
        {
            DataList dataList = DataListManager.inst.GetDataList("PetConfig");
            foreach(var dataKey in dataList)
            {
                var data = dataKey.Value;

                SearchRange = data.GetInt("SearchRange");
                ReviveTime = data.GetInt("ReviveTime");

                PetHatchID1 = data.GetInt("PetHatchID1");
                PetHatchCnt1 = data.GetInt("PetHatchCnt1");
                PetHatchGold1 = data.GetInt("PetHatchGold1");

                PetHatchID2 = data.GetInt("PetHatchID2");
                PetHatchCnt2 = data.GetInt("PetHatchCnt2");
                PetHatchGold2 = data.GetInt("PetHatchGold2");
            }
        }
    }
}
