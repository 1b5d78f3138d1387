/*
 * Entry panel for the weekly honor battle. It shows the opening weekday and time from
 * HonorBattleManager and a reward text inside a scrollable preview. It also wires buttons for
 * preview, ranking, reward claim, entry and close. Entry checks the open time and map level, then
 * sets the warp target and switches the player into the warp state.
 */
using System;
using Util;
using UnityEngine;
using System.Collections.Generic;

public class Panel_HonorBattle : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    GameObject mRewardPreview;

    Transform scrollView;

    public Panel_HonorBattle() { }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_HonorBattle>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mRewardPreview = transform.Find("Reward").gameObject;
        scrollView = mRewardPreview.transform.Find("ScrollView");

        // The preview is hidden at wake; OnOpen shows it again and resets its scroll position.
        mRewardPreview.gameObject.SetActive(false);

        Init();
        mLabels["title"].text = TEXT.LABEL("HonorBattleTitle").Replace(@"\n","\n");
    }

    protected override void OnOpen()
    {
        mRewardPreview.SetActive(true);

        scrollView.localPosition = new Vector3(156, 40, 0);
        // Sets the scroll start position and its clip offset together; OnPreviewClick offsets both
        // from these base values.
        scrollView.GetComponent<UIPanel>().clipOffset = Vector2.up * (-9);

        UpdateInfo();
    }

    #region private 
    private void Init()
    {
        UIEventListener.Get(mSprites["Preview"].gameObject).onClick = OnPreviewClick;
        UIEventListener.Get(mSprites["Rank"].gameObject).onClick = OnRankClick;
        UIEventListener.Get(mSprites["Reward"].gameObject).onClick = OnRewardClick;
        UIEventListener.Get(mSprites["Close"].gameObject).onClick += OnCloseClick;
        UIEventListener.Get(mSprites["Entry"].gameObject).onClick += OnEntryClick;
    }

    private void UpdateInfo()
    {
        HonorBattleManager hbm = Singleton<HonorBattleManager>.inst;
        mLabels["OpenTime"].text = string.Format(TEXT.LABEL("EveryWeek"), GetDayInWeek((int)hbm.StartTime.DayOfWeek), hbm.StartTime.Hour, hbm.StartTime.Minute);
        mLabels["Reward"].text = TEXT.LABEL("HonorBattleReward");
    }

    /// <summary>
    /// Maps DayOfWeek numbers, where Sunday is 0, to labels. Values 1 to 6 use "One" to "Six", 0
    /// uses "Seven", and any other value gives an empty string.
    /// </summary>
    private string GetDayInWeek(int dayInWeek)
    {
        string day = string.Empty;

        switch (dayInWeek)
        {
            case 1:
                day = TEXT.LABEL("One");
                break;
            case 2:
                day = TEXT.LABEL("Two");
                break;
            case 3:
                day = TEXT.LABEL("Three");
                break;
            case 4:
                day = TEXT.LABEL("Four");
                break;
            case 5:
                day = TEXT.LABEL("Five");
                break;
            case 6:
                day = TEXT.LABEL("Six");
                break;
            case 0:
                day = TEXT.LABEL("Seven");
                break;
        }

        return day;
    }

    private void OnRewardMaskClick(GameObject obj)
    {
        mRewardPreview.SetActive(false);
    }

    private void OnEntryClick(GameObject obj)
    {
        // The checks stop at the first failure: open time first, then the map level requirement.
        if (!Singleton<HonorBattleManager>.inst.CanIn)
        {
            UI.FloatingBox(TEXT.MESSAGE("HonorNotOpenTime"));
            return;
        }

        if (!Singleton<HonorBattleManager>.inst.MapOpen())
        {
            UI.FloatingBox(TEXT.MESSAGE("MapLevelLimit"));
            return;
        }

        // Auto-pathfinding is reset (flag 0, empty target, type -1), and the battle map becomes
        // the warp destination before the state change.
        PLAYER.WrapToWorldMapIndex = Singleton<HonorBattleManager>.inst.BattleID;
        PLAYER.isAutoPathfinding = 0;
        PLAYER.autoPFTarget = string.Empty;
        PLAYER.autoPFType = -1;

        PLAYER.CurrentActorInfo.WrapInfo = Share.Actor_Info.QuestWrapStatus.Start;

        PLAYER.CurrentActor.ChangeState(CharacterState.WRAP,true);
    }

    private void OnPreviewClick(GameObject obj)
    {
        mRewardPreview.SetActive(true);
        // Any running SpringPanel is removed first so it cannot pull the view back while the
        // position is set.
        GameObject.DestroyImmediate(scrollView.GetComponent<SpringPanel>());        
        // height is how far the reward label overflows the clip region. Moving the panel up by it
        // and the clip offset down by it, as NGUI scrolling does, shows the end of the text. A
        // 500-high label in a 300-high clip gives 200, so y becomes 240 and the offset -209.
        var height = mLabels["Reward"].height - scrollView.GetComponent<UIPanel>().baseClipRegion.w;
        scrollView.localPosition = new Vector3(156, 40 + height, 0);
        scrollView.GetComponent<UIPanel>().clipOffset = Vector2.up * (-9 - height);
    }

    private void OnRankClick(GameObject obj)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        var panel = UI.GetPanel<Panel_Ranks>();
        panel.SetMode(Panel_Ranks.Mode.Honor);
        panel.SetVisible(true);
        // Players in any other camp get no preselected tab.
        if (PLAYER.campType == Util.CampType.camp1)
        {
            panel.SetSelect("HonorBattle", "HonorFreedom", "HonorBattle");
        }
        else if (PLAYER.campType == Util.CampType.camp2)
        {
            panel.SetSelect("HonorBattle", "HonorRoyal", "HonorBattle");
        }
        SetVisible(false);
    }

    private void OnRewardClick(GameObject obj)
    {
        NET.GAME_REQ.Requset_HonorBattleReward();
    }

    private void OnIClick(GameObject go)
    {
    }

    //关闭
    private void OnCloseClick(GameObject go)
    {
        SetVisible(false);
    }

    #endregion
}
