/*
 * Keeps the local player's battle bookkeeping as static members of PLAYER: revive timing and
 * limits for the current zone, reward parsing from table strings, victory and star condition
 * lists, target searching, and the skill tables used in normal and PVP play. Reward and condition
 * strings are split on '|' into entries and on ':' into fields, and the numeric IDs are then
 * looked up in DataListManager tables such as Currencies, Card, Pet and Skill. Each skill is held
 * twice, in a slot-indexed array and in a dictionary keyed by skill ID, and both point at the same
 * SkillInfo objects, so they must be changed together. The search helpers fill PanTargetList,
 * which the 'This' branch of SendSkill sends and which SendSkill clears at its end.
 * UpdateReviveInfo must run once the zone is known and before the revive properties are read,
 * since they all read reviveData.
 */
using System;
using System.Collections.Generic;
using DataProperty;
using Util;
using LitJson;
using UnityEngine;
using System.Linq;
using System.Text;
using System.Xml.XPath;
using Message.Server.Game.Protocol.ZC;
using System.Collections;
using Share;

public static partial class PLAYER
{
    #region 复活相关

    /// <summary>
    /// Resets the revive counter to zero and picks the Revive row for the current map. The Zone row
    /// for MapManager's zoneID names a revive type in its Revive column, and that number is the ID
    /// of the Revive row stored in reviveData. ReviveSeconds, ExceededLimit, ReviveCost and
    /// IsBossDungeon all read that row.
    /// </summary>
    public static void UpdateReviveInfo()
    {
        curReviveTimes = 0;
        var zoneData = DataListManager.inst.GetData("Zone", Singleton<MapManager>.inst.zoneID);
        int reviveType = zoneData.GetInt("Revive");
        reviveData = DataListManager.inst.GetData("Revive", reviveType);
    }

    /// <summary>
    /// Seconds to wait before the next revive, read from the '|' separated Time column. A single
    /// value applies to every revive. Otherwise curReviveTimes picks the entry and is clamped to
    /// the last one: with Time '5|10|20' and curReviveTimes 4, the index clamps to 2 and the result
    /// is 20.
    /// </summary>
    public static int ReviveSeconds
    { 
        get 
        {
            string[] strs = reviveData.GetString("Time").Split('|');

            if (strs.Length == 1)
                return strs[0].ToInt();

            int index = curReviveTimes;
            index = Mathf.Clamp(index, 0, strs.Length - 1);
            return strs[index].ToInt();
        }
    }

    /// <summary>
    /// True once curReviveTimes has reached the Limit column. With Limit 3, the counts 0, 1 and 2
    /// are allowed and a count of 3 returns true. A Limit of 0 makes it true as soon as
    /// UpdateReviveInfo has reset the counter.
    /// </summary>
    public static bool ExceededLimit
    {
        get
        {
            if (curReviveTimes >= reviveData.GetInt("Limit"))
                return true;
            return false;
        }
    }

    public static int ReviveCost { get { return reviveData.GetInt("Cost"); } }
    /// <summary>
    /// Compares the loaded Revive row's ID with 6, not the zone ID, so it only gives a meaningful
    /// answer after UpdateReviveInfo has run.
    /// </summary>
    public static bool IsBossDungeon { get { return reviveData.ID == 6; } }

    #endregion

    #region 奖励相关

    /// <summary>
    /// Builds display info for a reward given as an ID string and a fixed amount. A 'JOB'
    /// placeholder is replaced by the current actor's JobItemId padded to two digits, so 'JOB001'
    /// with job item 3 becomes '03001' and parses to 3001. IDs below EmptySkill take their atlas
    /// and icon from Currencies. The listed currency IDs return at once with their type. IDs from
    /// 30000 up are looked up in Card and then in Pet. Any other ID, or an item found in neither
    /// table, returns null.
    /// </summary>
    public static RewardInfo ParseReward(string ID, int num)
    {
        RewardInfo rewardInfo = new RewardInfo();
        rewardInfo.Num = num.ToString();
        int result = 0;
        if (ID.Contains("JOB"))
        {
            string idAdd = string.Empty;
            int jobIndex = CurrentActor.jobData.GetInt("JobItemId");
            if (jobIndex < 10) idAdd = "0" + jobIndex;
            else idAdd = jobIndex.ToString();
            ID = ID.Replace("JOB", idAdd);
        }
        // The parse comes after the replacement so the tables see the job-specific ID. Leading
        // zeros are lost in the number but kept in the string stored in rewardInfo.ID. A
        // non-numeric ID makes int.Parse throw.
        result = int.Parse(ID);

        // Only IDs below EmptySkill are looked up as currencies. If the Currencies row is missing,
        // atlas and icon stay unset, but the switch below can still assign a type.
        if (result < EmptySkill)
        {
            rewardInfo.ID = ID;
            var itemData = DataListManager.inst.GetData("Currencies", result);
            if (itemData != null)
            {
                rewardInfo.AtlasName = itemData.GetString("atlas");
                rewardInfo.Icon = itemData.GetString("icon");
            }
        }
        // Each listed ID returns here with its type and any icon set above. An unlisted ID falls
        // through to the item check.
        switch (result)
        {
            case 1:
                rewardInfo.Type = RewardInfo.RewardType.EXP;
                return rewardInfo;
            case 2:
                rewardInfo.Type = RewardInfo.RewardType.PHYSICAL;
                return rewardInfo;
            case 3:
                rewardInfo.Type = RewardInfo.RewardType.GOLD;
                return rewardInfo;
            case 4:
                rewardInfo.Type = RewardInfo.RewardType.DIAMOND;
                return rewardInfo;
            case 5:
                rewardInfo.Type = RewardInfo.RewardType.PRESTIGE;
                return rewardInfo;
            case 6:
                rewardInfo.Type = RewardInfo.RewardType.VIRTUE;
                return rewardInfo;
            case 7:
                rewardInfo.Type = RewardInfo.RewardType.WISDOM;
                return rewardInfo;
            case 36:
                rewardInfo.Type = RewardInfo.RewardType.WONDERLAND_COIN;
                return rewardInfo;
            case 37:
                rewardInfo.Type = RewardInfo.RewardType.JJC_COIN;
                return rewardInfo;
            case 14:
                rewardInfo.Type = RewardInfo.RewardType.FASHION;
                return rewardInfo;
            case 38:
                rewardInfo.Type = RewardInfo.RewardType.CAMP_COIN;
                return rewardInfo;
        }

        // Card rows are tried first. Only when no Card row exists is the ID treated as a pet, and
        // the Pet table uses AtlasName and IconName columns instead of the icon column.
        if (IsItem(result))
        {
            rewardInfo.Type = RewardInfo.RewardType.ITEM;
            Data data;
            data = DataListManager.inst.GetData("Card", result);
            rewardInfo.ID = ID;
            if (data == null)
            {
                rewardInfo.Type = RewardInfo.RewardType.PET;
                data = DataListManager.inst.GetData("Pet", result);

                if (data == null) return null;
                rewardInfo.AtlasName = data.GetString("AtlasName");
                rewardInfo.Icon = data.GetString("IconName");
                rewardInfo.DataInfo = data;

                if (data.GetInt("SubType") == (int)ITEM_SUBTYPE.PET_CHIP)
                {
                    rewardInfo.isPiece = true;
                }
                return rewardInfo;
            }

            rewardInfo.AtlasName = data.GetString("AtlasName");
            rewardInfo.Icon = data.GetString("icon");
            rewardInfo.DataInfo = data;
            // A Card counts as a piece only when its Type is PIECE and its ItemType is
            // PIECE_TO_EQUIP. If either check fails, isPiece is left unset.
            if (data.GetInt("Type") == (int)ITEM_TYPE.PIECE && data.GetInt("ItemType") == (int)ITEM_SUBTYPE.PIECE_TO_EQUIP)
            {
                rewardInfo.isPiece = true;
            }
            return rewardInfo;
        }

        return null;
    }

    /// <summary>
    /// Parses a drop entry of the form 'ID:DropType:MinNum:MaxNum:Ratio'. Empty fields are dropped
    /// before indexing, so an empty field shifts the later ones left, and fewer than five fields
    /// throws IndexOutOfRangeException. Unlike the other overload, a 'JOB' ID is not resolved. It
    /// is marked EQUIP, skips both the switch and the table lookups, and keeps its raw ID. Num is
    /// the average of MinNum and MaxNum, rounded down.
    /// </summary>
    public static RewardInfo ParseReward(string str)
    {
        RewardInfo rewardInfo = new RewardInfo();
        string[] strs = str.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
        rewardInfo.ID = strs[0];
        rewardInfo.DropType = strs[1].ToInt();
        rewardInfo.MinNum = strs[2].ToInt();
        rewardInfo.MaxNum = strs[3].ToInt();
        rewardInfo.Ratio = strs[4].ToInt();

        int result = 0;
        if (rewardInfo.ID.Contains("JOB"))
        {
            rewardInfo.Type = RewardInfo.RewardType.EQUIP;
        }
        else
        {
            // result is parsed only for IDs without 'JOB'. For JOB entries it stays 0.
            result = int.Parse(rewardInfo.ID);
        }

        if (rewardInfo.Type != RewardInfo.RewardType.EQUIP)
        {
            // A matching currency breaks out of the switch here instead of returning, so execution
            // still reaches the Num calculation. On this path, currency entries get no atlas or
            // icon.
            switch (result)
            {
                case 1:
                    rewardInfo.Type = RewardInfo.RewardType.EXP;
                    break;
                case 2:
                    rewardInfo.Type = RewardInfo.RewardType.PHYSICAL;
                    break;
                case 3:
                    rewardInfo.Type = RewardInfo.RewardType.GOLD;
                    break;
                case 4:
                    rewardInfo.Type = RewardInfo.RewardType.DIAMOND;
                    break;
                case 5:
                    rewardInfo.Type = RewardInfo.RewardType.PRESTIGE;
                    break;
                case 6:
                    rewardInfo.Type = RewardInfo.RewardType.VIRTUE;
                    break;
                case 7:
                    rewardInfo.Type = RewardInfo.RewardType.WISDOM;
                    break;
                case 14:
                    rewardInfo.Type = RewardInfo.RewardType.FASHION;
                    break;
                case 36:
                    rewardInfo.Type = RewardInfo.RewardType.WONDERLAND_COIN;
                    break;
                case 37:
                    rewardInfo.Type = RewardInfo.RewardType.JJC_COIN;
                    break;
                case 38:
                    rewardInfo.Type = RewardInfo.RewardType.CAMP_COIN;
                    break;
            }

            if (IsItem(result))
            {
                rewardInfo.Type = RewardInfo.RewardType.ITEM;
                // This lookup passes the ID string, while the other overload passes the parsed
                // int.
                var data = DataListManager.inst.GetData("Card", rewardInfo.ID);
                
                if (data == null)
                {
                    rewardInfo.Type = RewardInfo.RewardType.PET;
                    // A pet reward may also be in the PetMounts table, which is tried after Pet.
                    // If Card, Pet and PetMounts all miss, the whole entry yields null.
                    data = DataListManager.inst.GetData("Pet", rewardInfo.ID);
                    if (data == null)
                    {
                        data = DataListManager.inst.GetData("PetMounts", rewardInfo.ID);
                    }

                    if (data == null) return null;
                    rewardInfo.AtlasName = data.GetString("AtlasName");
                    rewardInfo.Icon = data.GetString("IconName");
                    rewardInfo.DataInfo = data;
                    if (data.GetInt("SubType") == (int)ITEM_SUBTYPE.PET_CHIP)
                    {
                        rewardInfo.isPiece = true;
                    }
                    // Pet entries return here, before the final step, so their Num is not filled
                    // in from MinNum and MaxNum.
                    return rewardInfo;
                }

                rewardInfo.AtlasName = data.GetString("AtlasName");
                rewardInfo.Icon = data.GetString("icon");
                if (data.GetInt("Type") == (int)ITEM_TYPE.PIECE && data.GetInt("ItemType") == (int)ITEM_SUBTYPE.PIECE_TO_EQUIP)
                {
                    rewardInfo.isPiece = true;
                }
                rewardInfo.DataInfo = data;
            }
        }
        // Halving with a right shift rounds down: MinNum 3 and MaxNum 8 give 11 >> 1 = 5, and 1
        // and 2 give 1.
        rewardInfo.Num = ((rewardInfo.MinNum + rewardInfo.MaxNum) >> 1).ToString();
        return rewardInfo;
    }

    /// <summary>
    /// Clears the caller's list and refills it with the raw '|' separated entries from the named
    /// column, one string per reward. Empty pieces, such as the one after a trailing '|', are
    /// skipped. The entries are not parsed.
    /// </summary>
    public static void GetRewardList(List<string> list, Data data, string keyWord)
    {
        list.Clear();
        string rewardStr = data.GetString(keyWord);
        string[] rewards = rewardStr.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string s in rewards)
        {
            list.Add(s);
        }
    }

    /// <summary>
    /// Any ID of 30000 or more counts as an item, so both ParseReward overloads send it on to the
    /// Card and Pet lookups.
    /// </summary>
    public static bool IsItem(int id)
    {
        if (id >= 30000)
            return true;

        return false;
    }
    /// <summary>
    /// Applies the same 'JOB' substitution as the first ParseReward overload. JobItemId 7 turns
    /// 'JOB100' into '07100', and 12 gives '12100'. Every occurrence of 'JOB' is replaced.
    /// </summary>
    public static string ParseCardIDByJob(string id)
    {
        string idAdd = string.Empty;
        int jobIndex = CurrentActor.jobData.GetInt("JobItemId");
        if (jobIndex < 10) idAdd = "0" + jobIndex;
        else idAdd = jobIndex.ToString();
        id = id.Replace("JOB", idAdd);
        return id;
    }

    #endregion

    #region 胜利标准列表

    /// <summary>
    /// Appends to conditionList without clearing it. keyWord, when given, is the raw condition
    /// string itself, not a column name. Otherwise the VictCond column is used. Each '|' entry is
    /// 'Type:Name:Param' with an optional fourth time field: '2:Boss:1:90' gives Param 1, Time 90
    /// and LimitTime true, while '2:Boss:1' gives LimitTime false. An entry with fewer than three
    /// non-empty fields throws.
    /// </summary>
    public static void GetVicitoryContitionList(List<VictoryCondition> conditionList, Data data, string keyWord = null)
    {
        string condition;
        if (keyWord == null)
            condition = data.GetString("VictCond");
        else
            condition = keyWord;

        string[] conditions = condition.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string c in conditions)
        {
            string[] cs = c.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
            VictoryCondition vc = new VictoryCondition();
            vc.Type = (VictoryConditionType)cs[0].ToInt();
            vc.Name = cs[1];
            vc.Param = cs[2].ToFloat();
            if (cs.Length > 3)
            {
                vc.Time = cs[3].ToFloat();
                vc.LimitTime = true;
            }
            else
                vc.LimitTime = false;
            conditionList.Add(vc);
        }
    }

    /// <summary>
    /// Sets each star condition's Passed flag from a string of flag characters. Character i applies
    /// to the condition whose IndexInXML is i - 1, so the first character is never used as a flag.
    /// With '0101', the conditions with IndexInXML 0, 1 and 2 become true, false and true. Any
    /// character other than '1' means false. A condition with no matching character keeps its old
    /// value, and a null string changes nothing.
    /// </summary>
    public static void UpdateStarConditionStatus(List<StarCondition> list, string starCondition)
    {
        if (starCondition != null)
        {
            char[] arr = starCondition.ToArray();
            for (int i = 0; i < arr.Length; i++)
            {
                foreach (StarCondition sc in list)
                {
                    if (i == (sc.IndexInXML + 1))
                    {
                        if (arr[i] == '1')
                        {
                            sc.Passed = true;
                        }
                        else
                        {
                            sc.Passed = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Appends one StarCondition per '|' entry of the ScoringRuleID column, or of keyWord when it
    /// is given. Each entry is 'Type:Num:Icon'. IndexInXML numbers the entries from 0 in order, and
    /// that is the position UpdateStarConditionStatus matches against. The list is not cleared, and
    /// the numbering restarts at 0 on every call whatever the list already holds.
    /// </summary>
    public static void GetStarConditionList(List<StarCondition> list, Data data, string keyWord = null)
    {
        string starCondition;
        if (keyWord == null)
            starCondition = data.GetString("ScoringRuleID");
        else
            starCondition = keyWord;

        string[] conditions = starCondition.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
        int index = 0;
        foreach (string c in conditions)
        {
            string[] cs = c.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
            StarCondition sc = new StarCondition();
            sc.Type = (StarConditionType)cs[0].ToInt();
            sc.Num = cs[1].ToFloat();
            sc.Icon = cs[2];
            sc.IndexInXML = index++;
            list.Add(sc);
        }
    }

    #endregion

    #region 寻找怪物

    //PUBLIC
    public static int selectSkill { get; set; }

    public static int TargetEquipSlot { get { return mTargetEquipSlot; } set { mTargetEquipSlot = value; } }

    /// <summary>
    /// Returns the live dictionary, not a copy, so any change a caller makes alters the player's
    /// skill table.
    /// </summary>
    public static Dictionary<int, Share.SkillInfo> GetBasickSkills()
    {
        return mBasicSkills;
    }

    /// <summary>
    /// Stops the automatic walk-to-target search and sets Search.skillType to -1, but only for the
    /// local player's actor.
    /// </summary>
    public static void DisableSearchMonster(Actor actor)
    {
        if (actor.IsMyActor)
        {
            Search.searchMonster = false;
            Search.skillType = -1;
        }
    }

    /// <summary>
    /// Coroutine that waits delayTime seconds, stores the skill id on the attacker and then plays
    /// the skill. For the local player it first clears isSkillStart, calls Panel_Attack's
    /// SetEquipSlotSkillIsCooltime for the skill, and reads the skill row from the Skill table.
    /// Other actors get their row through GetSkillData. It only runs when started with
    /// StartCoroutine.
    /// </summary>
    public static IEnumerator StartChargeSkill(float delayTime, Actor actorAttacker,
        Message.Server.Game.Protocol.ZC.PKS_ZC_CHARACTER_SKILL msg)
    {
        yield return new WaitForSeconds(delayTime);
        actorAttacker.skill_id = msg.skill_id;

        if (actorAttacker == CurrentActor)
        {
            Share.SkillInfo skillInfo;
            DataProperty.Data skillData;
            NET.GAME_RES.GetSkillInfoAndData(msg, out skillInfo, out skillData);

            actorAttacker.isSkillStart = false;
            UI.GetPanel<Panel_Attack>().SetEquipSlotSkillIsCooltime(skillInfo.skillID);

            NET.GAME_RES.ChangeToPlaySkill(actorAttacker, DataListManager.inst.GetData("Skill", msg.skill_id), msg);
        }
        else
        {
            NET.GAME_RES.ChangeToPlaySkill(actorAttacker, NET.GAME_RES.GetSkillData(msg.skill_id), msg);
        }
    }

    /// <summary>
    /// Runs the walk-then-cast step for the local actor while Search.searchMonster is set, and does
    /// nothing until the actor's isSkillStand flag is set. If the current target is missing, dead
    /// or a trigger, it picks a new one and sends a move toward it. Once the target is within the
    /// selected skill's CastRange, it clears the search flag and sends selectSkill, so the skill is
    /// sent once per search.
    /// </summary>
    public static void CheckSearchMonster(Actor actor)
    {
        if (actor.IsMyActor)
        {
            if (Search.searchMonster == true)
            {
                if (!CurrentActor.isSkillStand)
                    return;

                Actor tempactor = null;
                DataProperty.Data skillData = DataProperty.DataListManager.inst.GetData("Skill", selectSkill);
                if (CurrentActor.TargetActor == null || CurrentActor.TargetActor.IsDead ||
                    CurrentActor.TargetActor.Info.IsTrigger)
                {
                    // Searches with a range of 10, which SkillSearchEnemy trims to 9.5. If nothing
                    // is found it returns without moving, and since searchMonster stays set, the
                    // next call searches again.
                    SkillSearchEnemy(out tempactor, skillData.GetInt("Pan"), 10);
                    if (tempactor == null)
                    {
                        return;
                    }
                    CurrentActor.SetTarget(tempactor.Info);
                    NET.GAME_REQ.Move(CurrentActor.TargetActor.View_Pos);
                    IsFindPathInClient = true;
                }
                // This check also runs right after a new target is picked, so a target that is
                // already in range gets the skill on the same call.
                if (Singleton<CharacterManager>.inst.IsDistanceInRange(CurrentActor, CurrentActor.TargetActor,
                                                                       skillData.GetFloat("CastRange")))
                {
                    lastSelectedActor = CurrentActor.TargetActor;
                    Search.searchMonster = false;
                    SendSkill(selectSkill);
                }
            }
        }
    }

    #endregion

    #region 技能列表

    /// <summary>
    /// There is no bounds check: index must be inside mBaseSkillInfo, and the slot may hold null.
    /// </summary>
    public static Share.SkillInfo GetBasicSkillInfoBySlot(int index)
    {
        return mBaseSkillInfo[index];
    }

    /// <summary>
    /// 清除玩家技能存储.
    /// </summary>
    public static void ClearSkillList()
    {
        mBasicSkills.Clear();
    }

    /// <summary>
    /// 清除PVP玩家技能存储.
    /// </summary>
    public static void ClearSkillListPVP()
    {
        mBasicSkillsPVP.Clear();
    }

    /// <summary>
    /// 设置目标槽位的技能.
    /// </summary>
    /// <param name="slotID">目标技能槽位序号.</param>
    /// <param name="skill">目标技能.</param>
    public static void SetSkillBySlot(int slotID, Share.SkillInfo skill, int originID = -1)
    {
        // Writes the slot and points the ID dictionary at the same object. When originID is given,
        // that ID is removed after the new skill has been stored, so passing the new skill's own
        // ID as originID would delete the entry just added.
        mBaseSkillInfo[slotID] = skill;
        if (mBasicSkills.ContainsKey(skill.skillID))
        {
            mBasicSkills[skill.skillID] = mBaseSkillInfo[slotID];
        }
        else
        {
            mBasicSkills.Add(skill.skillID, mBaseSkillInfo[slotID]);
        }

        if (originID != -1)
        {
            mBasicSkills.Remove(originID);
        }
    }

    /// <summary>
    /// 根据槽位获取PVP模式的技能.
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static Share.SkillInfo GetBasicSkillInfoBySlotPVP(int index)
    {
        return mBaseSkillInfoPVP[index];
    }

    /// <summary>
    /// 根据技能ID获取技能.
    /// </summary>
    /// <param name="skillID">技能序号.</param>
    /// <returns></returns>
    public static Share.SkillInfo GetBasicSkillInfoBySkillID(int skillID)
    {
        // Throws KeyNotFoundException for an ID that is not in the table. CheckSkillEquipped uses
        // ContainsKey for that case.
        return mBasicSkills[skillID];
    }

    /// <summary>
    /// 根据技能ID获取PVP模式的技能.
    /// </summary>
    /// <param name="skillID"></param>
    /// <returns></returns>
    public static Share.SkillInfo GetBasicSkillInfoBySkillIDPVP(int skillID)
    {
        // Same lookup on the PVP table, and it throws the same way for an unknown ID.
        return mBasicSkillsPVP[skillID];
    }

    /// <summary>
    /// 获取玩家技能数目.
    /// </summary>
    /// <returns>玩家技能数目.</returns>
    public static int GetBasicSkillsCnt()
    {
        // Returns the number of dictionary entries, so slots that hold null are not counted.
        if (mBaseSkillInfo != null)
            return mBasicSkills.Count;
        else
            return 0;
    }

    /// <summary>
    /// 获取PVP模式技能数目.
    /// </summary>
    /// <returns></returns>
    public static int GetBasicSkillsCntPVP()
    {
        if (mBaseSkillInfoPVP != null)
            return mBasicSkillsPVP.Count;
        else
            return 0;
    }

    /// <summary>
    /// 根据玩家状态 判断技能是否解锁.
    /// </summary>
    /// <param name="info"></param>
    /// <param name="jobData"></param>
    /// <param name="limitID"></param>
    /// <returns></returns>
    public static bool CheckSkillUnlock(Actor_Info info, DataProperty.Data jobData, int limitID)
    {
        // All four thresholds from the Limit row must be met. The actor's level must be at least
        // level, the job row's Level at least joblevel, and the VIP stat at least vip. The current
        // main quest ID must be strictly greater than task, so with task 100, being on main quest
        // 100 still keeps the skill locked.
        DataProperty.Data limitData = DataProperty.DataListManager.inst.GetData("Limit", limitID);
        int level = limitData.GetInt("level");
        int jobLevel = limitData.GetInt("joblevel");
        int task = limitData.GetInt("task");
        int vip = limitData.GetInt("vip");

        bool isUnlock = true;

        if (info.level < level)
            isUnlock = false;

        if (jobData.GetInt("Level") < jobLevel)
            isUnlock = false;

        if (QuestManager.curMainQuest.ID <= task)
            isUnlock = false;

        if (info.stat["VIP"] < vip)
            isUnlock = false;
        
        return isUnlock;
    }

    /// <summary>
    /// 向服务端请求技能升级.
    /// </summary>
    /// <param name="skillID"></param>
    public static void RequestSkillLevelUp(int skillID, LevelUpCB callBack)
    {
        // Calls UI.Wait(true) and stores the callback for OnSkillLevelUp before sending the
        // request. A second request sent before the reply replaces the stored callback.
        UI.Wait(true);
        SkillLevelUpCB = callBack;
        NET.GAME_REQ.Request_SkillUpgrade(skillID);
    }

    /// <summary>
    /// 调用已成功升级技能.
    /// </summary>
    public static void OnSkillLevelUp()
    {
        // Does nothing when no callback has been stored. The callback is kept after it runs, so a
        // later call runs it again.
        if (SkillLevelUpCB != null) SkillLevelUpCB();
    }

    /// <summary>
    /// 根据服务器发送的技能列表清除并载入一份新的技能列表.
    /// </summary>
    /// <param name="s"></param>
    public static void UpdateBasicSkillList(List<Share.SkillInfo> list)
    {
        // Rebuilds both views from the server list. Slot i gets list[i] or null, and every
        // non-null skill is added to the dictionary under its skillID. Each skill starts locked
        // with UnLockLevel copied from OpenLevel, and only UpdateBasicSkillLockStatus unlocks it.
        // Slots beyond list.Count are left as they were, and a duplicate skillID in the list makes
        // Dictionary.Add throw.
        mBasicSkills.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] == null)
            {
                mBaseSkillInfo[i] = null;
                continue;
            }
            else
            {
                mBaseSkillInfo[i] = list[i];
                mBaseSkillInfo[i].UnLockLevel = (int)list[i].OpenLevel;
                mBaseSkillInfo[i].IsLocked = true;
                mBasicSkills.Add(list[i].skillID, mBaseSkillInfo[i]);
            }
        }
    }

    /// <summary>
    /// 获取玩家技能解锁数目.
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static int GetBasicUnlockCnt(int actorLevel, int jobLevel)
    {
        // Counts slots from 0 up to the dictionary's size whose OpenLevel is at most actorLevel.
        // The loop bound is the dictionary count, but the index is used as a slot position.
        int cnt = 0; 
        for (int i = 0; i < mBasicSkills.Count; i++)
        {
            if (actorLevel >= GetBasicSkillUnlockLevel(i))
                cnt++;
        }

        return cnt;
    }

    /// <summary>
    /// 获取指定技能序号的解锁等级.
    /// </summary>
    /// <param name="skillIndex">Skill index.</param>
    /// <returns>Skill unlock level.</returns>
    public static int GetBasicSkillUnlockLevel(int skillIndex)
    {
       // Reads OpenLevel rather than UnLockLevel, and a slot holding null throws here.
       return (int)mBaseSkillInfo[skillIndex].OpenLevel;
    }

    /// <summary>
    /// 更新技能解锁状态.
    /// </summary>
    /// <param name="actorLevel"></param>
    public static void UpdateBasicSkillLockStatus(int actorLevel, int type = 0)
    {
        // Unlocks each filled slot whose UnLockLevel has been reached and locks again any slot
        // above actorLevel. With type 1 a still-locked skill, or with type 2 an ultimate skill,
        // opens Panel_SkillUnLock for it instead of unlocking it, so its flag stays as it was.
        // With type 0 every reached skill simply unlocks. Afterwards Panel_Attack is invalidated
        // and StrongerManager updates its skill info.
        for (int i = 0; i < mBaseSkillInfo.Length; i++)
        {
            if (mBaseSkillInfo[i] == null)
                continue;
			// The bound is inclusive: with actorLevel 20, a skill with UnLockLevel 20 is reached,
			// and one with 21 is set locked.
			if( actorLevel >= mBaseSkillInfo[i].UnLockLevel)
			{
				if(type== 1 && mBaseSkillInfo[i].IsLocked
				   || type== 2 && mBaseSkillInfo[i].IsUltimate)
				{
					Panel_SkillUnLock panelSkillUnLock = UI.GetPanel<Panel_SkillUnLock>();
					panelSkillUnLock.Init(mBaseSkillInfo[i]);
					panelSkillUnLock.SetVisible(true);
				}
				else 
				{
					mBaseSkillInfo[i].IsLocked = false;
				}
			}
			else
			{
				mBaseSkillInfo[i].IsLocked = true;
			}
			
		}
        UI.GetPanel<Panel_Attack>().Invalidate();

        StrongerManager.Inst.UpdateSkillInfo();
    }

    public static void UpdateBasicSkillLockStatusPVP(int actorLevel)
    {
        // Only unlocks and never locks again, comparing against OpenLevel. It visits slots from 0
        // up to the PVP dictionary's count.
        for (int i = 0; i < mBasicSkillsPVP.Count; i++)
        {
            if (actorLevel >= (int)mBaseSkillInfoPVP[i].OpenLevel)
            {
                mBaseSkillInfoPVP[i].IsLocked = false;
            }
        }
    }

    /// <summary>
    /// 根据技能序号设置技能装备的槽位
    /// </summary>
    /// <param name="skillID">技能序号.</param>
    /// <param name="slot">当前要装备的槽位.</param>
    static void SetBasicSkillEquippedSlotBySkillIDPVP(int skillID, int slot)
    {
        // Throws if skillID is not in the PVP table. The public wrapper only filters out
        // empty-skill IDs before calling this.
        mBasicSkillsPVP[skillID].Slot = slot;
    }

    public static void SetSkillEquippedSlotBySkillIDPVP(int skillID, int equippedSlot)
    {
        // Empty-skill placeholders are ignored here, so they are never given a slot in the PVP
        // table.
        if (IsEmptySkillIDPVP(skillID))
        {
            return;
        }
        SetBasicSkillEquippedSlotBySkillIDPVP(skillID, equippedSlot);
    }

    /// <summary>
    /// 针对拥有的skill，需要统一添加或删除，不允许直接增删.
    /// </summary>

    public static Share.SkillInfo GetEquippedSkill(int EquippedSlot)
    {
        // Scans every skill instead of stopping at the first match, so if two skills share the
        // slot, the one enumerated last wins. Dictionary enumeration order is not defined by the
        // type. A null result means nothing is in that slot.
        Share.SkillInfo res = null;
        Share.SkillInfo value;
        Dictionary<int, Share.SkillInfo>.ValueCollection skills = mBasicSkills.Values;
        foreach (var skill in skills)
        {
            value = skill;

            if (value.Slot == EquippedSlot)
            {
                res = value;
            }
        }

        return res;
    }

    public static Share.SkillInfo GetEquippedSkillPVP(int EquippedSlot)
    {
        // Same last-match scan over the PVP table.
        Share.SkillInfo res = null;
        Share.SkillInfo value;
        Dictionary<int, Share.SkillInfo>.ValueCollection skills = mBasicSkillsPVP.Values;
        foreach (var skill in skills)
        {
            value = skill;
            if (value.Slot == EquippedSlot)
            {
                res = value;
            }
        }

        return res;
    }

    public static List<Share.SkillInfo> GetSkill(List<int> s = null)
    {
        // With a list of IDs, it replaces the cached PVP skills with new SkillInfo objects built
        // from the first three IDs, and fewer than three IDs throws. Without a list, it returns
        // the cache as it is. The returned list is the shared cache, so a later call with IDs
        // changes what earlier callers hold.
        if (s != null)
        {
            mPVPSkills.Clear();
            for (int i = 0; i < 3; i++)
            {
                mPVPSkills.Add(new Share.SkillInfo(s[i], 1, -1, -1));
            }
        }
        return mPVPSkills;
    }

    #endregion

    #region 空技能逻辑

    public static void UpdateEmptySkillList(Data data)
    {
        // Rebuilds the empty-skill map from the columns EmptySkill1 to EmptySkillN, where N is
        // MaxEmptySkill, and key i holds column EmptySkill(i+1). With MaxEmptySkill 0 the map
        // stays empty, and GetEmptySkillID then falls back to EmptySkill.
        mEmptySkillList.Clear();
        int maxCnt = data.GetInt("MaxEmptySkill");
        for (int i = 0; i < maxCnt; i++)
        {
            mEmptySkillList.Add(i, data.GetInt("EmptySkill" + (i + 1)));
        }
    }

    private static void UpdateEmptySkillListPVP(Data data)
    {
        // PVP copy of the same rebuild, reading the same column names into the PVP map.
        mEmptySkillListPVP.Clear();
        int maxCnt = data.GetInt("MaxEmptySkill");
        for (int i = 0; i < maxCnt; i++)
        {
            mEmptySkillListPVP.Add(i, data.GetInt("EmptySkill" + (i + 1)));
        }
    }

    public static int GetEmptySkillID()
    {
        // Key 0, the first configured empty skill, is the default, and EmptySkill is used when
        // none are configured.
        if (mEmptySkillList.Count < 1)
            return EmptySkill;

        return mEmptySkillList[0];
    }

    public static int GetEmptySkillIDPVP()
    {
        if (mEmptySkillListPVP.Count < 1)
        {
            return EmptySkill;
        }

        return mEmptySkillListPVP[0];
    }

    public static bool IsEmptySkillID(int id)
    {
        // An ID counts as empty if it matches any configured empty skill or the EmptySkill
        // constant itself, even when the map has entries.
        if (mEmptySkillList.ContainsValue(id) || id == EmptySkill)
            return true;
        return false;
    }

    public static bool IsEmptySkillIDPVP(int id)
    {
        if (mEmptySkillListPVP.ContainsValue(id) || id == EmptySkill)
        {
            return true;
        }
        return false;
    }

    #endregion

    #region 药品判断
    public static bool IsMedicine(int id)
    {
        // Only the single ID 9999 is treated as medicine.
        if (id == 9999)
            return true;
        return false;
    }

    #endregion

    #region 技能界面金钱和等级的判断

    /// <summary>
    /// 判断当前钱数和玩家/技能等级能否升级.
    /// </summary>
    /// <param name="restMoney">当前所剩金额.</param>
    /// <param name="playerLevel">当前玩家等级.</param>
    /// <param name="skillLevel">目标技能等级.</param>
    /// <returns>true if 钱数和玩家等级允许技能升级, false otherwise.</returns>
    public static bool JudgeSkillUpgrade(int restMoney, int playerLevel, int skillLevel)
    {
        return JudgeSkillUpgradeMoney(restMoney, skillLevel)
                && JudgeSkillUpgradeLevel(playerLevel, skillLevel);
    }

    /// <summary>
    /// 判断当前钱数能否升级.
    /// </summary>
    /// <param name="restMoney"></param>
    /// <param name="skillLevel"></param>
    /// <returns>true if 钱数允许技能升级, false otherwise.</returns>
    public static bool JudgeSkillUpgradeMoney(int restMoney, int skillLevel)
    {
        int target = skillLevel + 1;
        // Reads the next level's row, matching GetSkillUpgradeNeededMoney.
        DataProperty.Data data = DataProperty.DataListManager.inst.GetData("SkillCost", target);
        // Having exactly the cost is enough: with a cost of 500, restMoney 500 passes and 499
        // fails.
        int needMoney = data.GetInt("cost");
        if (restMoney >= needMoney)
            return true;
        else
            return false;
    }

    /// <summary>
    /// 判断等级能否升级.
    /// </summary>
    /// <param name="playerLevel">当前玩家等级.</param>
    /// <param name="skillLevel">当前技能等级.</param>
    /// <returns>true if 等级允许升级, false otherwise.</returns>
    public static bool JudgeSkillUpgradeLevel(int playerLevel, int skillLevel)
    {
        // The skill level must stay strictly below the player level. A level 30 player can upgrade
        // a level 29 skill but not a level 30 one, so skills cap at the player's level.
        if (playerLevel > skillLevel)
            return true;
        else
            return false;
    }

    /// <summary>
    /// 获取升级所需金额.
    /// </summary>
    /// <param name="skillLevel">目标技能等级.</param>
    /// <returns>升级所需金额.</returns>
    public static int GetSkillUpgradeNeededMoney(int skillLevel)
    {
        // Skill level 4 reads the SkillCost row with ID 5, the same row JudgeSkillUpgradeMoney
        // checks against.
        int target = skillLevel + 1;
        DataProperty.Data data = DataProperty.DataListManager.inst.GetData("SkillCost", target);
        int needMoney = data.GetInt("cost");
        return needMoney;
    }

    #endregion

    #region 技能基础设置

    public static bool CheckSkillEquipped(int skillID)
    {
        bool res = false;
        // ContainsKey is checked first so that an unknown ID returns false instead of throwing.
        if (mBasicSkills.ContainsKey(skillID) && mBasicSkills[skillID].IsEquipped)
        {
            res = true;
        }
        return res;
    }

    /// <summary>
    /// 判断目标技能是否已装备.
    /// </summary>
    /// <param name="skillID"></param>
    /// <returns>true if 技能已装备, false otherwise.</returns>
    public static bool CheckSkillEquippedPVP(int skillID)
    {
        bool res = false;
        if(mBasicSkillsPVP.ContainsKey(skillID) && mBasicSkillsPVP[skillID].IsEquipped)
        {
            {
                res = true;
            }
        }
        return res;
    }

    /// <summary>
    /// 检视玩家操作： 鼠标点击使自动战斗服务中断.
    /// </summary>
    /// <returns></returns>
    public static bool CheckSkillInterruption()
    {
        // Only a press of mouse button 0 in the current frame turns auto hunting off, and true is
        // returned either way.
        if (Input.GetMouseButtonDown(0))
        {
            UI.GetPanel<Panel_PlayerInfoSimple>().SetAutoHuntWork(false);
        }
        return true;
    }

    #endregion

    /// <summary>
    /// 向服务器发送技能.
    /// </summary>
    /// <param name="id">指定的技能ID.</param>
    ///
    public static void SendSkill(int id)
    {
        // Resets BattleAssistManager to None, then returns without sending while the player is
        // dizzy or CharacterManager reports a boss revive. If there is a target at a different
        // position, the player turns to face it, and a visible flag-grab panel is closed, ending
        // flag collection. The skill's Start value picks the request shape: 'This' sends no target
        // plus PanTargetList, 'Target' sends the target's id and type only when a target exists,
        // and 'Position' sends a ground point. After the early returns, a running or chasing actor
        // goes to IDLE and PanTargetList is cleared.
        BattleAssistManager.inst.SetCurState(BattleAssistManager.State.None);
        BattleAssistManager.inst.NormalSetState(BattleAssistManager.State.None);
        if (CurrentActorInfo.IsDizzy)
            return;

        if (Singleton<CharacterManager>.inst.HasBossRevive())
            return;

        Data data = DataListManager.inst.GetData("Skill", id);
        Share.SkillInfo skill = new Share.SkillInfo(id);
        string buff = data.GetString("Buff1");
        Actor target = null;

        if (CurrentActor.TargetActor != null)
        {
            target = CurrentActor.TargetActor;
            // Skipped when the two positions are equal, since their difference would be a zero
            // vector.
            if (target.transform.position!=CurrentActor.transform.position)
            {
                CurrentActor.transform.forward = (target.transform.position-CurrentActor.transform.position);
                CurrentActor.SetForward(CurrentActor.Pos,target.Pos);
            }

        }
        if (UI.IsPanelVisible<Panel_FlagGrab>())
        {
            UI.GetPanel<Panel_FlagGrab>().SetVisible(false);
            CurrentActor.m_is_playingskill = 0;
            CurrentActor.IsCollectFlag = false;
        }
        switch (skill.Start)
        {
            case "This":
                // 包括任何种类的群攻技能（AOE）
                    NET.GAME_REQ.Request_Skill(
                    0,
                    ActorType.NONE,
                    skill.Info.ID,
                    CurrentActor.transform.forward.x,
                    CurrentActor.transform.forward.z,
                    0, 0,
                    PanTargetList);
                break;
            case "Target":
                //技能的对象（群体需要）
                if (target != null)
                {
                    NET.GAME_REQ.Request_Skill(
                    target.Info.id,
                    target.Info.type,
                    skill.Info.ID,
                    CurrentActor.transform.forward.x,
                    CurrentActor.transform.forward.z,
                    0, 0);
                }

                break;
            case "Position":
                //技能的方位（施放于2个客户端的同一个地点）
                if (buff == "This")
                {
                    NET.GAME_REQ.Request_Skill(
                        0,
                        ActorType.NONE,
                        skill.Info.ID,
                        CurrentActor.transform.forward.x,
                        CurrentActor.transform.forward.z,
                        CurrentActor.transform.position.x, CurrentActor.transform.position.z);
                }
                else
                {
                    // Compares squared distances: with CastRange 6, a target whose squared range
                    // from the caster is at most 36 gets the skill at its own Pos.
                    if (target != null && target.Pos.GetRangePower(CurrentActor.Pos) <= Math.Pow(skill.CastRange, 2))
                    {
                        NET.GAME_REQ.Request_Skill(
                        0, //对象
                        ActorType.NONE, //类型
                        skill.Info.ID,
                        CurrentActor.transform.forward.x,
                        CurrentActor.transform.forward.z,
                        target.Pos.x, target.Pos.y); //位置
                    }
                    else
                    {
                        // Otherwise the point is CastRange ahead of the caster along its facing,
                        // for example 6 units forward for CastRange 6.
                        Vector3 tpos = CurrentActor.transform.position + skill.CastRange*CurrentActor.transform.forward;
                        NET.GAME_REQ.Request_Skill(
                            0, //对象
                            ActorType.NONE, //类型
                            skill.Info.ID,
                            CurrentActor.transform.forward.x,
                            CurrentActor.transform.forward.z,
                            tpos.x, tpos.z); //位置
                    }
                }
                break;
        }
        if (CurrentActor.CurState == CharacterState.RUN || CurrentActor.CurState == CharacterState.CHASE)
            CurrentActor.ChangeState(CharacterState.IDLE, false);
        PanTargetList.Clear();
    }

    public static void MoveToTarget(Share.SkillInfo skill, Actor target)
    {
        // Sets the search flag so that CheckSearchMonster sends the selected skill once the actor
        // is in range, and requests a move to the target's view position with ForceSendMove set.
        Search.searchMonster = true;
        NET.GAME_REQ.Move(target.View_Pos);
        IsFindPathInClient = true;
        NET.GAME_REQ.ForceSendMove = true;
    }

    /// <summary>
    /// 当前玩家是否在指定的技能目标范围之内.
    /// </summary>
    /// <param name="info">技能信息.</param>
    /// <param name="src">施法者.</param>
    /// <param name="dst">指定目标.</param>
    /// <returns></returns>
    public static bool IsInSkillRange(Share.SkillInfo info, Actor src, Actor dst)
    {
        // Uses a half-unit margin: with CastRange 5, a target 4.5 away is in range and one 4.6
        // away is not.
        bool res = true;
        float maxRange = info.CastRange - 0.5f;
        float dstRange = (float)dst.Pos.GetRange(src.Pos);
        if (dstRange > maxRange)
        {
            res = false;
        }
        return res;
    }

    //搜索怪物有自身位置为中心
    //传入 pan 是否搜索范围
    //传入 范围格子数

    public static void SkillSearchEnemy(out Actor tempactor, int pan, float searchRange)
    {
        // Finds an enemy near the local actor, or leaves tempactor null, and returns at once
        // unless isSkillStand is set. The range is trimmed by 0.5, and a point that far ahead
        // along the actor's facing is passed with pan to GetNearestEnemyInRangeInPan, which also
        // fills PanTargetList. With range 10 and facing along +z, that point is Pos plus (0, 9.5).
        // If that finds nothing, GetNearestEnemyInRange around the actor is used instead. The
        // result is also stored as lastSelectedActor.
        tempactor = null;
        if (!CurrentActor.isSkillStand)
            return;

        Vec2 targetPos = new Vec2();
        searchRange -= 0.5f;
        targetPos = CurrentActor.Pos + new Vec2(CurrentActor.transform.forward.x * searchRange,
                                                CurrentActor.transform.forward.z * searchRange);
        // Cleared before the search so the list holds only this call's results. SendSkill sends
        // the list and clears it again.
        PanTargetList.Clear();
        tempactor = Singleton<CharacterManager>.inst.GetNearestEnemyInRangeInPan(
            CurrentActor.Pos, targetPos, searchRange, pan, PanTargetList);
        if (tempactor == null)
            tempactor =
                Singleton<CharacterManager>.inst.GetNearestEnemyInRange(CurrentActor.Pos,
                                                                        searchRange);
        lastSelectedActor = tempactor;
    }

    public static int CheckCanUsedEvent()
    {
        // Returns the skillID of the first slot that holds an unlocked skill that is not equipped,
        // or -1 if there is none. The loop visits as many slots as the dictionary has entries.
        int result = -1;
        Share.SkillInfo skill;
        for (int i = 0; i < GetBasicSkillsCnt(); i++)
        {
            skill = GetBasicSkillInfoBySlot(i);
            if (skill != null && !skill.IsEquipped && !skill.IsLocked)
            {
                result = skill.skillID;
                break;
            }
        }
        return result;
    }


    public static bool SkillUpgradeRedDot
    {
        get
        {
            return false;
        }
    }

    //取得攻击目标
    public static int GetAttackTargetID()
    {
        // Picks the id of the actor a normal attack should hit, or 0 when nobody is found. The
        // first search uses the current attack row's SplashRange and Pan. If it fails and the
        // actor has a charge attack, a second search uses the charge skill's CastRange and Pan. A
        // hit in that second search sets IsNeedCharge and, when IsFirAttackID is set, switches
        // CurID to the charge attack. IsNeedCharge is reset to false on every call before the
        // second search.
        Actor tempactor;
        Data attackData = CurrentActorInfo.AttackInfo.CurData;
        int chargeAttackId = CurrentActorInfo.AttackInfo.ChargeAttackID;
        float chargeAttackDistance = 0;
        int chargeAttackPan = 0;
        if (chargeAttackId != 0)
        {
            Data data = DataListManager.inst.GetData("Skill", chargeAttackId);
            chargeAttackDistance = data.GetFloat("CastRange");
            chargeAttackPan = data.GetInt("Pan");
        }

        float attackRange = attackData.GetFloat("SplashRange");
        SkillSearchEnemy(out tempactor, attackData.GetInt("Pan"), attackRange);
        CurrentActorInfo.AttackInfo.IsNeedCharge = false;
        if (tempactor == null && chargeAttackId != 0)
        {
            SkillSearchEnemy(out tempactor, chargeAttackPan, chargeAttackDistance);
            if (tempactor != null)
            {
                CurrentActorInfo.AttackInfo.IsNeedCharge = true;
                if (CurrentActorInfo.AttackInfo.IsFirAttackID)
                {
                    CurrentActorInfo.AttackInfo.CurID = CurrentActorInfo.AttackInfo.ChargeAttackID;
                }
            }
        }
        if (tempactor == null)
        {
            return 0;
        }
        return tempactor.Info.id;
    }

    public static bool IsAttackID(int id)
    {
        // Integer division by EmptySkill gives 0 for every ID from 0 to EmptySkill - 1, and those
        // count as attack IDs. If EmptySkill were 1000, 999 gives 0 and counts, while 1000 gives 1
        // and does not.
        if (((int)id / EmptySkill) == 0)
            return true;
        else
            return false;
    }

    //攻击目标

    /// <summary>
    /// 自动触发技能.
    /// </summary>
    /// <param name="id"></param>
    ///
    public static void AutoAttack(int id = -1)
    {
        // The range is the SplashRange of the current attack row. A given target id is reset to -1
        // when that actor is at or beyond the range, so ChangeToAttackNext receives -1. While the
        // actor is already in ATTACK state, an empty AtkMsg is queued under a lock on
        // LocalAtkQueue instead, and the id is not used.
        float range = (DataListManager.inst.GetData(
            "Skill", CurrentActorInfo.AttackInfo.CurID).GetFloat("SplashRange"));
        if (id != -1)
        {
            Vec2 targetPos = ((Actor)Singleton<CharacterManager>.inst.GetActor(id)).Pos;
            if ((CurrentActor.Pos.GetRange(targetPos)) >= range)
            {
                id = -1;
            }
        }
        if (CurrentActor.State == CharacterState.ATTACK)
        {
            lock (LocalAtkQueue)
            {
                AtkMsg atk = new AtkMsg();
                LocalAtkQueue.Enqueue(atk);
            }
        }
        else
        {
            ChangeToAttackNext(id);
        }
    }   
}
