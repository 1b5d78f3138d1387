/*
 * Shows the end-of-battle result of a tower run from TeamManager.Result: a win or lose banner,
 * wave and kill totals, two reward grids, and a ranking list behind a toggle button. OnAwake
 * caches the labels and sprites by name and wires the Close and Rank buttons. OnOpen then fills
 * every section and starts a countdown. The countdown and the Close button both finish the same
 * way: they reset the tower info in TeamManager and send a dungeon-leave request. The rank toggle
 * swaps the reward sections for the rank panel and fills the rank rows only when they are shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Panel_TowerResult : IPanel
{
    
    private Dictionary<string , UILabel> mLabels;
    private Dictionary<string , UISprite> mSprites;
    private GameObject root;
    private GameObject mRank;
    private GameObject mFamilyReward;
    private GameObject mScoreReward;
    /// <summary>
    /// Countdown start in seconds, read only by InitTimer.
    /// </summary>
    private int StartTime = 15;

    private UITexture mTexture;
    

    public Panel_TowerResult()
    {
    }

    /// <summary>
    /// The rank panel starts hidden so the reward view shows first. A name missing from the prefab
    /// makes the dictionary lookups throw KeyNotFoundException, and a missing child makes
    /// transform.Find return null.
    /// </summary>
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_TowerResult>(this);
        mTexture = transform.Find("Texture").GetComponent<UITexture>();
        mLabels = UI.GetUIElement<UILabel> (transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mRank = transform.Find("RankPanel").gameObject;
        mScoreReward = transform.Find("ChampionFamilyReward").gameObject;
        mFamilyReward = transform.Find("FamilyReward").gameObject;
        UIEventListener.Get (mSprites ["Close"].gameObject).onClick = OnLeaveClick;
        UIEventListener.Get(mSprites["Rank"].gameObject).onClick = OnRankClick;
        mRank.gameObject.SetActive(false);

    }
    protected override void OnOpen()
    {
        // The rank button sprite goes back to "CKPM", the sprite used while the reward view is
        // showing.
        mLabels["Close"].text = TEXT.LABEL("HaveRead");
        mLabels["MyKill"].text = TEXT.LABEL("TowerMyKill") + TeamManager.Result.ownKillCnt;
        mSprites["Rank"].spriteName = "CKPM";
        UpdateWin();
        UpdateName();
        // InitTimer starts a coroutine whose end leaves the dungeon even if the player never
        // presses Close.
        InitTimer();
        UpdateScoreReward();
        UpdateFamilyReward();
    }

    void UpdateWin()
    {
        // The banner texture is loaded by path on each open; if the loaded object is not a
        // Texture, the as-cast yields null.
        if (TeamManager.Result.IsWin)
        {
            mTexture.mainTexture = (ResManager.inst.ResLoad("UI/Texture/JJC/jjc_word_vicotry", typeof(Texture)) as Texture);
        }
        else
        {
           mTexture.mainTexture = (ResManager.inst.ResLoad("UI/Texture/JJC/jjc_word_failed", typeof(Texture)) as Texture);
        }   
    }

    void UpdateRanks()
    {
        //清理前面的不足的
        mLabels["Rank0"].text = string.Empty;
        mLabels["Rank1"].text = string.Empty;
        mLabels["Rank2"].text = string.Empty;
        mLabels["Rank3"].text = string.Empty;

        mLabels["Name0"].text = string.Empty;
        mLabels["Name1"].text = string.Empty;
        mLabels["Name2"].text = string.Empty;
        mLabels["Name3"].text = string.Empty;

        mLabels["Kill0"].text = string.Empty;
        mLabels["Kill1"].text = string.Empty;
        mLabels["Kill2"].text = string.Empty;
        mLabels["Kill3"].text = string.Empty;

        // Entry i of RankList fills labels Rank{i}, Name{i} and Kill{i}. The rows are blanked
        // first so a shorter list leaves no stale text; for example, two entries fill rows 0 and 1
        // and leave rows 2 and 3 empty.
        for (int i = 0; i < TeamManager.Result.RankList.Count; i++)
        {
            TeamManager.BattleMemInfo info = TeamManager.Result.RankList[i];   
            mLabels["Rank" + i].text = info.rank.ToString();
            mLabels["Name" + i].text = info.Name;
            mLabels["Kill" + i].text = info.killCnt.ToString();
        }
    }

    public void UpdateScoreReward()
    {
        // When RewardEx is empty, the no-extra-reward text replaces the score line. Otherwise the
        // score shown is TotalScore minus restScore, so 500 and 120 put 380 into the TowerRewardEx
        // format.
        if (TeamManager.Result.RewardEx.Count == 0)
        {
            mLabels["ScoreRank"].text = string.Empty;
            mLabels["NotEnterRank"].text = TEXT.LABEL("NoRewardEx");
        }
        else
        {
            mLabels["NotEnterRank"].text = string.Empty;
            mLabels["ScoreRank"].text = string.Format(TEXT.LABEL("TowerRewardEx"), TeamManager.TotalScore - TeamManager.restScore);
        }
    }

    private void UpdateFamilyReward()
    {
        // The early return skips both InitReward calls, including the one that builds the RewardEx
        // grid.
        if (TeamManager.Result.RewardList.Count == 0)
        {

            transform.Find("FamilyReward").gameObject.SetActive(false);
            return;
        }
        else
        {
           transform.Find("FamilyReward").gameObject.SetActive(true);
           
            mLabels["MyTotleScore"].text = TEXT.LABEL("ObtainedReward");

            InitReward(transform.Find("ChampionFamilyReward/Grid"), TeamManager.Result.RewardEx);
            InitReward(transform.Find("FamilyReward/Grid"), TeamManager.Result.RewardList);
        }
      
    }

    /// <summary>
    /// DestroyImmediate is what lets this loop end, because it removes child 0 at once and
    /// childCount falls on each pass. A deferred Destroy would leave child 0 in place and the loop
    /// would never finish.
    /// </summary>
    private void ClearGrid(Transform grid)
    {
        while (grid.transform.childCount > 0)
        {
            DestroyImmediate(grid.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Rebuilds the grid with one ListItem_ItemNew per reward, picks how to initialize each item by
    /// its numeric id, and lays the grid out once at the end.
    /// </summary>
    private void InitReward(Transform grid, List<PLAYER.RewardInfo> rewardList)
    {
        ClearGrid(grid);
        for (int i = 0; i < rewardList.Count; i++)
        {
            ListItem_ItemNew item = UI.CreateListItem<ListItem_ItemNew>(grid, Vector3.zero, null, null);
            int id = 0;
            //转职需独立处理
            if (rewardList[i].ID.Contains("JOB"))
            {
                // A "JOB" placeholder in the id is replaced by the current actor's JobItemId
                // padded to two digits, so 7 becomes "07" and 12 stays "12". The new id is written
                // back into the reward entry, so later passes over the same list no longer see the
                // placeholder.
                string JobIdNum = string.Empty;
                int JobId = PLAYER.CurrentActor.jobData.GetInt("JobItemId");
                if (JobId < 10)
                {
                    JobIdNum = "0" + JobId;
                }
                else
                {
                    JobIdNum = JobId.ToString();
                }

                rewardList[i].ID = rewardList[i].ID.Replace("JOB", JobIdNum);
            }
            // int.Parse throws FormatException if the id is not all digits after the replacement.
            id = int.Parse(rewardList[i].ID);

            // Ids below 1000 go to the plain id-and-count Init. Ids strictly between 40000000 and
            // 50000000 are looked up in the Pet table. Every other id, including exactly 40000000,
            // is looked up in the Card table.
            if (id < 1000)
            {
                item.Init(id, ZALVEROUtil.ToInt(rewardList[i].Num), true);
            }
            else if ((40000000 < id) && (id < 50000000))
            {
                DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Pet", id);
                Share.PetInfo eqm_m_modelInfo = new Share.PetInfo(data);
                item.Init(eqm_m_modelInfo, 0);
                item.EnableDrag();
                // A pet reward whose Num is "0" or empty is shown with a count of 1, and that "1"
                // is stored back on the entry.
                if (rewardList[i].Num == "0" || string.IsNullOrEmpty(rewardList[i].Num))
                {
                    rewardList[i].Num = "1";
                }
               
                item.SetCount(ZALVEROUtil.ToInt(rewardList[i].Num));
            }
            else
            {
                DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Card", id);
                Share.CardInfo itemInfo = new Share.CardInfo(data);
                item.Init(itemInfo, false, false, true);
                item.EnableDrag();
                item.SetCount(ZALVEROUtil.ToInt(rewardList[i].Num));
            }
            
        }
        grid.GetComponent<UIGrid>().Reposition();
    }
    void UpdateName()
    {
        // While Score1 differs from TotalWave, the wave line reads as progress: 3 and 10 show
        // "3/10" under CurWave. When the two are equal, it shows DefendSuccess with just the
        // total.
        mLabels["WaveInfo"].text = TeamManager.Result.Score1 != TeamManager.TotalWave ? TEXT.LABEL("CurWave") :  TEXT.LABEL("DefendSuccess");
        mLabels["KillMonster"].text = TEXT.LABEL("KillMonsterTotal");
        mLabels["WaveInfoValue"].text = TeamManager.Result.Score1 != TeamManager.TotalWave ? TeamManager.Result.Score1.ToString() + "/" + TeamManager.TotalWave : TeamManager.TotalWave.ToString();
        mLabels["KillMonsterValue"].text = TeamManager.Result.Score2.ToString();
        mLabels["MyKill"].text = TEXT.LABEL("TowerMyKill") + TeamManager.Result.ownKillCnt;
        mLabels["MyRank"].text = TEXT.LABEL("TowerMyRank") + TeamManager.Result.teamRank;
    }

    private void InitTimer()
    {
        mLabels["CountDown"].text = TEXT.LABEL("BackTimer");
        mLabels["CountDownValue"].text = StartTime.ToString();
        StartCoroutine(TimerDown(StartTime));
    }

    void UpdateTimer(int time)
    {
        mLabels["CountDownValue"].text = time.ToString();
    }

    IEnumerator TimerDown(int count)
    {
        // Every value from count down to 0 is shown, with a one-second wait after each. A start of
        // 15 therefore shows 16 values and leaves about 16 seconds after opening.
        while (count >= 0)
        {
            UpdateTimer(count);
            count--;
            yield return new WaitForSeconds(1f);
        }

        TeamManager.ResetTowerInfo();
        PLAYER.SendDungeonLeave();
    }

    /// <summary>
    /// Each click flips isRankClick. Showing ranks hides both reward sections and refreshes the
    /// rank rows. Hiding ranks shows the champion reward section again, and shows the family reward
    /// section only when RewardEx has entries.
    /// </summary>
    void OnRankClick(GameObject go)
    {
        isRankClick = !isRankClick;
        if (isRankClick)
        {
            mSprites["Rank"].spriteName = "FHJL";
            mRank.SetActive(true);
            mFamilyReward.SetActive(false);
            mScoreReward.SetActive(false);
            UpdateRanks();

        }
        else
        {
            mSprites["Rank"].spriteName = "CKPM";
            mRank.SetActive(false);
            mScoreReward.SetActive(true);
            if (TeamManager.Result.RewardEx.Count > 0)
            {
                mFamilyReward.SetActive(true);
            }

        }
    }

    /// <summary>
    /// Leaves at once with the same two calls the countdown makes at its end.
    /// </summary>
    void OnLeaveClick(GameObject go)
    {
        TeamManager.ResetTowerInfo();
        PLAYER.SendDungeonLeave();
    }

    /// <summary>
    /// True while the rank panel is the visible view; only OnRankClick changes it.
    /// </summary>
    bool isRankClick = false;
}
