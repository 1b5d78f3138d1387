using Util;

namespace ServerBattle
{
    #region 펫 스킬 확장 모델
    /// <summary>
    /// 펫 스킬 확장 모델
    /// </summary>
    public class SkillExpandModel
    {
        /// <summary>
        /// 스킬 아이디
        /// </summary>
        public int SkillId { get; set; }

        /// <summary>
        /// (펫) 마스터 캐릭터 승급에 필요한 소비아이템 리스트 인덱스
        /// </summary>
        public int CostItemId { get; set; }

        /// <summary>
        /// (펫) 마스터 캐릭터 승급에 필요한 소비아이템 수
        /// </summary>
        public int CostItemNum { get; set; }

        
        /// <summary>
        /// 최대 레벨
        /// </summary>
        public int MaxLevel { get; set; }
        
        /// <summary>
        /// 오픈 레벨 (캐릭터 레벨)
        /// </summary>
        public int OpenLevel { get; set; }

        /// <summary>
        /// Empty by default. BindSkillData fills it from the "NextId" column as raw text.
        /// </summary>
        private string nextSkillId = string.Empty;
        public string NextSkillId
        {
            get { return nextSkillId; }
            set { nextSkillId = value; }
        }

        private string jobLimit = string.Empty;
        public string JobLimit
        {
            get { return jobLimit; }
            set { jobLimit = value; }
        }
    }
    #endregion
}
