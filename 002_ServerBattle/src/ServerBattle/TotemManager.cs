using System;
using System.Collections.Generic;

namespace ServerBattle
{
    /// <summary>
    /// Charged totems keyed by quest index.
    /// </summary>
    internal class TotemManagerModel
    {
        #region 충전된 토템 목록
        /// <summary>
        /// 충전된 토템 목록
        /// </summary>
        // [Key 퀘스트 인덱스 List<List<Item Index, Num> ,List<Type, NatureVal>>, 나오는 수, 시작 퀘스트, 끝나는 퀘스트
        private Dictionary<int, TotemChargedModel> chargedInfos = new Dictionary<int, TotemChargedModel>();

        internal Dictionary<int, TotemChargedModel> ChargedInfos
        {
            get { return chargedInfos; }
            set { chargedInfos = value; }
        }

        #endregion
    }

    internal class TotemChargedModel
    {

        /// <summary>
        /// How many are produced.
        /// </summary>
        public int Num { get; set; }

        // 서버에서 아이템 인덱스 체크
        // 0: 비충전, 1: 충전
        // 받아서 충전 및 강화 주머니를 체크한다.
        private List<int[]> costItems = new List<int[]>();
        public List<int[]> CostItems
        {
            get { return costItems; }
            set { costItems = value; }
        }

        // 받아서 각 타입에 맞춰 퀘스트를 체크한다.
        // Frequency: 사냥, ThrowBoard: 인벤
        private List<int[]> natures = new List<int[]>();
        public List<int[]> Natures
        {
            get { return natures; }
            set { natures = value; }
        }
        /// <summary>
        /// The quest range in which the entry applies.
        /// </summary>
        public int StartQuest { get; set; }
        public int LimitQuest { get; set; }


    }
}
