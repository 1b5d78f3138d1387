/*
 * Holds client-side family (guild) data: member and applicant records, a family summary,
 * per-attribute practice state and a helper that sends the player to a stored map position.
 * FamilyInfo.NextLevelContribution compares the family's history contribution with row 3 of the
 * "exp" table. PracticeInfo.GetInfo fills its fields from the current family level, its Exp, the
 * FamilyPractice and FamilyLevel tables and the player's gold, contribution and material cards.
 * FamilyHelp needs SetInfo before GoToHelp; a cross-map trip leaves OnTheWay set so ContinueToHelp
 * can finish the walk after the map change.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using DataProperty;

public class FamilyMemberInfo
{
    public enum Type
    {
        Top = 1, //军团长
        Second = 2, //副军团长
        Elite = 3, //精英
        Normal = 4, //普通成员
    }
    public Type JobType;
    public int Uid;
    public int Contribution;
	//历史贡献值
	public int HistoryContribution;
    public String Name;
    public int Level;
    public string JobID;
    public string faceUrl;
    public bool Online;
    public DateTime OfflineTime;
    public int Rank;
    public string TopOneName;
}

public class ApplyInfo
{
    public int Uid;
    public string Name;
    public DateTime Time;
    public int Power;
    public int Level;
    public string Job;
    public string faceUrl;
}


public class FamilyInfo
{
    //军团当前等级
    public int Level { get; set; }
    /// <summary>
    /// Reads the column "level"+Level from row 3 of "exp". Example: Level 2, level2 = 1000,
    /// HistoryContribution 1200 gives the level3 value, or 1200 if level3 is empty; with
    /// HistoryContribution 800 it gives 1000.
    /// </summary>
    public int NextLevelContribution
    {
        get
        {

            Data data = DataListManager.inst.GetData("exp", 3);
            string strNum = string.Empty;
            if (HistoryContribution >= data.GetInt("level" + Level))//当前等级和历史贡献进行对比（判断是否需要直接升级）
            {
                //如果是直接升级则取下一级的配置
                strNum = data.GetString("level" + (Level + 1));
                //下一级无配置则取当前历史积分
                return !string.IsNullOrEmpty(strNum) ? ZALVEROUtil.ToInt(strNum) : HistoryContribution;
                
            }
            else
            {
                return data.GetInt("level" + Level);
            }
        }
    }
    public int HistoryContribution;
    public int MaxMem;
    public int ID;
    public string Name;
    public int Rank;
    public FamilyMemberInfo TopOne = new FamilyMemberInfo();
    public Dictionary<int, FamilyMemberInfo> MemDic = new Dictionary<int, FamilyMemberInfo>();
    public string Declaration = String.Empty;
    public string Announcement = String.Empty;
    public int TotalMemCnt;
    public int OnlineCnt;
    public int AppliedCnt = -1; //-1代表未获取过 后端没有专门的频道通知
    public List<ApplyInfo> ApplyList = new List<ApplyInfo>();
    public bool Applied;
    public int WeekContribute;
}


public class PracticeInfo
{
    public string PropName;
    public int Exp;   //当前级别的Exp值
    public int UnlockLevel;
	public string Name;
    public int Index;
    public int MaxLevel;      //最大级数
    public int BaseProp;      //当前级固定属性
    public int NextProp;      //下一级固定属性
    public int AddProp;       //当前级随机属性      
    public int GoldCost;      //当前级元宝消耗
    public int ContributionCost;  //当前级贡献值消耗
    public int MatId;             //当前级材料要求
    public int CurMatNum;         //当前配置表需求级别下被动技能书数量
    public int CurContributionNum;//当前贡献值
    public bool TenGoldEnough;    //元宝是否够10倍
    public bool OneGoldEnough;    //元宝是否够1倍
    public bool TenMatEnough;     //材料数量是否够10倍
    public bool OneMatEnough;     //材料数量是否够1倍
    public bool IsLastLevel;      //是否为最高级    
    public bool IsFinalLastLevel; //全部加完
    public bool IsLock;
  
    public int Level;             //当前级别
    public int NextAddProp;      //下一个有随机属性的属性值
    public int NextAddPropLevel; //下一个有随机属性的等级
    public int NextFamilyLevel;  //下一个家族等级 当前等级为最高级时
    public int CurExpRange;     //当前级别所需经验  就当前级别可加多少经验
    public int CurExpInRange;   //当前级别已加经验
    /// <summary>
    /// Exp, PropName, Index and UnlockLevel must be set first. The method can return early at three
    /// points, and fields it does not reach keep their earlier values.
    /// </summary>
    public void GetInfo()
    {
        int familyLevel = FamilyManager.Inst.CurInfo.Level;//当前家族等级
        int lastLevelExp, nextLevelExp, exp;
        
        Level = Calc.GetLevelByExp("familyPractice", Exp, out lastLevelExp, out nextLevelExp, out exp);

        MaxLevel = DataListManager.inst.GetData("FamilyLevel", familyLevel).GetInt("PracticeMaxLevel");//当前家族等级可以升级的最大等级（配置表有修改过，可以参照配置表）
      
        // A level of -1 is read as every practice level being done, so only MaxLevel and
        // IsFinalLastLevel are updated.
        if (Level == -1)
        {
            this.IsFinalLastLevel = true;
            return;            
        }
        // Example: lastLevelExp 100 and nextLevelExp 250 give a range of 150, and exp is stored as
        // the progress already made inside that range.
        CurExpRange = nextLevelExp - lastLevelExp;
        CurExpInRange = exp;
        Data data = DataListManager.inst.GetData("FamilyPractice", Level);//当前练功房进阶属性
        Data nextData = DataListManager.inst.GetData("FamilyPractice", Level + 1);//下一个练功房进阶属性

        BaseProp = data.GetInt(PropName);
        NextProp = nextData.GetInt(PropName);

        // At the cap for the current family level only BaseProp and NextProp are filled, and
        // NextFamilyLevel names the family level that would raise the cap.
        if (Level >= MaxLevel)
        {
            NextFamilyLevel = familyLevel + 1;
            IsLastLevel = true;
            return;
        }

        DataList datas = DataListManager.inst.GetDataList("FamilyPractice");//练功房属性列表
        // Stays -1 when no later row has a positive "addProp"+Index for this attribute.
        NextAddProp = -1;
        // Rows are read by index, starting after the current level, and the loop stops at the
        // first row with a random bonus.
        for (int i = Level + 1; i < datas.Count; i++)//在剩下的等级内遍历 拿到下一级有随机属性的值
        {
            Data tmp = datas.Get(i);
            if (tmp != null && tmp.GetInt("addProp" + Index) > 0)
            {
                NextAddProp = tmp.GetInt("addProp" + Index);
                NextAddPropLevel = i;
             
                break;
            }
        }

       
        // This check runs after the scan, so NextAddProp stays filled for locked entries. BaseProp
        // and NextProp were read at the real level, but Level is then shown as 1.
        if (FamilyManager.Inst.CurInfo.Level < UnlockLevel)
        {
			//练功房解锁锁定时都显示1级
			Level = 1;
			IsLock = true;
			return;
        }
        else
        {
            IsLock = false;
        }
        IsLastLevel = false;
        AddProp = data.GetInt("addProp" + Index);
        GoldCost = data.GetInt("goldCost");
        ContributionCost = data.GetInt("contributionCost");
        MatId = data.GetInt("matId");

        // Example: GoldCost 50 with 300 gold sets OneGoldEnough true, and the tenfold check below
        // (500) sets TenGoldEnough false.
        if (PLAYER.Currrencise[CurrenciesType.GOLD] >= GoldCost)
        {
            OneGoldEnough = true;
        }
        else
        {
            OneGoldEnough = false;
        }

        if (PLAYER.Currrencise[CurrenciesType.GOLD] >= GoldCost * 10)
        {
            TenGoldEnough = true;
        }
        else
        {
            TenGoldEnough = false;
        }
        Share.CardInfo card = PLAYER.GetCardByID(MatId);
        // A missing card is treated the same as holding zero of the material.
        if (card == null)
        {
            OneMatEnough = false;
            TenMatEnough = false;
            CurMatNum = 0;
        }
        else
        {
            // Ten or more enables both options, one to nine only the single one, and zero neither.
            if (card.pileNum >= 10)
            {
                OneMatEnough = true;
                TenMatEnough = true;
            }
            else
            {
                TenMatEnough = false;
                if (card.pileNum >= 1)
                {
                    OneMatEnough = true;
                }
                else
                {
                    OneMatEnough = false;
                }
            }
            CurMatNum = card.pileNum;
        }
        CurContributionNum = PLAYER.Currrencise[CurrenciesType.FamilyContribution];
    }
}
public class FamilyHelp
{
    public int TargetMapId;
    public int TargetChannelId;
    public Util.Vec2 TargetPos = new Util.Vec2();
    public bool OnTheWay;
    public Util.Vec2 BackPos = new Util.Vec2();

    public void SetInfo(int mapId, int channel, float x, float y)
    {
        this.TargetMapId = mapId;
        this.TargetChannelId = channel;
        this.TargetPos.x = x;
        this.TargetPos.y = y;
    }
    public void ContinueToHelp()
    {
        // Acts only after a GoToHelp that left OnTheWay set. On a different map the trip is
        // dropped. OnTheWay is cleared either way, so one call finishes the trip.
        if (!OnTheWay) return;
        int curMap = Singleton<MapManager>.inst.zoneID;
        if (curMap != TargetMapId)
        {
            OnTheWay = false;
        }
        if (OnTheWay)
        {
            MoveToTarget(TargetPos.x, TargetPos.y);
        }
        OnTheWay = false;
    }

    public void GoToHelp()
    {
        // Set before branching and left true even after a same-map move, until ContinueToHelp
        // clears it.
        OnTheWay = true;
        int curMap = Singleton<MapManager>.inst.zoneID;
        if (curMap == TargetMapId)
        {
            MoveToTarget(TargetPos.x, TargetPos.y);
        }
        else
        {
            // In a PVP map no map change is requested; the player only walks to their camp's start
            // point.
            if (InPVPMap())
            {
                BackToPVPEnd();
            }
            else
            {
                MoveZone(TargetMapId, TargetChannelId);
            }
        }
    }

    void BackToPVPEnd()
    {
        //依据是什么阵营回到什么位置
        Data mapData = DataListManager.inst.GetData("Zone", Singleton<MapManager>.inst.zoneID);
        // Camp ID 1 reads the begin_pos columns of the current zone, and every other camp reads
        // the Royal columns.
        if (CampManager.CurCamp.ID == 1)
        {
            float x = mapData.GetFloat("begin_pos_x");
            float y = mapData.GetFloat("begin_pos_y");
            BackPos.x = x;
            BackPos.y = y;
        }
        else
        {
            float x = mapData.GetFloat("RoyalBeginPosX");
            float y = mapData.GetFloat("RoyalBeginPosY");
            BackPos.x = x;
            BackPos.y = y;
        }
        MoveToTarget(BackPos.x, BackPos.y);
    }



    bool InPVPMap()
    {
        return Singleton<MapManager>.inst.PVPType == Util.PVPType.PVP;
    }

    void MoveZone(int mapId, int channelId)
    {
        NET.GAME_REQ.ChooseMap(mapId, channelId);
    }

    void MoveToTarget(float x, float y)
    {
        // The 2D y value becomes the z axis, with height 0, and the client-side path flag is
        // raised for the move.
        NET.GAME_REQ.Move(new Vector3(x, 0, y));
        PLAYER.IsFindPathInClient = true;
    }
}
