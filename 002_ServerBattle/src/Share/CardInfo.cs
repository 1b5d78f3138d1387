/*
 * Models one inventory item on the client, built from its "Card" config row, and also acts as a
 * shop good, a piece of equipment with refine, star, jewel and baptize state, and a crafting
 * source for combine, random combine, decompose and forge. A constructor loads the config row and
 * BindStats copies its columns into fields; the uid constructor also runs InitCombinedata to
 * precompute crafting targets and costs. BindMsg then applies the server's item message,
 * overwriting strengthening state and jewel slots and rebinding config if the type changed. Most
 * actions set PLAYER.curCard, send a request through NET.GAME_REQ and keep the callback in a
 * per-action field. The matching On/Res method later passes the response to that field, so only
 * the latest callback per action is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DataProperty;
using Message.Server.Game.Protocol.ZC;

namespace Share
{
    public partial class CardInfo : PetBoxReward, IGoods,DropInfo,IItems
    {
        /// <summary>
        /// Server instance id of this item, sent with use, equip, sell, decompose and jewel
        /// requests and used as the key when BindMsg registers the card in PLAYER.PetExtCard or
        /// PLAYER.JewelList; the data-row constructor leaves it 0.
        /// </summary>
        public ulong uid;
        /// <summary>
        /// Slot the item is equipped in, or -1 when not equipped, which is what IsEquipped tests;
        /// both constructors set -1 and BindMsg copies the message's value.
        /// </summary>
        public int equip_index;
        public int type_id;
        /// <summary>
        /// The "Card" config row for type_id, read by most properties below; the uid constructor
        /// leaves it null when no row exists and then skips BindStats.
        /// </summary>
        DataProperty.Data data;
        #region property
        public int ReinforeLevel;
        string itemDescription;
        public string specDescription;
        public int Grade;
        public int Evolution_Price;
        public int SellPrice;
        public int Type;
        public int VIPLimit;
        public ZooStat PropertyStat;
        public int quality;
        public int Order;
        public int giftCombineNeedCnt;
        public int GetTimestamp;
        public IDropInfoNew dropInfo;
        public bool RefineUnlock = false;
        public bool RaiseStarUnlock = false;
        public bool InlayUnlock = false;
        public bool BaptizeUnlock = false;
        public bool RefineLevelPass = false;
        public bool RefineGoldPass = false;
        public bool RefineMatPass = false;
        public bool RaiseStarLevelPass = false;
        public bool RaiseStarGoldPass = false;
        public bool RaiseStarMatPass = false;
        public bool InlayPass = false;
        int mRefineLevel = 0;
        /// <summary>
        /// True only when all four refine flags are set; nothing in this class sets them, so they
        /// stay false until other code assigns them.
        /// </summary>
        public bool RefinePass
        {
            get
            {
                return RefineGoldPass && RefineLevelPass && RefineUnlock && RefineMatPass;
            }
        }
        /// <summary>
        /// Same rule as RefinePass for the raise-star flags: all four must be true.
        /// </summary>
        public bool RaiseStarPass
        {
            get
            {
                return RaiseStarGoldPass && RaiseStarLevelPass && RaiseStarMatPass && RaiseStarUnlock;
            }
        }
        /// <summary>
        /// Read by BaseProp, IsStrengthened and, through GetBaseProp, PowerScore, so changing it
        /// alters the computed stats and score at once.
        /// </summary>
        public int RefineLevel
        {
            get { return mRefineLevel; }
            //此设置仅限逻辑调用读取！！！如需实际生效，请调用CardInfo.BindMsg方法！！自行修改请先看.BindMsg有无相关代码！
            set { mRefineLevel = value; }
        }
        public int MaxRefineLevel
        {
            get
            {
                return data.GetInt("Refine_Max_Lv");
            }
        }
        public int MaxRaiseStarLevel
        {
            get
            {
                return data.GetInt("MaxRaiseStar");
            }
        }
        int mStar = 1;
        /// <summary>
        /// Star 1 is the unstrengthened state: IsStrengthened counts only values above 1, and
        /// BindMsg resets to 1 when the message carries no strengthen data.
        /// </summary>
        public int Star
        {
            get { return mStar; }//必须保证最小值为1
            set { mStar = value; }
        }
        public int StarRatio
        {
            get { return GetStarRatio(Star); }
        }

        /// <summary>
        /// Reads the EquipRaiseStar row for the star and integer-divides its Ratio by 100, so a
        /// Ratio of 1550 gives 15; GetPowerScore uses the result as a percentage bonus, and a star
        /// of 0 or less returns 0 without a lookup.
        /// </summary>
        public int GetStarRatio(int star)
        {
            if (star > 0)
            {
                DataProperty.Data data = DataProperty.DataListManager.inst.GetData("EquipRaiseStar", star);
                int Ratio = data.GetInt("Ratio") / 100;
                return Ratio;
            }
            return 0;
        }

        /// <summary>
        /// True if refined, if the star is above 1, or if either jewel list holds a non-null entry;
        /// empty slots are stored as null, so a list full of nulls counts as unstrengthened.
        /// </summary>
        public bool IsStrengthened
        {
            get
            {
                bool result = false;
                if (RefineLevel > 0)
                    result = true;
                else if (Star > 1)
                    result = true;
                else
                {
                    for (int i = 0; i < jewelList.Count; i++)
                    {
                        if (jewelList[i] != null)
                        {
                            result = true;
                            break;
                        }
                    }
                    for (int i = 0; i < jewelVIPList.Count; i++)
                    {
                        if (jewelVIPList[i] != null)
                        {
                            result = true;
                            break;
                        }
                    }
                }
                return result;
            }
        }
        #endregion

        /// <summary>
        /// BindMsg replaces this with the message's own list object instead of copying into it.
        /// </summary>
        public List<PKS_ZC_BAPTIZE_NatureGrade> baptizeList = new List<PKS_ZC_BAPTIZE_NatureGrade>();

        #region 洗炼锁定记忆
        /// <summary>
        /// The PlayerPrefs key joins the current actor's uid, the type and the level, so lock
        /// choices are kept per character and per type/level pair.
        /// </summary>
        public void SaveBaptizeLocksPref(int type, int level, int lockState)
        {
            PlayerPrefs.SetInt(string.Format("{0}Type{1}BpLv{2}", PLAYER.CurrentActorInfo.uid, type, level), lockState);
        }

        /// <summary>
        /// Returns -1 when no lock choice was saved for this actor, type and level.
        /// </summary>
        public int GetBaptizeLocksPref(int type, int level)
        {
            return PlayerPrefs.GetInt(string.Format("{0}Type{1}BpLv{2}", PLAYER.CurrentActorInfo.uid, type, level), -1);
        }

        /// <summary>
        /// Deletes only levels 1 through 9, the same range CheckBaptizeRedEvent scans.
        /// </summary>
        public void ClearLocksPrefForType(int type)
        {
            for (int level = 1; level < 10; ++level)
            {
                string prefKey = string.Format("{0}Type{1}BpLv{2}", PLAYER.CurrentActorInfo.uid, type, level);
                if (PlayerPrefs.HasKey(prefKey))
                    PlayerPrefs.DeleteKey(prefKey);
            }
        }
        #endregion

        #region 洗炼红点

        /// <summary>
        /// Reads EquipBaptizeCost rows 1 to 9; each Lock0 value is "itemId:count", e.g. "5001:3"
        /// needs 3 of item 5001. Returns true at the first row whose item the player holds enough
        /// of; a missing part or non-numeric text makes int.Parse throw.
        /// </summary>
        public bool CheckBaptizeRedEvent()
        {
            for (int i = 1; i < 10; ++i)
            {
                DataProperty.Data data = DataProperty.DataListManager.inst.GetData("EquipBaptizeCost", i);
                string[] itemInfos = data.GetString("Lock0").Split(':');
                int propItemId = int.Parse(itemInfos[0]);
                int propItemCost = int.Parse(itemInfos[1]);

                if (PLAYER.GetItemNum(propItemId) >= propItemCost)
                    return true;
            }
            return false;
        }

        #region 洗炼属性
        /// <summary>
        /// An id of -1 marks an empty attribute slot and returns a fixed label. Otherwise the
        /// NatureORM row supplies the name, and the EquipBaptize row for the grade supplies a colon
        /// list of colours (COL) and a colon list of thresholds (Nature plus id) whose first entry
        /// is the minimum and last the maximum.
        /// </summary>
        public string GetNatureName(int id, int value, int grade, int mode = 0)
        {
            if (id == -1)
            {
                return TEXT.LABEL("BaptizeTenEmpty");
            }
            DataProperty.Data dataNature = DataProperty.DataListManager.inst.GetData("NatureORM", id);
            DataProperty.Data dataBaptize = DataProperty.DataListManager.inst.GetData("EquipBaptize", grade);

            string[] colorListStr = dataBaptize.GetString("COL").Split(':');
            string valueStr = dataBaptize.GetString(string.Format("{0}{1}", "Nature", id));
            string[] listValueStr = valueStr.Split(':');
            int maxValue = int.Parse(listValueStr[listValueStr.Length - 1]);
            int minValue = int.Parse(listValueStr[0]);
            int groupListIndex = -1;
            // The range index is the i for which list[i] < value <= list[i+1], or 0 for the minimum.
            // For example, with "10:20:30", 10 and 15 give 0 and 25 gives 1. A later matching range
            // overwrites an earlier one.
            for (int i = 0; i < listValueStr.Length - 1; ++i)
            {
                if ((value > int.Parse(listValueStr[i]) || (i == 0 && value == minValue)) && value <= int.Parse(listValueStr[i + 1]))
                {
                    groupListIndex = i;
                }
            }

            // Mode 0 passes the value plus the constant "eed2bf", the minimum and the maximum to
            // the label; any other mode passes only the value. Either mode switches to the "Full"
            // label when the value equals the last threshold.
            if (mode == 0)
            {
                if (value == maxValue)
                    return string.Format(TEXT.LABEL("BaptizeAttributesFull0"), colorListStr[groupListIndex], dataNature.GetString("NameCN"), value);
                else
                    return string.Format(TEXT.LABEL("BaptizeAttributes0"), colorListStr[groupListIndex], dataNature.GetString("NameCN"), value, "eed2bf", minValue, maxValue);
            }
            else
            {
                if (value == maxValue)
                    return string.Format(TEXT.LABEL("BaptizeAttributesFull1"), colorListStr[groupListIndex], dataNature.GetString("NameCN"), value);
                else
                    return string.Format(TEXT.LABEL("BaptizeAttributes1"), colorListStr[groupListIndex], dataNature.GetString("NameCN"), value);
            }

        }

        /// <summary>
        /// Counts natures whose value equals the last threshold in their EquipBaptize entry for the
        /// grade. The loop stops at the first id of -1, so entries after it are not counted.
        /// </summary>
        public int GetMaxValueAttributeNum(List<PKS_ZC_BAPTIZE_Nature> listNatures, int grade)
        {
            DataProperty.Data dataBaptize = DataProperty.DataListManager.inst.GetData("EquipBaptize", grade);
            int count = 0;
            for (int i = 0; i < listNatures.Count; i++)
            {
                if (listNatures[i].id == -1)
                    break;

                string valueStr = dataBaptize.GetString(string.Format("{0}{1}", "Nature", listNatures[i].id));
                string[] listValueStr = valueStr.Split(':');
                if (int.Parse(listValueStr[listValueStr.Length - 1]) == listNatures[i].value)
                    count += 1;
            }
            return count;
        }

        /// <summary>
        /// 根据锁定状态获取锁定列表
        /// </summary>
        /// <param name="state">锁定状态</param>
        /// <returns></returns>
        public List<bool> SetupLocksFromState(int state)
        {
            // States 1 to 3 lock one position and 4 to 6 lock a pair, so the number is not a bit
            // mask: state 3 locks only the third position. State 7 locks all three; any other
            // state returns an empty list.
            List<bool> updateLocks = new List<bool>();

            switch (state)
            {
                case 0:
                    AddToList(updateLocks, false, false, false);
                    return updateLocks;
                case 1:
                    AddToList(updateLocks, true, false, false);
                    return updateLocks;
                case 2:
                    AddToList(updateLocks, false, true, false);
                    return updateLocks;
                case 3:
                    AddToList(updateLocks, false, false, true);
                    return updateLocks;
                case 4:
                    AddToList(updateLocks, true, true, false);
                    return updateLocks;
                case 5:
                    AddToList(updateLocks, true, false, true);
                    return updateLocks;
                case 6:

                    AddToList(updateLocks, false, true, true);
                    return updateLocks;
                case 7:
                    AddToList(updateLocks, true, true, true);
                    return updateLocks;
                default:
                    return updateLocks;
            }
        }

        /// <summary>
        /// Appends the three flags in order to the given list and returns it; callers ignore the
        /// return value.
        /// </summary>
        private List<bool> AddToList(List<bool> valueList, bool fir, bool sec, bool thi)
        {
            valueList.Add(fir);
            valueList.Add(sec);
            valueList.Add(thi);
            return valueList;
        }

        #endregion

        #endregion

        #region goodInfo
        /// <summary>
        /// Must run before the goods properties, since all of them except Price read goodsData
        /// directly. A non-empty FamilyLevel sets the family limit and its formatted LimitInfo;
        /// otherwise the -1 and empty values set by BindStats stay.
        /// </summary>
        public void InitGoods(IShop shop,DataProperty.Data data)
        {
            myShop = shop;
            goodsData = data;
            if (data.GetString("FamilyLevel") != string.Empty)
            {
                FamilyLimitLevel = data.GetInt("FamilyLevel");
                LimitInfo = string.Format(TEXT.LABEL("FamilyGoodsLimit"), FamilyLimitLevel);
            }
        }


        public IShop myShop
        {
            get;
            set;
        }

        /// <summary>
        /// Falls back to 999 when InitGoods has not supplied goods data.
        /// </summary>
        public int Price
        {
            get { return goodsData != null ? goodsData.GetInt("Price") : 999; }
        }

        /// <summary>
        /// The "Currency" column; CoinCnt uses it either as a card type id or as an index into
        /// PLAYER.Currrencise.
        /// </summary>
        public int CurrentCurrenciesType
        {
            get { return goodsData.GetInt("Currency"); }
        }

        /// <summary>
        /// Same as pileNum; ResBuy reloads the shop entry when this reaches 0 after a successful
        /// purchase.
        /// </summary>
        public int HaveNum
        {
            get { return pileNum; }
        }

        bool isbuy = false;
        public bool IsBuy
        {
            get { return isbuy; }
            set { isbuy = value; }
        }

        public string Describe
        {
            get { return ItemDescription; }
        }
        public string SpecDescribe
        {
            get { return specDescription; }
        }
        DataProperty.Data goodsData;

        NET.Callback_Request<PKS_CC_CARD_BUY> callback;
        public void Buy(NET.Callback_Request<PKS_CC_CARD_BUY> callback)
        {
            Buy(1, callback);
        }
        /// <summary>
        /// Stores the callback that ResBuy will run and sends the goods row id, the count and the
        /// shop id; a second Buy before the reply replaces the stored callback.
        /// </summary>
        public void Buy(int _num,NET.Callback_Request<PKS_CC_CARD_BUY> callback)
        {
            
            this.callback = callback;
            NET.GAME_REQ.BuyCard(goodsData.ID, _num, myShop.ID);
        }

        public int Num
        {
            get { return goodsData.GetInt("Num"); }
        }

        public int Max
        {
            get { return goodsData.GetInt("Max"); }
        }

        /// <summary>
        /// Any Limit of 0 or below is reported as 0.
        /// </summary>
        public int Limit 
        {
            get 
            {
                int limit = goodsData.GetInt("Limit");
                if (limit > 0)
                {
                    return limit;
                }
                else
                {
                    return 0;
                }
            }
        }

        public string Ratio
        {
            get { return goodsData.GetString("Ratio"); }
        }

        public int TypeId
        {
            get { return goodsData.ID; }
        }

        /// <summary>
        /// Sets IsBuy only on success, then runs the callback whatever the result. The shop reload
        /// for an emptied stack comes after the callback, so the callback still sees the entry as
        /// it was.
        /// </summary>
        public void ResBuy(PKS_CC_CARD_BUY msg)
        {
            if(msg.result == NET.RESULT_CODE.SUCC)
            {
                IsBuy = true;
            }
            if (callback != null)
            {
                callback(msg);
            }
            if (HaveNum == 0 && msg.result == NET.RESULT_CODE.SUCC)
            {
                myShop.ReLoad4Zero(this);
            }
        }



        public int TypeForFrame
        {
            get { return Type; }
        }

        /// <summary>
        /// Compares against the base Price only, even while a promotion is active, unlike CheckCoin
        /// and GetBuyMax.
        /// </summary>
        public bool fullmoney
        {
            get { return CoinCnt >= Price; }
        }

        /// <summary>
        /// Uses Price2 during a promotion and also requires count not to exceed Max; with price 20
        /// and 70 coins, a count of 3 passes (60) and 4 fails (80).
        /// </summary>
        public bool CheckCoin(int count)
        {
            int funcPrice = isPromotion ? Price2 : Price;
            return CoinCnt >= funcPrice * count && count <= Max;
        }

        /// <summary>
        /// A currency type above 53 is treated as a card type id, and its owned count is the
        /// balance (0 if the player has none); lower values index PLAYER.Currrencise.
        /// </summary>
        int CoinCnt
        {
            get
            {
                if (CurrentCurrenciesType > 53)
                {
                    CardInfo card = PLAYER.GetCardByID(CurrentCurrenciesType);
                    return card == null ? 0 : card.CurrentCount;
                }
                else
                {
                    return PLAYER.Currrencise[CurrentCurrenciesType];
                }
            }
        }

        /// <summary>
        /// Counts down from Max until max × price fits the balance: Max 10, price 30 and 100 coins
        /// stop at 3. It returns 0 when not even one is affordable, and Max when the price is 0.
        /// </summary>
        public int GetBuyMax()
        {
            int has = CoinCnt;
            int max = Max;
            int price = isPromotion ? Price2 : Price;
            while (max > 0)
            {
                if (max * price > has)
                {
                    max--;
                }
                else
                {
                    break;
                }
            }
            return max;
        }

        bool isPromotion = false;
        public bool IsPromotion
        {
            get { return isPromotion; }
            set { isPromotion = value; }
        }

        /// <summary>
        /// Reads the column named "TruggerType", spelled as in the config.
        /// </summary>
        public int ConditionID
        {
            get { return goodsData.GetInt("TruggerType"); }
        }

        TimeSpan restTime;
        public TimeSpan RestTime
        {
            get { return restTime; }
            set { restTime = value; }
        }

        DateTime endTime;
        public DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }

        int limitCnt;
        public int LimitCnt
        {
            get { return limitCnt; }
            set { limitCnt = value; }
        }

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

        List<PLAYER.RewardInfo> rewardList = new List<PLAYER.RewardInfo>();
        /// <summary>
        /// Clears and refills the same list on every read, so a list obtained earlier changes too.
        /// The ItemUse row comes from the goods' ItemsID, and its Reward text is split on '|', each
        /// part parsed by PLAYER.ParseReward.
        /// </summary>
        public List<PLAYER.RewardInfo> RewardList
        {
            get
            {
                rewardList.Clear();
                            DataProperty.Data data = DataProperty.DataListManager.inst.GetData("ItemUse", goodsData.GetInt("ItemsID"));
            string rewardString = data.GetString("Reward");
            string[] rewardStringList = rewardString.Split('|');
            foreach (var item in rewardStringList)
            {
                PLAYER.RewardInfo info = PLAYER.ParseReward(item);
                rewardList.Add(info);
            }
                return rewardList;
            }
        }

        

        /// <summary>
        /// Restores the remaining purchase count to Max.
        /// </summary>
        public void Reset()
        {
            limitCnt = Max;
        }

        #endregion

        public int CurrentCount
        {
            get { return pileNum; }
            set { pileNum = value; }
        }

        /// <summary>
        /// The config row's own id; it matches type_id whenever the row was found by that id.
        /// </summary>
        public int ID
        {
            get { return data.ID; }
        }

        public string CNName
        {
            get { return data.GetString("ItemName"); }
        }

        public string ItemName
        {
            get { return data.GetString("ItemName"); }
        }

        public int Quality
        {
            get { return data.GetInt("Quality"); }
        }

        public int EquipScore
        {
            get { return data.GetInt("Score"); }
        }

        /// <summary>
        /// Combines base properties at the current refine level with jewel properties and scales
        /// the total by the current star ratio.
        /// </summary>
        public int PowerScore
        {
            get { return GetPowerScore(BaseProp, StarRatio, MountProp); }
        }

        /// <summary>
        /// Sums each property ID across inlay and base into a pair [id, total], then multiplies
        /// each total by 1 + starRatio/100 and truncates. For example, ATK 100 from base and 20
        /// from a jewel with ratio 15 gives 120 × 1.15 = 138. The list then goes to
        /// Fighting.SCP_PROPERTY_POWER.
        /// </summary>
        public int GetPowerScore(Dictionary<int, PropInfo> prop, int starRatio, Dictionary<int, PropInfo> inlay = null)
        {
            Dictionary<int, int[]> propDic = new Dictionary<int, int[]>();
            if (inlay != null)
            {
                foreach (PropInfo info in inlay.Values)
                {
                    GetPropDic(propDic, info);
                }
            }
            foreach (PropInfo info in prop.Values)
            {
                GetPropDic(propDic, info);
            }

            List<int[]> propList = new List<int[]>();
            foreach (int[] item in propDic.Values)
            {
                // The pairs are rebuilt on every call, so scaling them in place does not affect
                // later calls.
                item[1] = (int)(item[1] * (1f + starRatio / 100f));
                propList.Add(item);
            }
            return MasterServerLibUtil.Fighting.SCP_PROPERTY_POWER(propList);
        }

        /// <summary>
        /// Adds info.Num to the entry for info.ID, creating [ID, Num] the first time; merging by ID
        /// lets MountProp's counter-keyed dictionary combine correctly with BaseProp.
        /// </summary>
        void GetPropDic(Dictionary<int, int[]> list, PropInfo info)
        {
            if (list.ContainsKey(info.ID))
            {
                list[info.ID][1] += info.Num;
            }
            else
            {
                list.Add(info.ID, new int[] { info.ID, info.Num });
            }
        }

        /// <summary>
        /// These crafting fields are filled only by InitCombinedata, so they keep their defaults (0
        /// or null) on cards built with the data-row constructor.
        /// </summary>
        DataProperty.Data combinedata;
        DataProperty.Data randomCombinedata;
        int combineCost;
        int decomCost;
        int forgeNeedCnt;
        int combineNeedCnt;
        int decomNeedCnt;
        CardInfo combineTarget;
        int combinePrice2;
        int combinePrice3;
        int combinePrice4;
        int combineType2;
        int combineType3;
        int combineType4;
        int combineSucceed2;
        int combineSucceed3;
        int combineSucceed4;
        int combineSucceed5;
        CardInfo randomCombineTarget2;
        CardInfo randomCombineTarget3;
        CardInfo randomCombineTarget4;
        CardInfo randomCombineTarget5;
        CardInfo decomTarget;
        /// <summary>
        /// Each entry must have CurrentCount at least its ForgeNeedCnt for CanForget to be true.
        /// </summary>
        public List<CardInfo> forgeMatList = new List<CardInfo>();
        int equipTime;
        /// <summary>
        /// Per-slot jewel grades parsed by BindStats from the EquipMosaic row for this ItemType,
        /// filled only for Type 4.
        /// </summary>
        public List<int> jewelGrade = new List<int>();
        /// <summary>
        /// Normal jewel slots in order; a null entry is an empty slot, which HasEmptyJewelSlot and
        /// GetEmptyHole look for.
        /// </summary>
        public List<CardInfo> jewelList = new List<CardInfo>();
        /// <summary>
        /// VIP jewel slots, with the same null-means-empty rule as jewelList.
        /// </summary>
        public List<CardInfo> jewelVIPList = new List<CardInfo>();

        /// <summary>
        /// The main inventory constructor. It binds stats only when the Card row exists but always
        /// runs InitCombinedata. That builds targets through the data-row constructor, which skips
        /// InitCombinedata, so target creation stops after one level.
        /// </summary>
        public CardInfo(ulong uid, int type_id)
        {
            equip_index = -1;
            PropertyStat = new ZooStat();
            this.mStar = 1;
            baptizeList.Clear();
            this.uid = uid;
            this.type_id = type_id;
            data = DataProperty.DataListManager.inst.GetData("Card", type_id);
            if (data != null)
            {
                BindStats();
            }

            InitCombinedata();
        }

        /// <summary>
        /// Used for jewels and crafting targets: no uid is set and InitCombinedata is not run, so
        /// the crafting properties return their defaults.
        /// </summary>
        public CardInfo(DataProperty.Data data)
        {
            equip_index = -1;
            PropertyStat = new ZooStat();
            this.mStar = 1;
            baptizeList.Clear();
            this.data = data;
            if (data != null)
            {
                type_id = data.ID;
                BindStats();
            }
        }

        public DataProperty.Data Info
        {
            get { return data; }
        }
        public string Name
        {
            get;
            set;
        }

        public string ItemDescription
        {
            get { return itemDescription; }
        }

        public string AtlasName
        {
            get;
            set;
        }

        public string IconName
        {
            get;
            set;
        }

        public int cost
        {
            get;
            set;
        }

        public int saletype
        {
            get;
            set;
        }
        public int sellPrice
        {
            get;
            set;
        }
        public int levelLimit
        {
            get;
            set;
        }

        public string jobLimit
        {
            get;
            set;
        }

        public int sexLimit
        {
            get;
            set;
        }

        public int pileMaxNum
        {
            get;
            set;
        }

        public int pileNum
        {
            get;
            set;
        }

        public int questID
        {
            get;
            set;
        }

        public int ItemType
        {
            get;
            set;
        }

        public string LimitInfo
        {
            get;
            set;
        }

        public int FamilyLimitLevel
        {
            get;
            set;
        }

        /// <summary>
        /// True whenever the UnlockTime column is non-empty, whatever its value.
        /// </summary>
        public bool NeedUnlock
        {
            get
            {
                string unlockTime = data.GetString("UnlockTime");
                if (string.IsNullOrEmpty(unlockTime))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Only the exact text "TRUE" counts; other spellings or cases return false.
        /// </summary>
        public bool NeedCostDiamond
        {
            get
            {
                string costDiamond = data.GetString("CostDiamond");
                if (costDiamond == "TRUE")
                {
                    return true;
                }
                return false;
            }
        }

        public int LockSec
        {
            get { return data.GetInt("UnlockTime"); }
        }

        /// <summary>
        /// Converts GetTimestamp through RefreshTimer.GetBeijingTime and adds UnlockTime seconds to
        /// get the moment the item unlocks.
        /// </summary>
        public DateTime TotalUnlockTime
        {
            get
            {
                DateTime unlockTime = Singleton<RefreshTimer>.inst.GetBeijingTime(GetTimestamp);
                int lockSeconds = data.GetInt("UnlockTime");
                unlockTime = unlockTime.AddSeconds(lockSeconds);
                return unlockTime;
            }
        }

        /// <summary>
        /// Rounds the seconds up to whole minutes and multiplies by UnlockItemTimeCost from
        /// ConstConfig row 1: 125 seconds becomes 3 minutes, and 0 seconds costs 0.
        /// </summary>
        public int GetUnlockCost(int time)
        {
            int minutes = time / 60;
            if (time % 60 > 0)
            {
                minutes++;
            }
            DataProperty.Data constData = DataProperty.DataListManager.inst.GetData("ConstConfig", 1);
            int costPerMinute = constData.GetInt("UnlockItemTimeCost");
            return minutes * costPerMinute;
        }

        /// <summary>
        /// Any value other than the exact text "false" shows the button, including an empty value.
        /// </summary>
        public bool ShowDecombineBtn
        {
            get { return data.GetString("ShowDecompose") != "false"; }
        }

        /// <summary>
        /// Rebinds config for a new type but, unlike a type change in BindMsg, leaves the crafting
        /// fields from InitCombinedata unchanged.
        /// </summary>
        public void UpdateCardInfo(int typeID)
        {
            type_id = typeID;
            data = DataProperty.DataListManager.inst.GetData("Card", type_id);
            if (data != null)
            {
                BindStats();
            }
        }

        public void SetEquip_index(int num)
        {
            equip_index = num;
        }

        /// <summary>
        /// Applies a server item message: equip slot and stack count first, then strengthening
        /// state when Strengthen is present, otherwise the unstrengthened defaults. Registration in
        /// player collections and the red-event flag are updated at the end.
        /// </summary>
        public void BindMsg(PKS_ZC_ITEM msg)
        {
            Msg = msg;
            SetEquip_index(msg.equip_index);
            pileNum = Msg.pileNum;
            if(msg.Strengthen != null)
            {
                this.RefineLevel = msg.Strengthen.StrengthenLevel;
                this.Star = msg.Strengthen.StarLevel;
                this.baptizeList = msg.Strengthen.baptizes;
                // Jewel lists are rebuilt only when the message's list is non-empty, so an empty
                // list keeps the previous slots. In the normal list every entry becomes a slot,
                // with ids of 0 or below stored as null empty slots.
                if (msg.Strengthen.Mosaics.Count > 0)
                {
                    jewelList.Clear();
                    foreach (var item in msg.Strengthen.Mosaics)
                    {
                        CardInfo cardInfo = null;
                        if (item > 0)
                            cardInfo = new CardInfo(DataProperty.DataListManager.inst.GetData("Card", item));
                        jewelList.Add(cardInfo);
                    }
                }
                if (msg.Strengthen.VipMosaics.Count > 0)
                {
                    jewelVIPList.Clear();
                    foreach (var item in msg.Strengthen.VipMosaics)
                    {
                        // Unlike the normal list, a VIP entry of -1 is skipped entirely and
                        // creates no slot, while 0 still adds a null empty slot.
                        if (item == -1)
                            continue;

                        CardInfo cardInfo = null;
                        if (item > 0)
                            cardInfo = new CardInfo(DataProperty.DataListManager.inst.GetData("Card", item));
                        jewelVIPList.Add(cardInfo);
                    }
                }
            }
            else
            {
                RefineLevel = 0;
                Star = 1;
                // Type here is still the old type's value, because the type change below runs
                // after this branch. It creates as many null normal slots as the Punch column of
                // the EquipQuality row for this Quality.
                if (Type == 4)
                {
                    jewelList.Clear();
                    jewelVIPList.Clear();
                    DataProperty.Data qualityData = DataProperty.DataListManager.inst.GetData("EquipQuality", Quality);
                    int JewelCnt = qualityData.GetInt("Punch");
                    for (int i = 0; i < JewelCnt; i++)
                    {
                        jewelList.Add(null);
                    }
                }
            }
            // A new type rebinds config and crafting data; this overwrites Type, Quality-derived
            // values and everything BindStats sets, but not the refine, star or jewel state
            // applied above.
            if (type_id != msg.type_id)
            {
                type_id = msg.type_id;
                data = DataProperty.DataListManager.inst.GetData("Card", type_id);
                if (data != null)
                {
                    BindStats();
                }
                InitCombinedata();
            }

            // Registers pet extension cards and items of ItemType 4 under uid, adding each one
            // only once so repeated messages do not throw.
            if (data.GetInt("Type") == 3 && data.GetInt("ItemType") == 110 && !PLAYER.PetExtCard.ContainsKey(uid))
            {
                PLAYER.PetExtCard.Add(uid, this);
            }

            if(ItemType == 4 && !PLAYER.JewelList.ContainsKey(uid))
            {
                PLAYER.JewelList.Add(uid, this);
            }
            // Marks the Card red-event entry as changed after every message.
            Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Card].Changed = true;
        }

        /// <summary>
        /// Copies config columns into fields and resets pileNum to 1, LimitInfo to empty and
        /// FamilyLimitLevel to -1. BindMsg must therefore set pileNum afterwards and InitGoods
        /// reapply family limits. Both cost and SellPrice come from the "Cost" column.
        /// </summary>
        void BindStats()
        {
            Name = data.GetString("ItemName");
            AtlasName = data.GetString("AtlasName");
            IconName = data.GetString("icon");
            Grade = data.GetInt("Grade");
            cost = data.GetInt("Cost");
            saletype = data.GetInt("SaleType");
            questID = data.GetInt("HiddenMissionID");
            levelLimit = data.GetInt("levelLimit");
            jobLimit = data.GetString("jobLimit");
            sexLimit = data.GetInt("sexLimit");
            itemDescription = data.GetString("Description");
            specDescription = data.GetString("SpecialDesc");
            pileMaxNum = data.GetInt("pileMaxNum");
            pileNum = 1;
            Type = data.GetInt("Type");
            VIPLimit = data.GetInt("VIPLimit");
            quality = data.GetInt("Quality");
            Order = data.GetInt("Order");
            equipTime = data.GetInt("Time");
            SellPrice = data.GetInt("Cost");
            ItemType = data.GetInt("ItemType");
            LimitInfo = string.Empty;
            FamilyLimitLevel = -1;
            // Equipment (Type 4) reads the '|'-separated Jewel list from the EquipMosaic row for
            // its ItemType into jewelGrade, e.g. "1|2|3" gives three entries.
            if (Type == 4)
            {
                jewelGrade.Clear();
                DataProperty.Data itemEquipMosaic = DataProperty.DataListManager.inst.GetData("EquipMosaic", ItemType);
                string JewelData = itemEquipMosaic.GetString("Jewel");
                string[] JewelDatas = JewelData.Split('|');
                foreach (var item in JewelDatas)
                {
                    jewelGrade.Add(ZALVEROUtil.ToInt(item));
                }
            }
            // A new drop info is built from the current row on each bind, which CanDrop later
            // reads.
            dropInfo = new DropInfoNew(data);
        }

        public PKS_ZC_ITEM Msg
        {
            get;
            set;
        }

        /// <summary>
        /// Quality 1 to 8 map to fixed sprite name parts, returned exactly as written including
        /// case; any other quality returns an empty string.
        /// </summary>
        public string BorderName
        {
            get
            {
                string typeStr = string.Empty;
                switch (this.Quality)
                {
                    case 1:
                        typeStr = "white";
                        break;
                    case 2:
                        typeStr = "green";
                        break;
                    case 3:
                        typeStr = "blue";
                        break;
                    case 4:
                        typeStr = "Purple";
                        break;
                    case 5:
                        typeStr = "orange";
                        break;
                    case 6:
                        typeStr = "yellow";
                        break;
                    case 7:
                        typeStr = "pink";
                        break;
                    case 8:
                        typeStr = "red_blank";
                        break;
                }
                return typeStr;
            }
        }

        public bool IsEquipped
        {
            get
            {
                return equip_index != -1;
            }
        }

        public bool IsPet { get { return false; } }
        public bool IsPiece { get { return false; } }

        public int PetExp { get { return data.GetInt("PetEXP"); } }

        public string LevelDesc { get { return data.GetString("LevelDesc"); } }

        /// <summary>
        /// Needs both Type 2 and ItemType 4, while BindMsg registers into PLAYER.JewelList on
        /// ItemType 4 alone.
        /// </summary>
        public bool IsJewel
        {
            get
            {
                return (Type == 2 && ItemType == 4);
            }
        }

        public bool IsConsumableCanUse { get { return (ItemType < 100);}}

        /// <summary>
        /// Type 2 with ItemType 1 counts, and so does any type id in the inclusive range
        /// 71000–72030 regardless of Type.
        /// </summary>
        public bool IsForgeMat { get { return (Type == 2 && ItemType == 1) || (type_id >= 71000 && type_id <= 72030); }}

        /// <summary>
        /// Column order matters: GetNature and JewelPropAddition take the first column whose value
        /// is not -7.
        /// </summary>
        string[] propAry = new string[] {
                "PRO_MAX_HP",
                "PRO_ATK",
                "PRO_DEF",
                "PRO_HIT",
                "PRO_DODGE",
                "PRO_CRIT",
                "PRO_TENACITY",
                "PRO_CRIT_MULTIPLE"
            };
        public int JewelLevel
        {
            get
            {
                return data.GetInt("Quality");
            }
        }

        public string JewelMaxLevel
        {
            get
            {
                string _label = TEXT.LABEL("JewelMaxLevel");
                _label = string.Format(_label, jewelMaxLevel);
                return _label;
            }
        }

        /// <summary>
        /// Highest JewelLevel among filled slots in both lists; 0 when no slot is filled.
        /// </summary>
        public int jewelMaxLevel
        {
            get
            {

                int maxLevel = 0;
                foreach (var item in jewelList)
                {
                    if (item != null)
                    {
                        if (item.JewelLevel > maxLevel)
                        {
                            maxLevel = item.JewelLevel;
                        }
                    }
                }
                foreach (var item in jewelVIPList)
                {
                    if (item != null)
                    {
                        if (item.JewelLevel > maxLevel)
                        {
                            maxLevel = item.JewelLevel;
                        }
                    }
                }
                return maxLevel;
            }
        }

        /// <summary>
        /// Starts at 10, so it returns 10 when no slot is filled or every jewel is above level 10.
        /// </summary>
        public int jewelMinLevel
        {
            get
            {
                int minLevel = 10;
                foreach (var item in jewelList)
                {
                    if (item != null)
                    {
                        if (item.JewelLevel < minLevel)
                        {
                            minLevel = item.JewelLevel;
                        }
                    }
                }
                foreach (var item in jewelVIPList)
                {
                    if (item != null)
                    {
                        if (item.JewelLevel < minLevel)
                        {
                            minLevel = item.JewelLevel;
                        }
                    }
                }
                return minLevel;
            }
        }

        /// <summary>
        /// Counts filled slots in both lists whose jewel level is at least the given level.
        /// </summary>
        public int GetPassedJewelByLevel(int level)
        {
            int num = 0;
            foreach (var item in jewelList)
            {
                if (item != null)
                {
                    if (item.JewelLevel >= level)
                    {
                        num++;
                    }
                }
            }
            foreach (var item in jewelVIPList)
            {
                if (item != null)
                {
                    if (item.JewelLevel >= level)
                    {
                        num++;
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// Returns the first jewel with the strictly highest level, so normal slots win ties over
        /// VIP slots; returns null when no jewel has a level above 0.
        /// </summary>
        public CardInfo MaxLevelJewel
        {
            get
            {
                CardInfo returnCard = null;
                int maxLevel = 0;
                foreach (var item in jewelList)
                {
                    if (item != null)
                    {
                        if (item.JewelLevel > maxLevel)
                        {
                            returnCard = item;
                            maxLevel = item.JewelLevel;
                        }
                    }
                }
                foreach (var item in jewelVIPList)
                {
                    if (item != null)
                    {
                        if (item.JewelLevel > maxLevel)
                        {
                            returnCard = item;
                            maxLevel = item.JewelLevel;
                        }
                    }
                }
                return returnCard;
            }
        }

        /// <summary>
        /// True when either list contains a null slot; empty lists count as having no free slot.
        /// </summary>
        bool HasEmptyJewelSlot
        {
            get
            {
                bool OEmpty = false;
                foreach (var item in jewelList)
                {
                    if (item == null)
                    {
                        OEmpty = true;
                        break;
                    }
                }
                bool VEmpty = false;
                foreach (var item in jewelVIPList)
                {
                    if (item == null)
                    {
                        VEmpty = true;
                        break;
                    }
                }
                return OEmpty ? OEmpty : VEmpty;
            }
        }

        /// <summary>
        /// Needs a free slot and a non-empty result from PLAYER.GetJewelListByEquip, whereas
        /// CanEquipJewels asks PLAYER.GetSuitbleJewelList instead.
        /// </summary>
        public bool CanEquipJewel
        {
            get
            {
                return HasEmptyJewelSlot && PLAYER.GetJewelListByEquip(this).Count > 0;
            }
        }

        public bool CanEquipJewels
        {
            get
            {
                return HasEmptyJewelSlot && PLAYER.GetSuitbleJewelList(this).Count > 0;
            }
        }

        /// <summary>
        /// Appends only ids above 0 and does not clear the lists first, so no null empty slots are
        /// created here, unlike BindMsg.
        /// </summary>
        public void BindJewelList(List<int> list1, List<int> list2)
        {
            foreach (var item in list1)
            {
                CardInfo cardInfo = null;
                if (item > 0)
                {
                    cardInfo = new CardInfo(DataProperty.DataListManager.inst.GetData("Card", item));
                    jewelList.Add(cardInfo);
                }
            }
            foreach (var item in list2)
            {
                CardInfo cardInfo = null;
                if (item > 0)
                {
                    cardInfo = new CardInfo(DataProperty.DataListManager.inst.GetData("Card", item));
                    jewelVIPList.Add(cardInfo);
                }
            }
        }

        /// <summary>
        /// Searches normal slots before VIP slots and returns the first null index; isVIPHole tells
        /// which list the index refers to, and -1 means no free slot.
        /// </summary>
        public int GetEmptyHole(out bool isVIPHole)
        {
            isVIPHole = false;
            for (int i = 0; i < jewelList.Count; i++)
            {
                CardInfo jewelInfo = jewelList[i];
                if (jewelInfo == null)
                    return i;
            }
            for (int i = 0; i < jewelVIPList.Count; i++)
            {
                CardInfo jewelInfo = jewelVIPList[i];
                if (jewelInfo == null)
                {
                    isVIPHole = true;
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Looks up the EquipQuality row for Quality + 1 and returns its localized name, or empty
        /// text when no higher quality row exists.
        /// </summary>
        public string NextQuality
        {
            get
            {
                DataProperty.Data qualityData = DataProperty.DataListManager.inst.GetData("EquipQuality", Quality + 1);
                if (qualityData == null)
                    return string.Empty;
                return GetEquipQualityCN(qualityData.ID);
            }
        }

        /// <summary>
        /// Quality 1 to 8 map to message keys; anything else returns an empty string.
        /// </summary>
        string GetEquipQualityCN(int quality)
        {
            switch (quality)
            {
                case 1: return TEXT.MESSAGE("WhiteEquip");
                case 2: return TEXT.MESSAGE("GreenEquip");
                case 3: return TEXT.MESSAGE("BlueEquip");
                case 4: return TEXT.MESSAGE("PurpleEquip");
                case 5: return TEXT.MESSAGE("OrangeEquip");
                case 6: return TEXT.MESSAGE("GoldEquip");
                case 7: return TEXT.MESSAGE("PinkEquip");
                case 8: return TEXT.MESSAGE("RedEquip");
            }
            return string.Empty;
        }

        /// <summary>
        /// Compares the built VIP slots with the raw VipMosaics count, which still includes the -1
        /// entries BindMsg skipped. When fewer slots exist, it shows the VipLevel from the
        /// PunchExchangeRate row for the next slot. Msg and its Strengthen must both be set.
        /// </summary>
        public string NextVIP
        {
            get
            {
                string nextStr = string.Empty;
                if (jewelVIPList.Count < Msg.Strengthen.VipMosaics.Count)
                {
                    DataProperty.Data data = DataListManager.inst.GetData("PunchExchangeRate", jewelVIPList.Count + 1);
                    if (data != null)
                        nextStr = string.Format(TEXT.MESSAGE("JewelHoleVIP"), data.GetInt("VipLevel"));
                }

                return nextStr;
            }
        }

        /// <summary>
        /// Reads this card's own row and returns "name: value" for the first property column whose
        /// value is not -7, or empty text if all are -7.
        /// </summary>
        public string JewelPropAddition
        {
            get
            {
                string addStr = string.Empty;
                foreach (var item in propAry)
                {
                    if (data.GetInt(item) != -7)
                    {
                        addStr = PLAYER.GetPropCNName(item) + ": " + data.GetInt(item);
                        break;
                    }
                }

                return addStr;
            }
        }

        /// <summary>
        /// Reads VolumeCost from the PunchExchangeRate row whose id is the hole index.
        /// </summary>
        public int CostByHoleIdx(int index)
        {
            DataProperty.Data data = DataListManager.inst.GetData("PunchExchangeRate", index);
            return data.GetInt("VolumeCost");
        }

        public bool CanEquip
        {
            get
            {
                return true;
            }
        }

        public int EquipTime
        {
            get
            {
                return equipTime;
            }
        }

        public bool LevelCondition
        {
            get
            {

                // Compares the config levelLimit column with the current actor's level; equal
                // levels pass.
                return data.GetInt("levelLimit") <= PLAYER.CurrentActor.Info.level;
            }
        }

        /// <summary>
        /// Scans every EquipForge row and returns true if this type appears as item1 or item2.
        /// </summary>
        public bool CanForge
        {
            get
            {
                DataProperty.DataList DL = DataProperty.DataListManager.inst.GetDataList("EquipForge");
                foreach (var kvpData in DL.AllData)
                {
                    DataProperty.Data d = kvpData.Value;
                    if (d.GetInt("item1") == type_id)
                    {
                        return true;
                    }
                    if (d.GetInt("item2") == type_id)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// True if any CardCombin row lists this type as item1, the same match GetCombineData uses.
        /// </summary>
        public bool CanCompose
        {
            get
            {
                DataProperty.DataList DL = DataProperty.DataListManager.inst.GetDataList("CardCombin");
                foreach (var kvpData in DL.AllData)
                {
                    DataProperty.Data d = kvpData.Value;
                    if (d.GetInt("item1") == type_id)
                    {
                        return true;
                    }
                }
                return false;
            }

        }

        /// <summary>
        /// True whenever an ItemsUnravel row exists for this type, even if InitCombinedata set no
        /// single decompose target.
        /// </summary>
        public bool CanDecompose
        {
            get
            {
                DataProperty.Data d = DataProperty.DataListManager.inst.GetData("ItemsUnravel", type_id);
                if (d == null)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// SaleType 0 and -7 both mean not sellable; any other value allows selling.
        /// </summary>
        public bool CanSell
        {
            get
            {
                int saleType = data.GetInt("SaleType");
                if (saleType == 0 || saleType == -7)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Only Type 2 items with ItemType 5 or 6 can be exchanged.
        /// </summary>
        public bool CanExchange
        {
            get
            {
                if (Type == 2)
                {
                    if (ItemType == 5 || ItemType == 6)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Depends on dropInfo, which BindStats creates only when a config row was found.
        /// </summary>
        public bool CanDrop
        {
            get { return dropInfo.DropActionList.Count > 0; }
        }

        /// <summary>
        /// This getter and the crafting getters below return values set by InitCombinedata, or
        /// defaults for cards built from a data row.
        /// </summary>
        public int CombineCost
        {
            get
            {
                return combineCost;
            }
        }

        public int DecomCost
        {
            get
            {
                return decomCost;
            }
        }

        public int ForgeNeedCnt
        {
            get
            {
                return forgeNeedCnt;
            }

            set
            {
                forgeNeedCnt = value;
            }
        }

        public int CombineNeedCnt
        {
            get
            {
                return combineNeedCnt;
            }

            set
            {
                combineNeedCnt = value;
            }
        }

        public int DecomNeedCnt
        {
            get
            {
                return decomNeedCnt;
            }
        }

        public CardInfo CombineTarget
        {
            get
            {
                return combineTarget;
            }
        }

        public int CombinePrice2
        {
            get
            {
                return combinePrice2;
            }
        }

        public int CombinePrice3
        {
            get
            {
                return combinePrice3;
            }
        }

        public int CombinePrice4
        {
            get
            {
                return combinePrice4;
            }
        }

        public int CombineType2
        {
            get
            {
                return combineType2;
            }
        }

        public int CombineType3
        {
            get
            {
                return combineType3;
            }
        }

        public int CombineType4
        {
            get
            {
                return combineType4;
            }
        }

        public int CombineSucceed2
        {
            get
            {
                return combineSucceed2;
            }
        }

        public int CombineSucceed3
        {
            get
            {
                return combineSucceed3;
            }
        }

        public int CombineSucceed4
        {
            get
            {
                return combineSucceed4;
            }
        }

        public int CombineSucceed5
        {
            get
            {
                return combineSucceed5;
            }
        }

        public CardInfo RandomCombineTarget2
        {
            get
            {
                return randomCombineTarget2;
            }
        }

        public CardInfo RandomCombineTarget3
        {
            get
            {
                return randomCombineTarget3;
            }
        }

        public CardInfo RandomCombineTarget4
        {
            get
            {
                return randomCombineTarget4;
            }
        }

        public CardInfo RandomCombineTarget5
        {
            get
            {
                return randomCombineTarget5;
            }
        }

        public CardInfo DecomTarget
        {
            get
            {
                return decomTarget;
            }
        }

        /// <summary>
        /// Every forge material must meet its ForgeNeedCnt and gold must be at least
        /// Evolution_Price; with an empty material list only the gold check applies.
        /// </summary>
        public bool CanForget
        {
            get
            {
                bool flag = true;
                foreach (CardInfo item in forgeMatList)
                {
                    if (item.CurrentCount < item.ForgeNeedCnt)
                    {
                        flag = false;
                        break;
                    }
                }
                return flag && !(PLAYER.Currrencise[CurrenciesType.GOLD] < Evolution_Price);
            }
        }

        public bool IsBox
        {
            get
            {
                return (Type == 3 && ItemType == 1);
            }
        }

        public bool IsEquipReel
        {
            get
            {
                return (Type == 3 && ItemType == 4);
            }
        }

        public bool CanOpenBox
        {
            get
            {
                return (levelLimit <= PLAYER.CurrentActor.Info.level);
            }
        }

        /// <summary>
        /// Finds the first CardCombin row with this type as item1. For an item_cnt of 3 it checks
        /// item2/count2 and item3/count3 against inventory; item1 itself is not checked. Each
        /// material needs a single stack with pileNum at least the count, and counts are not summed
        /// across stacks.
        /// </summary>
        public bool HaveReelEvent
        {
            get
            {
                DataProperty.DataList DL = DataProperty.DataListManager.inst.GetDataList("CardCombin");
                DataProperty.Data foundBook = null;
                bool haveBook = false;
                for (int j = 0; j < DL.Count; j++)
                {
                    foundBook = DL.GetByIndex(j);
                    if (foundBook.GetInt("item1") == type_id)
                    {
                        haveBook = true;
                        break;
                    }
                }
                if (haveBook)
                {
                    int itemCnt = foundBook.GetInt("item_cnt");
                    bool canCompose = true;
                    for (int i = 1; i < itemCnt; i++)
                    {
                        int type = foundBook.GetInt("item" + (i + 1));
                        int count = foundBook.GetInt("count" + (i + 1));
                        bool enough = false;
                        foreach (CardInfo c in PLAYER.inven.Values)
                        {
                            if (c.type_id == type && c.pileNum >= count)
                            {
                                enough = true;
                                break;
                            }
                        }
                        canCompose &= enough;
                    }
                    if (canCompose)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }

            }
        }

        /// <summary>
        /// Types 1 to 3 have one label each; Type 4 is labelled by ItemType 0 to 5, and other item
        /// types or types give empty text.
        /// </summary>
        public string TypeName
        {
            get
            {
                switch (this.Type)
                {
                    case 1: return TEXT.LABEL("exterior");
                    case 2: return TEXT.LABEL("reinforce_recipe");
                    case 3: return TEXT.LABEL("xiaohao");
                    case 4:
                        string eqTypeStr = string.Empty;
                        if (this.ItemType == 0)
                            eqTypeStr = TEXT.LABEL("Weapon");
                        else if (this.ItemType == 1)
                            eqTypeStr = TEXT.LABEL("Necklace");
                        else if (this.ItemType == 2)
                            eqTypeStr = TEXT.LABEL("Armor");
                        else if (this.ItemType == 3)
                            eqTypeStr = TEXT.LABEL("Ring");
                        else if (this.ItemType == 4)
                            eqTypeStr = TEXT.LABEL("Wrister");
                        else if (this.ItemType == 5)
                            eqTypeStr = TEXT.LABEL("Shoes");

                        return eqTypeStr;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Base properties at the current RefineLevel; GetBaseProp can be called directly to
        /// preview another level.
        /// </summary>
        public Dictionary<int, PropInfo> BaseProp
        {
            get
            {
                return GetBaseProp(RefineLevel);
            }
        }

        /// <summary>
        /// The EquipRefine row for the level holds one column per equipment slot, selected by
        /// ItemType, in the form "id:num|id:num". Each id names a NatureORM row, and each id may
        /// appear only once, since Dictionary.Add rejects duplicates.
        /// </summary>
        public Dictionary<int, PropInfo> GetBaseProp(int refineLevel)
        {
            Dictionary<int, PropInfo> natureProps = new Dictionary<int, PropInfo>();
            DataProperty.Data refineData = DataListManager.inst.GetData("EquipRefine", refineLevel);

            DataProperty.DataList natureList = DataProperty.DataListManager.inst.GetDataList("NatureORM");
            string jewelStr = string.Empty;
            switch (ItemType)
            {
                case 0:
                    jewelStr = refineData.GetString("Weapon");
                    break;
                case 1:
                    jewelStr = refineData.GetString("Necklace");
                    break;
                case 2:
                    jewelStr = refineData.GetString("Armor");
                    break;
                case 3:
                    jewelStr = refineData.GetString("Ring");
                    break;
                case 4:
                    jewelStr = refineData.GetString("Wrister");
                    break;
                case 5:
                    jewelStr = refineData.GetString("Shoes");
                    break;
                case 10:
                    jewelStr = refineData.GetString("CampBadge");
                    break;
                case 11:
                    jewelStr = refineData.GetString("VIPBadge");
                    break;
                case 12:
                    jewelStr = refineData.GetString("ClanBadge");
                    break;
            }
            string[] strList = jewelStr.Split('|');
            foreach (var item in strList)
            {
                string[] str2 = item.Split(':');
                int id = int.Parse(str2[0]);
                int num = int.Parse(str2[1]);
                string cnName = natureList.Get(id).GetString("NameCN");
                string name = natureList.Get(id).Name;
                PropInfo propInfo = new PropInfo(id, name, cnName, num);
                natureProps.Add(propInfo.ID, propInfo);
            }

            // Adds the flat value from this type's Card column named after each nature, so "2:50"
            // with a Card value of 30 for that nature gives 80.
            foreach (PropInfo p in natureProps.Values)
            {
                p.Num += DataProperty.DataListManager.inst.GetData("Card", ID).GetInt(p.Name);
            }

            return natureProps;
        }

        /// <summary>
        /// Each filled jewel gives one property from GetNature, and jewels with the same property
        /// name are summed. Keys are an insertion counter (0, 1, 2…) rather than property ids, so
        /// look up by value, not by key.
        /// </summary>
        public Dictionary<int, PropInfo> MountProp
        {
            get
            {
                DataProperty.DataList DL = DataProperty.DataListManager.inst.GetDataList("NatureORM");
                Dictionary<int, PropInfo> natureProps = new Dictionary<int, PropInfo>();
                int count = 0;
                foreach (var item in jewelList)
                {
                    if (item == null) continue;
                    var nature = GetNature(item.data);
                    PropInfo info = new PropInfo(PLAYER.GetPropID(nature.Key), nature.Key, PLAYER.GetPropCNName(nature.Key), nature.Value);
                    bool isExist = false;
                    foreach (var prop in natureProps)
                    {
                        if (prop.Value.Name == info.Name)
                        {
                            isExist = true;
                            prop.Value.Num += info.Num;
                        }
                    }
                    if (!isExist)
                    {
                        natureProps.Add(count, info);
                        count++;
                    }
                }
                foreach (var item in jewelVIPList)
                {
                    if (item == null) continue;
                    var nature = GetNature(item.data);
                    PropInfo info = new PropInfo(PLAYER.GetPropID(nature.Key), nature.Key, PLAYER.GetPropCNName(nature.Key), nature.Value);
                    bool isExist = false;
                    foreach (var prop in natureProps)
                    {
                        if (prop.Value.Name == info.Name)
                        {
                            isExist = true;
                            prop.Value.Num += info.Num;
                        }
                    }
                    if (!isExist)
                    {
                        natureProps.Add(count, info);
                        count++;
                    }
                }

                return natureProps;
            }
        }

        /// <summary>
        /// Returns the first propAry column not equal to -7, or a default pair with a null name and
        /// 0 when every column is -7.
        /// </summary>
        KeyValuePair<string, int> GetNature(DataProperty.Data jewelData)
        {
            KeyValuePair<string, int> natureKey = new KeyValuePair<string, int>();
            int value = 0;
            foreach (var item in propAry)
            {
                value = jewelData.GetInt(item);
                if (value != -7)
                {
                    natureKey = new KeyValuePair<string, int>(item, value);
                    break;
                }
            }

            return natureKey;
        }

        /// <summary>
        /// Always returns a new empty dictionary.
        /// </summary>
        public Dictionary<int, PropInfo> RecastProp
        {
            get
            {
                Dictionary<int, PropInfo> natureProps = new Dictionary<int, PropInfo>();
                return natureProps;
            }
        }


        /// <summary>
        /// Splits DropPosition on '|' with empty parts removed, converts each part with
        /// ZALVEROUtil.ToInt and keeps only dungeons that PLAYER.GetDungeonInfo finds.
        /// </summary>
        public List<IAccess> DropPosition
        {
            get
            {
                string[] dungeonIDStr = data.GetString("DropPosition").Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                List<IAccess> dungeonInfoList = new List<IAccess>();
                foreach (string str in dungeonIDStr)
                {
                    int dungeonID = ZALVEROUtil.ToInt(str);
                    DungeonInfo dunInfo = PLAYER.GetDungeonInfo(dungeonID);
                    if (dunInfo != null)
                    {
                        dungeonInfoList.Add(dunInfo);
                    }
                }
                return dungeonInfoList;
            }
        }

        /// <summary>
        /// Forge always sends COMBINE as its mode value.
        /// </summary>
        public enum CombineType
        {
            NONE = 0,
            COMBINE = 1,
            FORGE = 2,
        }

        NET.Callback_Request<PKS_ZC_ITEM_USE> callbackUse;
        /// <summary>
        /// The callback is stored after the request is sent and is read back in OnUse; useType is
        /// passed to the server unchanged.
        /// </summary>
        public void Use(int num = 1, NET.Callback_Request<PKS_ZC_ITEM_USE> callback = null,int useType = 0)
        {
            PLAYER.curCard = this;
            NET.GAME_REQ.ItemUse(uid, num, useType);
            callbackUse = callback;
        }

        /// <summary>
        /// On success with a CardEff row for the used type, two panels are hidden. An IsPlayScreen
        /// of 0 plays EffName on the actor with the message's InstanceId, if that actor exists; any
        /// other value plays it as a screen effect. The callback runs whatever the result.
        /// </summary>
        public void OnUse(PKS_ZC_ITEM_USE msg)
        {
            if(msg.Result == NET.RESULT_CODE.SUCC)
            {
                DataProperty.Data d = DataProperty.DataListManager.inst.GetData("CardEff", msg.TypeId);
                if (d != null)
                {
                    UI.SetVisiblePanel<Panel_PackageNew>(false);
                    UI.SetVisiblePanel<Panel_UseItem>(false);
                    if (d.GetInt("IsPlayScreen") == 0)
                    {
                        Actor actor = Singleton<CharacterManager>.inst.GetActor(msg.InstanceId);
                        // Actor is tested with Unity's object truth check, so a destroyed or
                        // missing actor skips the effect.
                        if (actor)
                        {
                            EFF.Effect2(actor, d.GetString("EffName"), 0.0f);
                        }
                    }
                    else
                    {
                        EFF.ScreenEffect(d.GetString("EffName"));
                    }
                }
            }
            if(callbackUse != null)
            {
                callbackUse(msg);
            }
        }

        NET.Callback_Request<PKS_ZC_CARD_EQUIP> callbackEquip;
        public void Equip(NET.Callback_Request<PKS_ZC_CARD_EQUIP> callback = null)
        {
            PLAYER.curCard = this;
            NET.GAME_REQ.EquipItem(uid);
            callbackEquip = callback;
        }
        /// <summary>
        /// Calls UI.ReleaseWait before the stored callback, whatever the result.
        /// </summary>
        public void OnEquip(PKS_ZC_CARD_EQUIP msg)
        {
            UI.ReleaseWait();
            if(callbackEquip != null)
            {
                callbackEquip(msg);
            }
        }

        NET.Callback_Request<PKS_ZC_CARD_UNEQUIP> callbackUnequip;
        public void Unequip(NET.Callback_Request<PKS_ZC_CARD_UNEQUIP> callback = null)
        {
            PLAYER.curCard = this;
            NET.GAME_REQ.UnEquip(uid);
            callbackUnequip = callback;
        }
        public void OnUnequip(PKS_ZC_CARD_UNEQUIP msg)
        {
            if(callbackUnequip != null)
            {
                callbackUnequip(msg);
            }
        }

        NET.Callback_Request<PKS_ZC_CARD_REMOVE> callbackSell;
        /// <summary>
        /// Wraps this single uid in a list because the sell request takes a list of items.
        /// </summary>
        public void Sell(NET.Callback_Request<PKS_ZC_CARD_REMOVE> callback = null)
        {
            PLAYER.curCard = this;
            List<ulong> UIDList = new List<ulong>();
            UIDList.Add(uid);
            NET.GAME_REQ.ItemSell(UIDList);
            callbackSell = callback;
        }
        public void OnSell(PKS_ZC_CARD_REMOVE msg)
        {
            if(callbackSell != null)
            {
                callbackSell(msg);
            }
        }

        NET.Callback_Request<PKS_ZC_ITEM_COMBIN> callbackCombine = null;
        public bool combineAll = false;
        public bool decompAll = false;
        public void Combine(NET.Callback_Request<PKS_ZC_ITEM_COMBIN> callback = null)
        {

            PLAYER.curCard = this;
            DataProperty.Data d = GetCombineData();
            // With combineAll, the count is CurrentCount divided by count1 in integer division
            // before CeilToInt, so 25 items at 10 each give 2. The request is then capped by gold
            // ÷ CombineCost and is sent only when at least one combine is possible.
            int num = combineAll ? Mathf.CeilToInt((CurrentCount / d.GetInt("count1"))) : 1;
            int wantNum = num;
            int affordNum = PLAYER.Currrencise[CurrenciesType.GOLD] / CombineCost;
            int combineNum = wantNum < affordNum ? wantNum : affordNum;
            if (combineNum > 0 && d != null)
            {
                NET.GAME_REQ.Request_ItemCombine(d.ID, combineNum);
                callbackCombine = callback;
            }
        }
        
        NET.Callback_Request<PKS_ZC_ITEM_RANDOM_COMBIN> callbackRandomCombine = null;
        public bool randomCombineAll = false;
        public int randomCombineType = 0;
        public void RandomCombine(NET.Callback_Request<PKS_ZC_ITEM_RANDOM_COMBIN> callback = null)
        {

            PLAYER.curCard = this;
            DataProperty.Data d = GetRandomCombineData();
            // randomCombineType serves both as items used per attempt and as the value matched
            // against type2, type3 and type4 to choose the price. With 10 items and type 3, three
            // attempts are wanted; if no type matches, affordNum stays 0 and nothing is sent.
            int num = randomCombineAll ? Mathf.CeilToInt((CurrentCount / randomCombineType)) : 1;
            int wantNum = num;
            int affordNum = 0;
            if(randomCombineType == d.GetInt("type2"))
                affordNum = PLAYER.Currrencise[CurrenciesType.GOLD] / d.GetInt("price2");
            else if (randomCombineType == d.GetInt("type3"))
                affordNum = PLAYER.Currrencise[CurrenciesType.GOLD] / d.GetInt("price3");
            else if (randomCombineType == d.GetInt("type4"))
                affordNum = PLAYER.Currrencise[CurrenciesType.GOLD] / d.GetInt("price4");
            int combineNum = wantNum < affordNum ? wantNum : affordNum;
            if (combineNum > 0 && d != null)
            {
                NET.GAME_REQ.Request_ItemRandomCombine(d.ID, combineNum, randomCombineType);
                callbackRandomCombine = callback;
            }
        }

        public void ResRandomCombine(PKS_ZC_ITEM_RANDOM_COMBIN pks)
        {
            if (callbackRandomCombine != null)
            {
                callbackRandomCombine(pks);
            }
        }

        public void ResCombine(PKS_ZC_ITEM_COMBIN pks)
        {
            if (callbackCombine != null)
            {
                callbackCombine(pks);
            }
        }

        /// <summary>
        /// Returns the first CardCombin row with this type as item1, so this card is the ingredient
        /// and the row's own id is the product; order follows the data list's enumeration.
        /// </summary>
        DataProperty.Data GetCombineData()
        {
            DataList DL = DataProperty.DataListManager.inst.GetDataList("CardCombin");
            foreach (var kvpData in DL.AllData)
            {
                DataProperty.Data d = kvpData.Value;
                if (d.GetInt("item1") == type_id)
                {
                    return d;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches the CardRandomCombine row whose "id" column equals this type.
        /// </summary>
        DataProperty.Data GetRandomCombineData()
        {
            DataList DL = DataProperty.DataListManager.inst.GetDataList("CardRandomCombine");
            foreach (var kvpData in DL.AllData)
            {
                DataProperty.Data d = kvpData.Value;
                if (d.GetInt("id") == type_id)
                {
                    return d;
                }
            }
            return null;
        }

        NET.Callback_Request<PKS_ZC_ITEM_CONVERSION> callbackConvert;
        /// <summary>
        /// Sends the config type id, not the instance uid, along with the count.
        /// </summary>
        public void Convert(int num, NET.Callback_Request<PKS_ZC_ITEM_CONVERSION> callback = null)
        {
            PLAYER.curCard = this;
            NET.GAME_REQ.Request_ItemConvert(data.ID, num);
            callbackConvert = callback;
        }
        public void ResConvert(PKS_ZC_ITEM_CONVERSION pks)
        {
            if (callbackConvert != null)
            {
                callbackConvert(pks);
            }
        }

        NET.Callback_Request<PKS_ZC_ITEM_UNRAVEL> callbackDecompose;
        public void Decompose(NET.Callback_Request<PKS_ZC_ITEM_UNRAVEL> callback = null)
        {
            PLAYER.curCard = this;
            // decompAll uses the whole stack, and a DecomCost of 0 means gold sets no limit. With
            // 7 items, cost 100 and 450 gold, 4 are sent.
            int num = decompAll ? CurrentCount : 1;
            int wantNum = num;
            int affordNum = DecomCost > 0 ? PLAYER.Currrencise[CurrenciesType.GOLD] / DecomCost : wantNum;
            int decomposeNum = wantNum < affordNum ? wantNum : affordNum;
            if (decomposeNum > 0)
            {
                NET.GAME_REQ.Request_ItemDecompose(uid, decomposeNum);
                callbackDecompose = callback;
            }
        }
        public void ResDecompose(PKS_ZC_ITEM_UNRAVEL pks)
        {
            if (callbackDecompose != null)
            {
                callbackDecompose(pks);
            }
        }

        NET.Callback_Request<PKS_ZC_ITEM_FORGE> callbackForge;
        public void Forge(NET.Callback_Request<PKS_ZC_ITEM_FORGE> callback = null)
        {
            PLAYER.curCard = this;
            // Sends this type with the COMBINE mode value.
            NET.GAME_REQ.Request_ItemForge(type_id, (int)CombineType.COMBINE);
            callbackForge = callback;
        }
        public void ResForge(PKS_ZC_ITEM_FORGE pks)
        {
            if (callbackForge != null)
            {
                callbackForge(pks);
            }
        }

        /// <summary>
        /// Filled by the first CanCombine or NeedList call and reused afterwards, so NeedList shows
        /// the materials as first evaluated.
        /// </summary>
        Dictionary<int, INeedMaterial> iNeedMaterial;
        int needCoin = 0;
        bool? canCombine;
        /// <summary>
        /// The first read fills iNeedMaterial and needCoin. Later reads re-run combineBook on a
        /// fresh dictionary, so the result tracks current inventory and gold while the cached list
        /// does not. The property returns true exactly when combineBook returns true.
        /// </summary>
        public bool CanCombine
        {
            get
            {
                bool canComb = true;
                if (canCombine == null)
                {
                    if (iNeedMaterial == null)
                        iNeedMaterial = new Dictionary<int, INeedMaterial>();

                    canCombine = combineBook(type_id, 1, iNeedMaterial, out needCoin);
                }
                else
                {
                    int tmp = 0;
                    canCombine = combineBook(type_id, 1, new Dictionary<int, INeedMaterial>(), out tmp);
                }
                return canCombine == canComb;
            }
        }

        /// <summary>
        /// combinedata and randomCombinedata are the rows keyed by this type, while d and r are
        /// found by matching this type as the ingredient. combineTarget is built from d's id, its
        /// product.
        /// </summary>
        void InitCombinedata()
        {
            combinedata = DataProperty.DataListManager.inst.GetData("CardCombin", type_id);
            randomCombinedata = DataProperty.DataListManager.inst.GetData("CardRandomCombine", type_id);
            DataProperty.Data decompData = DataProperty.DataListManager.inst.GetData("ItemsUnravel", type_id);
            DataProperty.Data d = GetCombineData();
            DataProperty.Data r = GetRandomCombineData();
            if (d != null)
            {
                DataProperty.Data combineTargetData = DataProperty.DataListManager.inst.GetData("Card", d.ID);
                combineTarget = new CardInfo(combineTargetData);
                combineCost = d.GetInt("price");
                combineNeedCnt = d.GetInt("count1");
            }
            // newItem2 and newItem3 are "cardId:rate"; newItem4 is "cardId:rate" with an optional
            // "|cardId:rate" second entry. For example, "1001:30|1002:5" gives target4 1001 at 30
            // and target5 1002 at 5.
            if (randomCombinedata != null)
            {
                DataProperty.Data randomCombineTargetData2 = DataProperty.DataListManager.inst.GetData("Card", ZALVEROUtil.ToInt(r.GetString("newItem2").Split(':')[0]));
                randomCombineTarget2 = new CardInfo(randomCombineTargetData2);
                DataProperty.Data randomCombineTargetData3 = DataProperty.DataListManager.inst.GetData("Card", ZALVEROUtil.ToInt(r.GetString("newItem3").Split(':')[0]));
                randomCombineTarget3 = new CardInfo(randomCombineTargetData3);
                DataProperty.Data randomCombineTargetData4 = DataProperty.DataListManager.inst.GetData("Card", ZALVEROUtil.ToInt(r.GetString("newItem4").Split('|')[0].Split(':')[0]));
                randomCombineTarget4 = new CardInfo(randomCombineTargetData4);
                if (r.GetString("newItem4").Split('|').Length > 1)
                {
                    DataProperty.Data randomCombineTargetData5 = DataProperty.DataListManager.inst.GetData("Card", ZALVEROUtil.ToInt(r.GetString("newItem4").Split('|')[1].Split(':')[0]));
                    randomCombineTarget5 = new CardInfo(randomCombineTargetData5);
                    combineSucceed5 = ZALVEROUtil.ToInt(r.GetString("newItem4").Split('|')[1].Split(':')[1]);
                }

                combineSucceed2 = ZALVEROUtil.ToInt(r.GetString("newItem2").Split(':')[1]);
                combineSucceed3 = ZALVEROUtil.ToInt(r.GetString("newItem3").Split(':')[1]);
                combineSucceed4 = ZALVEROUtil.ToInt(r.GetString("newItem4").Split('|')[0].Split(':')[1]);
                combinePrice2 = r.GetInt("price2");
                combinePrice3 = r.GetInt("price3");
                combinePrice4 = r.GetInt("price4");
                combineType2 = r.GetInt("type2");
                combineType3 = r.GetInt("type3");
                combineType4 = r.GetInt("type4");
            }
            // Decompose targets are set only for rows with exactly one output item; other rows
            // leave target, cost and count at their defaults.
            if (decompData != null && decompData.GetInt("item_cnt") == 1)
            {
                DataProperty.Data decompTargetData = DataProperty.DataListManager.inst.GetData("Card", decompData.GetInt("item1"));
                decomTarget = new CardInfo(decompTargetData);
                decomCost = decompData.GetInt("price");
                decomNeedCnt = decompData.GetInt("count1");
            }
        }

        /// <summary>
        /// Returns an empty list when no CardCombin row is keyed by this type; otherwise it builds
        /// the material list once and returns a fresh copy of its values each time.
        /// </summary>
        public List<INeedMaterial> NeedList
        {
            get
            {
                if (combinedata == null)
                { return new List<INeedMaterial>(); }
                if (iNeedMaterial == null)
                {
                    iNeedMaterial = new Dictionary<int, INeedMaterial>();
                    canCombine = combineBook(type_id, 1, iNeedMaterial, out needCoin);
                }
                return iNeedMaterial.Values.ToList();
            }
        }

        /// <summary>
        /// Works down a chain of up to four CardCombin rows. Each row's item1 × count1 is needed
        /// per product; whatever is missing must be made from the row keyed by that material, and
        /// so on. Coins add up per level as needed count × that row's price; exceeding gold returns
        /// false. used_book must start empty because levels are added under keys 1 to 4.
        /// </summary>
        bool combineBook(int book_id, int book_num, Dictionary<int, INeedMaterial> used_book, out int needCoin)
        {
            needCoin = 0;
            DataProperty.Data combine_data = DataProperty.DataListManager.inst.GetData("CardCombin", book_id);
            if (combine_data == null)
            {
                return false;
            }
            string idStr = combine_data.GetString("item1");
            string countStr = combine_data.GetString("count1");
            int id = int.Parse(idStr);
            int count = int.Parse(countStr);
            IItems item = PLAYER.GetMaterial(id);
            int _needCount = count * book_num;
            // Records the owned count for level 1; NeedCount is filled in only when the chain
            // resolves or ends at this level.
            used_book.Add(1, new NeedMaterial(item.CurrentCount, item));
            needCoin += _needCount * combine_data.GetInt("price");
            if (needCoin > PLAYER.Currrencise[CurrenciesType.GOLD])
            {
                return false;
            }
            if (item.CurrentCount >= _needCount)
            {
                used_book[1].NeedCount = _needCount;
                return true;
            }
            // The shortfall becomes the number of products the next level must make. For example,
            // needing 5 of A at price 100 with 2 owned leaves 3. A row needing 4 of B at price 10
            // then needs 12 of B, and coins total 500 + 120 = 620.
            int book2_num = _needCount - item.CurrentCount;

            DataProperty.Data combine_data2 = DataProperty.DataListManager.inst.GetData("CardCombin", id);
            if (combine_data2 == null)
            {
                used_book[1].NeedCount = _needCount;
                return false;
            }
            string idStr2 = combine_data2.GetString("item1");
            string countStr2 = combine_data2.GetString("count1");
            int id2 = int.Parse(idStr2);
            int count2 = int.Parse(countStr2);
            IItems item2 = PLAYER.GetMaterial(id2);
            int _needCount2 = count2 * book2_num;
            used_book.Add(2, new NeedMaterial(item2.CurrentCount, item2));
            needCoin += _needCount2 * combine_data2.GetInt("price");
            if (needCoin > PLAYER.Currrencise[CurrenciesType.GOLD])
            {
                return false;
            }
            if (item2.CurrentCount >= _needCount2)
            {
                used_book[2].NeedCount = _needCount2;
                return true;
            }
            int book3_num = _needCount2 - item2.CurrentCount;

            DataProperty.Data combine_data3 = DataProperty.DataListManager.inst.GetData("CardCombin", id2);
            if (combine_data3 == null)
            {
                used_book[2].NeedCount = _needCount2;
                return false;
            }
            string idStr3 = combine_data3.GetString("item1");
            string countStr3 = combine_data3.GetString("count1");
            int id3 = int.Parse(idStr3);
            int count3 = int.Parse(countStr3);
            IItems item3 = PLAYER.GetMaterial(id3);
            int _needCount3 = count3 * book3_num;
            used_book.Add(3, new NeedMaterial(item3.CurrentCount, item3));
            needCoin += _needCount3 * combine_data3.GetInt("price");
            if (needCoin > PLAYER.Currrencise[CurrenciesType.GOLD])
            {
                return false;
            }
            if (item3.CurrentCount >= _needCount3)
            {
                used_book[3].NeedCount = _needCount3;
                return true;
            }
            int book4_num = _needCount3 - item3.CurrentCount;

            DataProperty.Data combine_data4 = DataProperty.DataListManager.inst.GetData("CardCombin", id3);
            if (combine_data4 == null)
            {
                used_book[3].NeedCount = _needCount3;
                return false;
            }
            string idStr4 = combine_data4.GetString("item1");
            string countStr4 = combine_data4.GetString("count1");
            int id4 = int.Parse(idStr4);
            int count4 = int.Parse(countStr4);
            IItems item4 = PLAYER.GetMaterial(id4);
            int _needCount4 = count4 * book4_num;
            // At level four the entry is created with the needed count rather than the owned
            // count, and the chain ends: success requires owning at least that many.
            used_book.Add(4, new NeedMaterial(_needCount4, item4));
            needCoin += _needCount4 * combine_data4.GetInt("price");
            if (needCoin > PLAYER.Currrencise[CurrenciesType.GOLD])
            {
                return false;
            }
            if (_needCount4 > item4.CurrentCount)
            {
                return false;
            }
            used_book[4].NeedCount = _needCount4;
            return true;
        }


        NET.Callback_Request<PKS_ZC_EQUIP_MOSAIC> callbackAss;
        /// <summary>
        /// Sends this item's uid, the jewel's type id, the VIP flag and the slot index, which
        /// GetEmptyHole can supply along with the flag.
        /// </summary>
        public void Assembly(CardInfo jewel, bool isVIP, int index, NET.Callback_Request<PKS_ZC_EQUIP_MOSAIC> callback)
        {
            PLAYER.curCard = this;
            NET.GAME_REQ.Request_JewelAssembly(uid, jewel.type_id, isVIP, index);
            callbackAss = callback;
        }

        public void OnAssembly(PKS_ZC_EQUIP_MOSAIC msg)
        {
            if (callbackAss != null)
            {
                callbackAss(msg);
            }
        }

        NET.Callback_Request<PKS_ZC_EQUIP_EXCISE> callbackDis;
        /// <summary>
        /// Identifies the jewel to remove by list (isVIP) and slot index rather than by jewel id.
        /// </summary>
        public void Disassembly(bool isVIP, int index, NET.Callback_Request<PKS_ZC_EQUIP_EXCISE> callback)
        {
            PLAYER.curCard = this;
            NET.GAME_REQ.Request_JewelDisassembly(uid, isVIP, index);
            callbackDis = callback;
        }

        public void OnDisassembly(PKS_ZC_EQUIP_EXCISE msg)
        {
            if (callbackDis != null)
            {
                callbackDis(msg);
            }
        }

        NET.Callback_Request<PKS_ZC_EQUIP_PUNCH> callbackPun;
        /// <summary>
        /// Sends the item uid with the slot id to open; the stored callback runs in OnPunch.
        /// </summary>
        public void Punch(int slotId, NET.Callback_Request<PKS_ZC_EQUIP_PUNCH> callback)
        {
            PLAYER.curCard = this;
            NET.GAME_REQ.Request_JewelHole(uid, slotId);
            callbackPun = callback;
        }

        public void OnPunch(PKS_ZC_EQUIP_PUNCH msg)
        {
            if (callbackPun != null)
            {
                callbackPun(msg);
            }
        }
    }

}
