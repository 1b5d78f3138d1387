/*
 * Keeps the process-wide tables of skills and skill expansion rows, both keyed by table ID and
 * filled by BindSkillData from the "Skill" and "SkillExpand" data lists. Lookups go through
 * GetSkill, which hands out the shared Skill instance, and through the directly exposed
 * SkillExpands dictionary.
 */
using System;
using System.Collections.Generic;
using Util;

namespace ServerBattle
{
    public static class SkillLibrary
    {
        #region 스킬 확장 리스트
        private static Dictionary<int, SkillExpandModel> skillExpands = new Dictionary<int, SkillExpandModel>();

        public static Dictionary<int, SkillExpandModel> SkillExpands
        {
            get { return skillExpands; }
        }


        #endregion

        /// <summary>
        /// Shared instances; SkillManager copies them through SkillData, so per-owner level and
        /// cooldown changes do not touch these.
        /// </summary>
        private static Dictionary<int, Skill> allSkillLsit = new Dictionary<int, Skill>();

        /// <summary>
        /// Skill 객체에 데이터 더하기
        /// </summary>
        public static void BindSkillData()
        {

            #region
            DataProperty.DataList list = DataProperty.DataListManager.inst.GetDataList("Skill");
            // Any exception, such as a SplashType that Enum.Parse rejects or a repeated ID on Add,
            // ends the whole loop; rows added before it stay and the rest are skipped silently.
            try
            {
                foreach (var pair in list)
                {
                    DataProperty.Data data = pair.Value;
                    Skill skill = new Skill(data);
                    allSkillLsit.Add(data.ID, skill);
                }
            }
            catch (Exception)
            { 
            
            }
            #endregion

            #region 스킬확장
            list = DataProperty.DataListManager.inst.GetDataList("SkillExpand");

            SkillExpandModel model = new SkillExpandModel();
            // This loop has no try, so a repeated ID here throws out of BindSkillData; each row
            // gets its own new model.
            foreach (var pair in list)
            {
                DataProperty.Data data = pair.Value;

                model = new SkillExpandModel();

                model.SkillId = data.ID;
                model.CostItemId = data.GetInt("ItemId");
                model.CostItemNum = data.GetInt("Num");
                model.MaxLevel = data.GetInt("MaxLevel");
                model.OpenLevel = data.GetInt("OpenLevel");
                model.NextSkillId = data.GetString("NextId");
                model.JobLimit = data.GetString("JobLimit");

                skillExpands.Add(data.ID, model);
            }
            #endregion
        }

        /// <summary>
        /// 스킬 데이터 가져오기
        /// </summary>
        /// <param name="skillId"></param>
        /// <returns></returns>
        public static Skill GetSkill(int skillId)
        {
            Skill skill;

            // Unknown ids return null, so callers that read SkillData right away need the id to be
            // present.
            if (allSkillLsit.TryGetValue(skillId, out skill))
            {
                return skill;
            }

            return null;
        }


    }
}
