/*
 * Shows the result of a team boss dungeon from a PKS_ZC_DUNGEON_REWARD message passed to Init.
 * Init sets the rank badge or number and the gold multiplier for that rank from ConstConfig. It
 * then shows either the player's own kill reward or the killer's name and camp. It also fills the
 * participation rewards as labels or grid items, a tip line, and the damage ranking list. OnOpen
 * turns off auto hunting, plays sounds, resets the time scale after a short delay, and starts a
 * 60-second countdown that closes the panel by calling Close by name. The Rank button switches
 * between the rewards view and the ranking view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;

public class Panel_WorldBossRes : IPanel
{
    Dictionary<string, UILabel> mLabels;

    Dictionary<string, UISprite> mSprites;

    UITexture titleTexture;

    Transform grid;

    Transform gridRank;

    Transform killReward;

    Transform hero;

    Transform rank;

    Transform all;

    public void Init(PKS_ZC_DUNGEON_REWARD resMsg)
    {
        // 通关结果
        titleTexture.mainTexture = Singleton<ResManager>.inst.ResLoad("UI/Texture/JJC/jjc_word_vicotry", typeof(Texture)) as Texture;
        // Ranks 1 to 3 show a badge and hide the number; e.g. rank 2 enables only Rank2. A rank of
        // 0 or less also takes this branch and shows neither badge nor number.
        if (resMsg.teamBossReward.rank < 4)
        {
            mLabels["RankValue"].enabled = false;
            mSprites["Rank1"].enabled = resMsg.teamBossReward.rank == 1;
            mSprites["Rank2"].enabled = resMsg.teamBossReward.rank == 2;
            mSprites["Rank3"].enabled = resMsg.teamBossReward.rank == 3;
        }
        else
        {
            mLabels["RankValue"].enabled = true;
            mLabels["RankValue"].text = resMsg.teamBossReward.rank.ToString();
            mSprites["Rank1"].enabled = false;
            mSprites["Rank2"].enabled = false;
            mSprites["Rank3"].enabled = false;
        }
        
        // 奖励倍数
        DataProperty.Data constConfigData = DataProperty.DataListManager.inst.GetData("ConstConfig", 1);
        Dictionary<int, float> factorDic = new Dictionary<int, float>();
        // The setting is a '|'-separated list of rank:factor pairs, e.g. "1:2|2:1.5" maps rank 1
        // to 2 and rank 2 to 1.5. A repeated rank would make Dictionary.Add throw.
        string[] rankFactors = constConfigData.GetString("TeamBossRankFactor").Split('|');
        foreach (var rankFactor in rankFactors)
        {
            var array = rankFactor.Split(':');
            factorDic.Add(ZALVEROUtil.ToInt(array[0]), ZALVEROUtil.ToFloat(array[1]));
        }
        // A rank with no factor entry leaves the multiplier label empty.
        if (factorDic.ContainsKey(resMsg.teamBossReward.rank))
        {
            mLabels["GoldTimes"].text = string.Format(TEXT.LABEL("WorldBossResGold"), factorDic[resMsg.teamBossReward.rank]);
        }
        else
        {
            mLabels["GoldTimes"].text = string.Empty;
        }

        // 奖励内容
        string killCamp = string.Empty;

        // One pass sums every entry's damage for the ranking rows and finds the killer's camp
        // sprite.
        int allDamage = CalcAllDamage(resMsg.teamBossReward.rankList, resMsg.teamBossReward.heroName, out killCamp);

        // The killer is found by comparing names with the current player's name.
        if (resMsg.teamBossReward.heroName == PLAYER.CurrentActorInfo.name)
        {
            mLabels["KillReward"].text = TEXT.LABEL("WorldBossResKillReward1");
            killReward.gameObject.SetActive(true);
            hero.gameObject.SetActive(false);

            foreach (var item in resMsg.teamBossReward.Rewards)
            {
                // Only IDs 1 and 3 are shown, each in the label named by its coin name plus
                // Value2.
                if (item.RewardId == 1 || item.RewardId == 3)
                    mLabels[Coin.QueryCoinName(item.RewardId)+"Value2"].text = item.Number.ToString();
            }
        }
        else
        {
            mLabels["KillReward"].text = TEXT.LABEL("WorldBossResKillReward2");
            killReward.gameObject.SetActive(false);
            hero.gameObject.SetActive(true);
            mLabels["PName"].text = resMsg.teamBossReward.heroName;
            mSprites["PCamp"].spriteName = killCamp;
        }

        ClearGrid(grid);
        ClearGrid(gridRank);

        // 参与奖
        foreach (var item in resMsg.Rewards)
        {
            // IDs 1 and 3 fill coin labels ending in Value1, and ID 2 is added straight to the
            // Coupon currency; every other ID becomes a grid item.
            if (item.RewardId == 1 || item.RewardId == 3)
                mLabels[Coin.QueryCoinName(item.RewardId) + "Value1"].text = item.Number.ToString();
            else if (item.RewardId == 2)
            {
                PLAYER.Currrencise[CurrenciesType.Coupon]+=item.Number;
              }
            else
            {
                ListItem_ItemNew tempItem = UI.CreateListItem<ListItem_ItemNew>(grid);
                // Item IDs are split by range: below 1000 is a plain item, 40000001 to 49999999 is
                // a pet from the Pet table, and any other ID is a card from the Card table. For
                // example, 45000000 is read as a pet.
                if (item.RewardId < 1000)
                {
                    tempItem.Init(item.RewardId, item.Number, true);
                }
                else if (item.RewardId > 40000000 && item.RewardId < 50000000)
                {
                    DataProperty.Data tempData = DataProperty.DataListManager.inst.GetData("Pet", item.RewardId);
                    Share.PetInfo tempInfo = new Share.PetInfo(tempData);
                    tempItem.Init(tempInfo, item.Number);
                    tempItem.SetCount(item.Number);
                }
                else
                {
                    DataProperty.Data tempData = DataProperty.DataListManager.inst.GetData("Card", item.RewardId);
                    Share.CardInfo tempInfo = new Share.CardInfo(tempData);
                    tempItem.Init(tempInfo, false, false, true);                   
                    tempItem.SetCount(item.Number);
                }

                tempItem.HideRedDot();
            }
        }

        Debug.Log("PLAYER.Currrencise[CurrenciesType.TeamBossDungeonCount]: " + PLAYER.Currrencise[CurrenciesType.TeamBossDungeonCount]);


        // An empty reward list shows the no-damage tip, and it takes precedence over a negative
        // dungeon count.
        if (resMsg.Rewards.Count == 0)
        {
            mLabels["Tip"].text = TEXT.MESSAGE("NoDamage");
        }
        else if (PLAYER.Currrencise[CurrenciesType.TeamBossDungeonCount] < 0)
        {
            mLabels["Tip"].text = TEXT.MESSAGE("NoCount");
        }
        else
        {
            mLabels["Tip"].text = string.Empty;
        }

        // The earlier ClearGrid destroyed the old items immediately, so Reposition lays out only
        // the new ones.
        grid.GetComponent<UIGrid>().Reposition();

        // 排行榜
        foreach (var item in resMsg.teamBossReward.rankList)
        {
            // Each row gets the total damage along with its own entry.
            var tempItem = UI.CreateListItem<ListItem_WorldBossRes>(gridRank);
            tempItem.Init(item, allDamage);
        }

        mLabels["RankTip"].text = string.Format(TEXT.LABEL("WorldBossResRankTip"), PLAYER.curTBDInfo.BossName, resMsg.teamBossReward.heroName);

        string todayDamage = string.Empty;
        // The count line stays empty when the count is 0 or less.
        var todayCount = GetTodayCount();
        if (todayCount > 0)
        {
            todayDamage = "[C2B0A0]" + TEXT.LABEL("BossTime") + "[-][FFD53A]" + todayCount + "[C2B0A0]" + TEXT.LABEL("BossTimeValue") + "[-]";
        }
        mLabels["Text"].text = TEXT.LABEL("BossReward");
        mLabels["TextValue"].text = todayDamage;

        gridRank.GetComponent<UIGrid>().Reposition();
    }

    void ClearGrid(Transform grid)
    {
        // Immediate destruction lowers childCount at once, so this loop ends once the grid is
        // empty.
        while (grid.childCount > 0)
        {
            DestroyImmediate(grid.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// camp stays empty if no entry's name matches heroName. Otherwise camp 1 maps to "zylm" and
    /// any other value to "hjwd".
    /// </summary>
    int CalcAllDamage(List<PKS_ZC_DAMAGE_RANK> list, string heroName, out string camp)
    {
        int allDamage = 0;
        camp = string.Empty;
        foreach (var item in list)
        {
            allDamage += item.damage;
            if (item.name == heroName)
            {
                camp = item.camp == 1 ? "zylm" : "hjwd";
            }
        }

        return allDamage;
    }

    int GetTodayCount()
    {
        var activityInfo = DataProperty.DataListManager.inst.GetData("Activity", 1);
        return PLAYER.Currrencise[CurrenciesType.TeamBossDungeonCount];
    }

    void OnBackBtnClick(GameObject go)
    {
        SetVisible(false, false, false);
    }

    /// <summary>
    /// Uses the same countdown as the leave timer, including the limit of under 3600 seconds. At
    /// zero it calls MonoBehaviour.Invoke with finishCall, so the name must match a method on this
    /// component.
    /// </summary>
    private IEnumerator DoTimer(int seconds, UILabel label, string finishCall)
    {
        var lastTime = Time.time;
        var hour = 0;
        var minute = seconds / 60;
        var second = seconds % 60;

        var dt = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, hour, minute, second);
        label.text = "[FF4A4A]" + string.Format("{0:ss}", dt) + "[-][FFD53B]秒之后自动关闭[-]";
        while (hour > 0 || minute > 0 || second > 0)
        {
            if (Time.time - lastTime >= 1)
            {
                second--;
                if (second < 0)
                {
                    second = 59;
                    minute--;
                }
                if (minute < 0)
                {
                    minute = 59;
                    hour--;
                }
                if (hour < 0)
                {
                    hour = 0;
                }
                lastTime = Time.time;
                dt = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, hour, minute, second);
                label.text = "[FF4A4A]" + string.Format("{0:ss}", dt) + "[-][FFD53B]秒之后自动关闭[-]";
            }
            yield return new WaitForEndOfFrame();
        }
        Invoke(finishCall, 0);
    }

    protected override void OnOpen()
    {
        PLAYER.DisableAutoHuntMode();
        if (UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
        {
            PLAYER.ResetAuto(false);
        }

        this.StartCoroutine(SOUND.PlaySoundDelay("Sound/system/dun_complete2", 0.15f));
        this.StartCoroutine(SOUND.PlaySoundDelay("Sound/system/jjc_huanhu", 0.3f));
        // "Close" is resolved by name at run time, so renaming Close stops the automatic close
        // without a compile error.
        StartCoroutine(DoTimer(60, mLabels["Timer"], "Close"));
        // After 0.41 seconds the time scale is set back to 1 and fixedDeltaTime to 0.03 times that
        // scale.
        StartCoroutine(Open_delaytime(0.41f));
        // The ranking view starts hidden each time the panel opens.
        rank.gameObject.SetActive(false);
    }
    IEnumerator Open_delaytime(float delaytime)
    {
        yield return new WaitForSeconds(delaytime);
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.03f * Time.timeScale;
        SOUND.PlaySound("Sound/system/sys_status_wiz_up");
    }
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_WorldBossRes>(this);
        EnableFade(0.3f,0.15f);
        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);
        titleTexture = this.transform.FindChild("Texture").GetComponent<UITexture>();
        grid = this.transform.Find("All/Item/ItemRoot/GridRoot");
        gridRank = this.transform.Find("Rank/ScrollView/Grid");
        killReward = this.transform.Find("All/killReward");
        hero = this.transform.Find("All/hero");
        rank = this.transform.Find("Rank");
        all = this.transform.Find("All");

        UIEventListener.Get(this.mSprites["Close"].gameObject).onClick = OnBackBtnClick;
        UIEventListener.Get(this.mSprites["Rank"].gameObject).onClick = OnRankBtnClick;
    }

    void OnRankBtnClick(GameObject go)
    {
        // Both views are flipped together, so they stay opposite if they start opposite. The
        // sprite then names the view you can switch to.
        all.gameObject.SetActive(!all.gameObject.activeSelf);
        rank.gameObject.SetActive(!rank.gameObject.activeSelf);
        if (rank.gameObject.activeSelf)
        {
            mSprites["RankText"].spriteName = "returnRes";
        }
        else
        {
            mSprites["RankText"].spriteName = "viewRank"; 
        }

    }

    #region AutoHunt
    /// <summary>
    /// This is the target that DoTimer calls by name through Invoke when the countdown ends.
    /// </summary>
    void Close()
    {
        OnBackBtnClick(null);
    }
    #endregion
}
