/*
 * Loads camp settings and totem charge tables from the data lists into static fields. BindDatas
 * must run once before anything reads them. It copies CampConfig values into the public ints. For
 * each CampTotemCharged row it builds four charge levels, each with cost items, nature pairs and
 * quest bounds, and stores them in TotemManager under the row id.
 */
using System.Collections.Generic;
using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;
using Util;
using MasterServerLib;


namespace ServerBattle
{
    public static class CampLibrary
    {
        public static int RandomReward, ReplaceCost;
        public static int QuestMainId,QuestSubIds,QuestOpenLevel;
        public static int TotemMaxNum;

        private static Dictionary<int, TotemManagerModel> totemManager = new Dictionary<int, TotemManagerModel>();
        internal static Dictionary<int, TotemManagerModel> TotemManager { get { return totemManager; } }

        public static void BindDatas()
        {
            BindCampConfig();
            InitTotemCharged();
        }

        private static void BindCampConfig()
        {
            DataProperty.DataList tagData = DataProperty.DataListManager.inst.GetDataList("CampConfig");
            // Every row overwrites the same fields, so the values that remain are those of the
            // last row enumerated.
            foreach (KeyValuePair<uint, DataProperty.Data> element in tagData)
            {
                DataProperty.Data data = element.Value;

                RandomReward = data.GetInt("RandomReward");
                ReplaceCost = data.GetInt("ReplaceCost");
                QuestMainId = data.GetInt("QuestMainId");
                QuestSubIds = data.GetInt("QuestSubIds");
                QuestOpenLevel = data.GetInt("QuestOpenLevel");       
            }                                   
        }

        private static void InitTotemCharged()
        {
            DataProperty.DataList tagData = DataProperty.DataListManager.inst.GetDataList("CampTotemCharged");
            TotemManagerModel totem = new TotemManagerModel();
            TotemChargedModel tm = new TotemChargedModel();                     
            foreach (KeyValuePair<uint, DataProperty.Data> element in tagData)
            {
                totem = new TotemManagerModel();
                DataProperty.Data data = element.Value;
                int id = data.ID;
                int num = data.GetInt("Num");
                // Levels 1 to 4 each read columns Id{level}{slot} for slots 1 to 4, so level 2
                // reads Id21 to Id24. Every cost item gets the row's single Num as its count.
                for (int i = 1; i <= 4; i++)
                {
                    tm = new TotemChargedModel();
                    for (int j = 1; j <= 4; j++)
                    {
                        int itemId = data.GetInt("Id"+i+j);
                        tm.CostItems.Add(new int[] { itemId, num });

                    }
                    string natureStr = data.GetString("Nature" + i); //100:1000|101:2000|102:3000
                    tm.Natures = GetNatureList(natureStr);
                    tm.StartQuest = data.GetInt("StartQuest" + i);
                    tm.LimitQuest = data.GetInt("LimitQuest" + i);
                    totem.ChargedInfos.Add(i, tm);
                }
                // Row ids must be unique because Dictionary.Add throws on a repeat. Calling
                // BindDatas a second time would hit this as well.
                totemManager.Add(id, totem);
                // TotemMaxNum keeps the largest id seen, not the number of rows.
                if (id > TotemMaxNum)
                {
                    TotemMaxNum = id;
                }
            }
        }

        /// <summary>
        /// Splits on '|' and then on ':' and parses both sides, so "5:20|6:30" gives [5,20] and
        /// [6,30]. A side that is not numeric makes int.Parse throw.
        /// </summary>
        private static List<int[]> GetNatureList(string listString)
        {
            List<int[]> natures = new List<int[]>();
            string[] nats = Util.StringSplit.GetArray("|", listString);            
            foreach (string s in nats)
            {
                string[] ss = StringSplit.GetArray(":", s);
                natures.Add(new int[] { int.Parse(ss[0]), int.Parse(ss[1]) });
            }
            return natures;
        }
    }
}
