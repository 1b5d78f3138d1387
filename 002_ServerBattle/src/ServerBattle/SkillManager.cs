/*
 * Holds one skill set as private Skill copies keyed by skill id, plus a single animation lock
 * shared by all of them. Skills enter through BingSkillList and are swapped by ChangeAllSkillList
 * or ChangeSkillList, which keep each replaced skill's level and last cast time. Before a cast a
 * caller can test CheckPlayAnimTime and CheckCoolTime, then record the cast with SetLastAnimTime
 * and SetLastCastTime.
 */
using System;
using System.Collections.Generic;
using Util;
using System.Diagnostics;

using Stopwatch = System.Diagnostics.Stopwatch;

namespace ServerBattle
{
    public class SkillManager
    {
        //기본 스킬 리스트
        private Dictionary<int, Skill> skillList = new Dictionary<int, Skill>();
        public Dictionary<int, Skill> SkillList
        {
            get { return skillList; }
        }

        //과도한 스킬 사용을 방지함.
        private DateTime lastAnimTime = DateTime.MinValue;
        public DateTime LastAnimTime
        {
            get { return lastAnimTime; }
        }

        private float playAnimTime;
        public float PlayAnimTime
        {
            get { return playAnimTime; }
        }
        /// <summary>
        /// 스킬 객체 추가하기
        /// (각종 데이터에 숨어있는 스킬값을 스킬 리스트에 넣기 함수)
        /// </summary>
        /// <param name="skillId"></param>
        /// <param name="cdTime">서버 시간 넣기</param>
        public void BingSkillList(int skillId, int level, DateTime cdTime)
        {
            // The library skill must exist, since its SkillData is read at once. The new Skill
            // built from it keeps its own level and cast time apart from the shared instance, and
            // any entry already under this id is replaced. A cdTime of DateTime.MinValue is
            // stamped as now by SetLastCastTime.
            Skill skill = SkillLibrary.GetSkill(skillId);
            this.skillList[skillId] = new Skill(skill.SkillData);

            this.skillList[skillId].SetSkillLevel(level);
            this.skillList[skillId].SetLastCastTime(cdTime);
        }
        #region
        /// <summary>
        /// 스킬 변경하기
        /// </summary>
        /// <param name="skillIds"></param>
        public void ChangeAllSkillList(List<int> skillIds)
        {
            Dictionary<int, Skill> tmpList = new Dictionary<int, Skill>();

            // The old dictionary is kept in tmpList and a new one is filled, so the loop never
            // edits the collection it enumerates.
            tmpList = SkillList;

            skillList = new Dictionary<int, Skill>();

            int count = 0;
            // The first skillIds.Count entries, in the dictionary's enumeration order, are
            // replaced by the listed ids in turn, each keeping the old level and last cast time.
            // Surplus ids are ignored and later entries are kept as they were. Add throws if a new
            // id matches a key already placed.
            foreach (var pair in tmpList)
            {
                if (count < skillIds.Count)
                {
                    Skill tmpSkill = new Skill(SkillLibrary.GetSkill(skillIds[count]).SkillData);
                    tmpSkill.SetSkillLevel(pair.Value.Level);
                    tmpSkill.SetLastCastTime(pair.Value.LastCastTime);
                    skillList.Add(skillIds[count], tmpSkill);
                }
                else
                {
                    skillList.Add(pair.Key, pair.Value);
                }
                count++;
            }
        }

        public void ChangeSkillList(int skillId, int changeSkillId)
        {
            Dictionary<int, Skill> tmpList = new Dictionary<int, Skill>();

            tmpList = SkillList;

            skillList = new Dictionary<int, Skill>();

            foreach (var pair in tmpList)
            {
                // Only the entry keyed skillId is rebuilt under changeSkillId; if skillId is
                // absent the list comes back unchanged, and if changeSkillId is already another
                // key, Add throws.
                if (pair.Key == skillId)
                {
                    Skill tmpSkill = new Skill(SkillLibrary.GetSkill(changeSkillId).SkillData);
                    tmpSkill.SetSkillLevel(pair.Value.Level);
                    tmpSkill.SetLastCastTime(pair.Value.LastCastTime);
                    skillList.Add(changeSkillId, tmpSkill);
                }
                else
                {
                    skillList.Add(pair.Key, pair.Value);
                }
            }
        }
        #endregion
        #region 스킬 사용 제어
        public bool CheckPlayAnimTime()
        {
            if (PlayAnimTime > 0)
            {
                // A cast is allowed 0.2 seconds before the recorded animation ends; with
                // PlayAnimTime 1.0, 0.7 seconds gives -0.1 and false, while 0.8 seconds gives 0
                // and true.
                if ((DateTime.Now - lastAnimTime).TotalSeconds - PlayAnimTime + 0.2 < 0)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 여러개 스킬사용 컨트롤
        /// </summary>
        /// <param name="playAnimTime"></param>
        public void SetLastAnimTime(float playAnimTime)
        {
            // Zero or negative durations leave both the timestamp and the previous duration as
            // they were.
            if (playAnimTime > 0)
            {
                lastAnimTime = DateTime.Now;
                this.playAnimTime = playAnimTime;
            }
        }
        /// <summary>
        /// 스킬 사용시 체크
        /// </summary>
        /// <param name="skillID"></param>
        /// <returns></returns>
        public bool CheckCoolTime(int skillID)
        {
            // Throws KeyNotFoundException for an id not in the list; it uses Skill.CheckCD, so a
            // passing check also restarts that skill's cooldown timer.
            return skillList[skillID].CheckCD();
        }
        /// <summary>
        /// 이걸 Default값으로 넣음.
        /// </summary>
        /// <param name="skillID"></param>
        public void SetLastCastTime(int skillID)
        {
            // Stamps the current time, which is what Skill.CheckCoolTime measures from.
            skillList[skillID].SetLastCastTime();
        }

        #endregion
    }
}
