/*
 * Drives the panel for the player's own family: header labels, a pooled member list, a
 * declaration/announcement text area, and buttons that open other family features. OnAwake finds
 * the widgets, wires every button and registers two currency callbacks that keep the contribution
 * label and the player's own member row current. Init fills the view from a FamilyInfo and must
 * run after OnAwake, since it reads the label and sprite dictionaries and the FamilyManager built
 * there. The text area has a read mode and an edit mode. The current tab is stored only in the
 * "Announce" sprite's name, which IsDeclarationMode reads back when saving.
 */
using System.Collections.Generic;
using UnityEngine;

public class Panel_FamilyDetail : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    private FamilyInfo mInfo;
    private UIGrid mMemGrid;
    private UIScrollView mScrollView;
    private UIInput mWordInput;
    private FamilyManager mManager;
    /// <summary>
    /// Row of the member list that shows the current player. The contribution callbacks
    /// re-initialise this row so its numbers stay current without rebuilding the grid.
    /// </summary>
    private ListItem_FamilyMem mOwnerMem;
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_FamilyDetail>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mMemGrid = transform.Find("Right/ScrollView/Grid").GetComponent<UIGrid>();
        mWordInput = transform.Find("Left/Word/Input").GetComponent<UIInput>();
        mScrollView = transform.Find("Right/ScrollView").GetComponent<UIScrollView>();

        UIEventListener.Get(mSprites["Quit"].gameObject).onClick = OnQuitClick;
        UIEventListener.Get(mSprites["Practice"].gameObject).onClick = OnPracticeClick;
        UIEventListener.Get(mSprites["Bless"].gameObject).onClick = OnBlessClick;
        UIEventListener.Get(mSprites["Battle"].gameObject).onClick = OnBattleClick;
        UIEventListener.Get(mSprites["ApplyList"].gameObject).onClick = OnApplyListClick;
        UIEventListener.Get(mSprites["Home"].gameObject).onClick = OnFamilyDungeonClick;
        UIEventListener.Get(mSprites["Word"].gameObject).onClick = OnWordClick;
        UIEventListener.Get(mSprites["Announce"].gameObject).onClick = OnAnnounceClick;
        UIEventListener.Get(mSprites["Edit"].gameObject).onClick = OnEditClick;
        UIEventListener.Get(mSprites["Confirm"].gameObject).onClick = OnSaveConfirm;
        UIEventListener.Get(mSprites["Cancel"].gameObject).onClick = OnSaveCancel;
        mSprites["Confirm"].gameObject.SetActive(false);
        mSprites["Cancel"].gameObject.SetActive(false);
        mWordInput.gameObject.SetActive(false);

        mManager = FamilyManager.Inst;
        mScrollView.onDragFinished = OnDragFinish;
        // Both currency callbacks are keyed by this GameObject's instance ID. One fires when
        // spendable contribution changes and the other when frozen contribution changes.
        PLAYER.RegisterCoinTask(CurrenciesType.FamilyContribution, UpdateContribution, gameObject.GetInstanceID());
        PLAYER.RegisterCoinTask(CurrenciesType.FamilyFreezeContribution, UpdateUnlockContribution, gameObject.GetInstanceID());
        //家族城
        if (CFG.IsFamilyEnable())
        {
            mSprites["Battle"].gameObject.SetActive(true);
            mSprites["Home"].gameObject.SetActive(true);
        }
        else
        {
            mSprites["Battle"].gameObject.SetActive(false);
            mSprites["Home"].gameObject.SetActive(false);
        }
		//家族战关闭家族城放不放开不影响
        if(CFG.IsFamilyBattleEnable()){
            mSprites["Battle"].gameObject.SetActive(true);
        }
        else{
            mSprites["Battle"].gameObject.SetActive(false);
        }
    }
    // for family dungeon
    public void UpdateFamilyDungeonRedEvent()
    {
        // Shows or hides the red-dot child of the "Home" button, using the dungeon manager's flag.
        bool redEvent = FamilyDungeonManager.Inst.RedEvent;
        ((Transform)mSprites["Home"].transform.FindChild("Sprite_Red")).gameObject.SetActive(redEvent);
    }
    public void ResetScrollPos()
    {
        // Puts the list back at a fixed start position. The clip offset and the local position are
        // set together because an NGUI scroll view moves both in opposite directions.
        mScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 21f);
        mScrollView.transform.localPosition = new Vector3(-5.5f, -89, 0f);
    }
    private void OnDragFinish()
    {
        Vector2 offset = mScrollView.GetComponent<UIPanel>().clipOffset;
        SpringPanel sp = mScrollView.gameObject.GetComponent<SpringPanel>();
        // Requests the next page of members once a drag leaves the clip offset below zero while
        // the spring panel is still active. Pages are requested for mManager.CurInfo, not for
        // mInfo.
        if (offset.y < 0f && null != sp && sp.enabled)
        {
            mManager.RequestNextMemberPage(mManager.CurInfo);
        }
    }
    private void UpdateContribution(int before, int after)
    {
        // Unity's overloaded == treats a destroyed component as null, so this stops a callback
        // from a destroyed panel. Hidden panels are skipped as well.
        if (this == null) return;
        if (gameObject == null || gameObject.activeSelf == false) return;

        int delta = after - before;
        // Only a gain raises the member's history total. For example, going from 100 to 130 gives
        // delta 30, which is added here. The family total on the later line takes delta as it is,
        // sign included.
        if (delta > 0)
        {
            mManager.CurMemInfo.HistoryContribution += delta;
        }

        if (mManager.CurMemInfo != null && mManager.CurInfo != null)
        {
            // The member's spendable contribution is read again from the player's currency store
            // rather than derived from delta.
            mManager.CurMemInfo.Contribution = PLAYER.Currrencise[CurrenciesType.FamilyContribution, null];
            mManager.CurInfo.HistoryContribution += delta;
            mLabels["Contribution"].text = string.Format(TEXT.LABEL("FamilyContribution"), mManager.CurInfo.HistoryContribution, mManager.CurInfo.NextLevelContribution);
            if (mOwnerMem != null) mOwnerMem.Init(mManager.CurMemInfo);
        }
    }
    private void UpdateUnlockContribution(int before, int after)
    {
        if (this == null) return;
        if (gameObject == null || gameObject.activeSelf == false) return;

        // When frozen contribution changes, both history totals move by the signed delta. The
        // member's spendable Contribution is not touched.
        int delta = after - before;
        if (mManager.CurMemInfo != null && mManager.CurInfo != null)
        {
            mManager.CurMemInfo.HistoryContribution += delta;
            mManager.CurInfo.HistoryContribution += delta;
            mLabels["Contribution"].text = string.Format(TEXT.LABEL("FamilyContribution"), mManager.CurInfo.HistoryContribution, mManager.CurInfo.NextLevelContribution);
            if (mOwnerMem != null) mOwnerMem.Init(mManager.CurMemInfo);
        }
    }
    public void Init(FamilyInfo info)
    {
        mInfo = info;
        mLabels["Name"].text = mInfo.Name;
        mLabels["Top"].text = string.Format(TEXT.LABEL("FamilyTop"), info.TopOne.Name);
        mLabels["ID"].text = string.Format(TEXT.LABEL("FamilyID"), info.ID);
        mLabels["Level"].text = string.Format(TEXT.LABEL("FamilyLevel"), info.Level);
        mLabels["Member"].text = string.Format(TEXT.LABEL("FamilyMember"), info.TotalMemCnt, info.MaxMem);
        // The numerator comes from the passed info, but the next-level target comes from
        // mManager.CurInfo.
        mLabels["Contribution"].text = string.Format(TEXT.LABEL("FamilyContribution"), info.HistoryContribution, mManager.CurInfo.NextLevelContribution);
        mLabels["Word"].text = info.Declaration;
        // Only the family's TopOne may edit the text, so the Edit button is shown only when that
        // UID is the current player's.
        if (mInfo.TopOne.Uid == PLAYER.CurrentActorInfo.uid)
        {
            mSprites["Edit"].gameObject.SetActive(true);
        }
        else
        {
            mSprites["Edit"].gameObject.SetActive(false);
        }
        UpdateGrid(FamilyManager.Inst.GetMemberList(mInfo.MemDic), mMemGrid);
        mLabels["OnLine"].text = string.Format(TEXT.LABEL("PlayerOnlineAmount"), mInfo.OnlineCnt);
        mMemGrid.Reposition();

        // Moves Panel_Camp's close callback onto the bless panel before clearing the flag. The
        // callback then runs when the bless panel closes, and no longer when the camp panel
        // closes.
        if (mManager.BlessOpenInQuest)
        {
            System.Action callback = null;
            callback = UI.GetPanel<Panel_Camp>().OnCloseEvent; // 避免回调此次请求的祝福面板
            UI.GetPanel<Panel_Camp>().OnCloseEvent = null; 
            OnBlessClick(null);
            mManager.BlessOpenInQuest = false; 
            UI.GetPanel<Panel_FamilyBless>().OnCloseEvent = callback;
        }
        // Always opens on the declaration tab, which also resets the tab sprites and label
        // colours.
        SwitchWordMode(true);
    }
    public void RefreshMemList()
    {
        mMemGrid.Reposition();
    }
    public void UpdateApplyBtnEvent(bool enable)
    {
        ((Transform)mSprites["ApplyList"].transform.FindChild("Sprite_Red")).gameObject.SetActive(enable);
    }
    /// <summary>
    /// Reuses existing grid children, adds new rows only when there are more items, and hides the
    /// rest. With 3 children and 5 items, rows 0–2 are reused and 3–4 are created. With 5 children
    /// and 2 items, rows 2–4 are hidden.
    /// </summary>
    private void UpdateGrid(List<FamilyMemberInfo> items, UIGrid grid)
    {
        int size = grid.transform.childCount;
        int i = 0;
        for (; i < items.Count; ++i)
        {
            ListItem_FamilyMem cpnt;
            if (i < size)
            {
                cpnt = grid.transform.GetChild(i).GetComponent<ListItem_FamilyMem>();
            }
            else
            {
                cpnt = UI.CreateListItem<ListItem_FamilyMem>(grid.transform, Vector3.zero, null, "UI/ListItem/Family/");
            }
            grid.transform.GetChild(i).gameObject.SetActive(true);
            cpnt.gameObject.SetActive(true);
            cpnt.Init(items[i]);
            // Remembers the row for the current player so the contribution callbacks can refresh
            // it.
            if (items[i].Uid == mManager.CurMemInfo.Uid)
            {
                mOwnerMem = cpnt;
            }
        }
        for (; i < size; ++i)
        {
            grid.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    private void OnAnnounceClick(GameObject obj)
    {
        // Switching tabs first leaves edit mode, so an unsaved edit is dropped.
        BackFromEdit();
        SwitchWordMode(false);
    }
    private void OnWordClick(GameObject obj)
    {
        BackFromEdit();
        SwitchWordMode(true);
    }
    private void OnEditClick(GameObject obj)
    {
        // Enters edit mode only once. The input is pre-filled with prompt text, and Edit is
        // swapped for Confirm and Cancel.
        if (!mWordInput.gameObject.activeSelf)
        {
            mWordInput.value = TEXT.LABEL("ContentInput");
            mWordInput.gameObject.SetActive(true);
            mLabels["Word"].gameObject.SetActive(false);
            mSprites["Confirm"].gameObject.SetActive(true);
            mSprites["Cancel"].gameObject.SetActive(true);
            mSprites["Edit"].gameObject.SetActive(false);
        }
    }
    private void OnQuitClick(GameObject obj)
    {
        mManager.Quit();
    }
    private void OnBlessClick(GameObject obj)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        var panel = UI.GetPanel<Panel_FamilyBless>();
        panel.Init(mManager.CurInfo);
        panel.SetVisible(true, false, false);
    }

    private void BackFromEdit()
    {
        mWordInput.gameObject.SetActive(false);
        mLabels["Word"].gameObject.SetActive(true);
        mSprites["Confirm"].gameObject.SetActive(false);
        mSprites["Cancel"].gameObject.SetActive(false);
        if (mInfo.TopOne.Uid == PLAYER.CurrentActorInfo.uid)
        {
            mSprites["Edit"].gameObject.SetActive(true);
        }
        else
        {
            mSprites["Edit"].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Reply handler for either save request. It leaves edit mode and shows the saved text.
    /// </summary>
    private void OnSaveCB(string str)
    {
        BackFromEdit();
        mLabels["Word"].text = str;
    }
    private void OnSaveConfirm(GameObject obj)
    {
        // Declaration text is limited to 25 characters and announcement text to 36. Text over the
        // limit shows a floating message and nothing is sent.
        if (IsDeclarationMode())
        {
            if (mWordInput.value.Length > 25)
            {
                UI.FloatingBox(TEXT.MESSAGE("FamilyContentError"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
                return;
            }
            mManager.SendDeclaration(mWordInput.value);
            mManager.OnSaveDeclaration = OnSaveCB;
        }
        else
        {
            if (mWordInput.value.Length > 36)
            {
                UI.FloatingBox(TEXT.MESSAGE("FamilyNoticeError"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
                return;
            }
            mManager.SendAnnounce(mWordInput.value);
            mManager.OnSaveAnnounce = OnSaveCB;
        }
    }
    private void OnSaveCancel(GameObject obj)
    {
        BackFromEdit();
    }
    private void OnFamilyDungeonClick(GameObject obj)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);

        int unlockLevel = 0;
        // Checks two gates in order: first the family level, then the player's level. Each check
        // fills unlockLevel with the level needed, and that number goes into the message.
        if (!FamilyDungeonManager.Inst.IsFamilyLevelUnlock(FamilyManager.Inst.CurInfo.Level, out unlockLevel))
        {
            UI.FloatingBox(string.Format(TEXT.MESSAGE("FamilyLevelForbidden"), unlockLevel),
                100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }
        if (!FamilyDungeonManager.Inst.IsActorLevelUnlock(out unlockLevel))
        {
            UI.FloatingBox(string.Format(TEXT.MESSAGE("LevelForbidden"), unlockLevel),
                100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }
        FamilyDungeonManager.Inst.RequesetFamilyDungeonInfo();
    }
    private void OnApplyListClick(GameObject obj)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);

        // Sets the reply handler before the request, so the response opens the apply-list panel
        // with the returned entries.
        mManager.OnApplyList = OnApplyListCB;
        mManager.SendRequestApplyList();
    }
    private void OnApplyListCB(List<ApplyInfo> list)
    {
        var panel = UI.GetPanel<Panel_FamilyApplyList>();
        panel.Init(list);
        panel.SetVisible(true, false, false);
    }
    private void OnBattleClick(GameObject obj)
    {
        FamilyBattleManager.inst.OpenFamilyBattleEntry();

    }
    private void OnPracticeClick(GameObject obj)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        mManager.SendPracticeInfo();
    }
    private void SwitchWordMode(bool enable)
    {
        // true selects the declaration tab and false the announcement tab. The two tabs' sprite
        // names and label colours are swapped, and the stored text for that tab is shown.
        if (enable)
        {
            mSprites["Word"].spriteName = "word_unselect1";
            mSprites["Announce"].spriteName = "word_unselect";
            mLabels["Word"].text = mInfo.Declaration;
            mLabels["right"].color = new Color(141f / 255, 108f / 255, 106f / 255);
            mLabels["left"].color = new Color(89f / 255, 67f / 255, 55f / 255);
        }
        else
        {
            mSprites["Word"].spriteName = "word_unselect";
            mSprites["Announce"].spriteName = "word_unselect1";
            mLabels["Word"].text = mInfo.Announcement;
            mLabels["left"].color = new Color(141f / 255, 108f / 255, 106f / 255);
            mLabels["right"].color = new Color(89f / 255, 67f / 255, 55f / 255);
        }
    }
    private bool IsDeclarationMode()
    {
        // The declaration tab is active when "Announce" carries "word_unselect", which is what
        // SwitchWordMode(true) sets.
        return mSprites["Announce"].spriteName == "word_unselect";
    }
}
