/*
 * Shows the results of a ten-time baptize on one equipment card and lets the player keep one or
 * roll again. Init either fills the result rows from the server list or clears them. It then loads
 * the three lock toggles saved for this card type and grade and refreshes the cost and the current
 * properties. Update watches the lock count every frame and refreshes the cost when it changes.
 * Save sends the chosen row index. Closing while rows are shown asks first and sends -1. Close
 * writes the locks back and destroys the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using static NET;
using Message.Server.Game.Protocol.ZC;

public class Panel_BaptizeTenResult : IPanel
{
    #region UI Param
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    #endregion

    private Share.CardInfo cardInfo;
    private UIToggle[] toggleLocks;
    private UIToggle[] toggleList;
    /// <summary>
    /// Count of active, ticked locks seen by the last Update. It selects the Lock{n} cost column in
    /// UpdateUI.
    /// </summary>
    public int curLocksNo = 0;
    private List<PKS_ZC_BAPTIZE_NatureGrade> allNatureList;
    /// <summary>
    /// Baptize grade. It keys the cost data and the saved lock preference, and indexes
    /// cardInfo.baptizeList as curLevel - 1.
    /// </summary>
    private int curLevel = 1;
    /// <summary>
    /// Material id parsed from the cost string in UpdateUI; reqMatCost below is the amount parsed
    /// from the same string. The material check and the get-material panel read both.
    /// </summary>
    private int reqMat;
    private int reqMatCost;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_BaptizeTenResult>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        // The lock toggles live under BG/Tick, and the code reads indices 0 to 2 directly, so at
        // least three must exist.
        toggleLocks = mSprites["BG"].transform.Find("Tick").GetComponentsInChildren<UIToggle>();
        // One toggle per result row. A toggle's index is the choice sent on Save.
        toggleList = transform.Find("Sprite_BG/Grid").GetComponentsInChildren<UIToggle>();

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
        UIEventListener.Get(mSprites["Save"].gameObject).onClick = OnClickSave;
        UIEventListener.Get(mSprites["TenAgain"].gameObject).onClick = OnClickBaptizeTen;
    }

    private void OnClickClose(GameObject go)
    {
        // An empty label "11" (row 1, property 1) means no results are shown, so the panel closes
        // without asking.
        if(mLabels["11"].text == string.Empty)
        {
            Close();
            return;
        }

        UI.MessageBox_YesNo(TEXT.MESSAGE("BaptizeCloseText"), new MessageCallback_YesNo(MessageCallBack));
    }

    /// <summary>
    /// On confirm, sends choice -1 instead of a row index, clears the show flag and closes.
    /// </summary>
    public void MessageCallBack(bool isOk)
    {
        if (isOk)
        {
            GAME_REQ.Request_ChooseBaptize(curLevel, cardInfo.uid, -1);
            PLAYER.isNeedToShowTenBaptize = false;
            Close();
        }
    }

    /// <summary>
    /// Unregisters the panel, then pushes the locks to the equipment panel and saves them. It shows
    /// the resource panel that UpdateUI hid, then destroys the object.
    /// </summary>
    public void Close()
    {
        UI.RemovePanel<Panel_BaptizeTenResult>(this);
        UpdateEquipOperation();
        SaveLocksToPref();
        ShowResourcePanel();
        Object.Destroy(this.gameObject);
    }

    /// <summary>
    /// Overload for fresh results: fills the rows and shows Save. The grade-only overload clears
    /// the rows and hides Save.
    /// </summary>
    public void Init(ulong uid, List<PKS_ZC_BAPTIZE_NatureGrade> list)
    {
        cardInfo = PLAYER.GetCardByUID(uid);
        UI.UpdateItemIconSprite(mSprites["Equip"],cardInfo.AtlasName, cardInfo.IconName);

        // InitList sets curLevel from the list, so it must run before the locks for that grade are
        // loaded.
        InitList(list);
        // Get the "Locks" which changes from player's pref
        GetLocksFromPref();
        UpdateUI();
        HideEffects();
        SetSaveButtonVisible(true);
    }

    public void Init(ulong uid, int grade)
    {
        cardInfo = PLAYER.GetCardByUID(uid);
        UI.UpdateItemIconSprite(mSprites["Equip"], cardInfo.AtlasName, cardInfo.IconName);

        curLevel = grade;
        ClearList();
        // Get the "Locks" which changes from player's pref
        GetLocksFromPref();
        UpdateUI();
        HideEffects();
        SetSaveButtonVisible(false);
    }

    public void InitList(List<PKS_ZC_BAPTIZE_NatureGrade> list)
    {
        // Entry a is a result row and nature b is a column. Labels are keyed row then column,
        // counting from 1, so a=2, b=0 writes label "31". curLevel ends up as the last entry's
        // grade.
        for (int a = 0; a < list.Count; a++)
        {
            // Load the Levels
            curLevel = list[a].grade;

            for (int b = 0; b < list[a].Natures.Count; b++)
            {
                // Load the Natures
                PKS_ZC_BAPTIZE_Nature nature = list[a].Natures[b];
                

                string s =  string.Format("{0}{1}", (a + 1), (b + 1));

                mLabels[s].text = cardInfo.GetNatureName(nature.id,nature.value,curLevel);
            }
        }
    }
    /// <summary>
    /// 获得玩家本地的锁
    /// </summary>
    public void GetLocksFromPref()
    {
        // A stored state of -1 leaves the toggles unchanged. Otherwise the state is expanded into
        // flags, and an empty list also leaves the toggles as they are.
        int state = cardInfo.GetBaptizeLocksPref(cardInfo.ItemType, curLevel);
        if (state != -1)
        {
            List<bool> l = cardInfo.SetupLocksFromState(state);

            if (l.Count > 0)
            {
                SetupLocksFromList(l);
            }
        }
    }

    public void SetupLocksFromList(List<bool> stateList)
    {
        // The list must hold at least three flags, one per lock.
        SetupLocks(stateList[0], stateList[1], stateList[2]);
    }

    public void SetupLocks(bool fir, bool sec, bool thi)
    {
		toggleLocks[0].value = fir;
		toggleLocks[1].value = sec;
		toggleLocks[2].value = thi;
    }

    /// <summary>
    /// Counts ticks only on toggles that are active and enabled, so a hidden lock never adds to the
    /// cost.
    /// </summary>
    public int GetLocksNo()
    {
        int count = 0;
        for (int i = 0; i < toggleLocks.Length; i++)
        {
            if (toggleLocks[i].isActiveAndEnabled)
            {
                if (toggleLocks[i].value)
                {
                    count++;
                }
            }
        }

        return count;
    }

    /// <summary>
    /// Unity per-frame message. UpdateUI reruns only when the lock count differs from the cached
    /// curLocksNo.
    /// </summary>
    public void Update()
    {
        if (GetLocksNo() != curLocksNo)
        {
            curLocksNo = GetLocksNo();
            UpdateUI();
        }
    }

    public void SaveLocksToPref()
    {
        cardInfo.SaveBaptizeLocksPref(cardInfo.ItemType, curLevel, CalLocksState());
    }

    /// <summary>
    /// Packs the three lock flags into the code that is saved per card type and grade. 0 means no
    /// lock, 1 to 3 one lock, 4 to 6 two locks and 7 all three; for example, first and third locked
    /// gives 5. The eight branches cover every combination of three flags.
    /// </summary>
    public int CalLocksState()
    {
        if(!toggleLocks[0].value && !toggleLocks[1].value && !toggleLocks[2].value)
        {
            return 0;
        }
        else if(toggleLocks[0].value && !toggleLocks[1].value && !toggleLocks[2].value)
        {
            return 1;
        }
        else if (!toggleLocks[0].value && toggleLocks[1].value && !toggleLocks[2].value)
        {
            return 2;
        }
        else if (!toggleLocks[0].value && !toggleLocks[1].value && toggleLocks[2].value)
        {
            return 3;
        }
        else if (toggleLocks[0].value && toggleLocks[1].value && !toggleLocks[2].value)
        {
            return 4;
        }
        else if (toggleLocks[0].value && !toggleLocks[1].value && toggleLocks[2].value)
        {
            return 5;
        }
        else if (!toggleLocks[0].value && toggleLocks[1].value && toggleLocks[2].value)
        {
            return 6;
        }
        else if (toggleLocks[0].value && toggleLocks[1].value && toggleLocks[2].value)
        {
            return 7;
        }
        return 8;
    }

    public void UpdateUI()
    {
        // The cost entry for this grade and lock count is split on ':'. Part 0 is the material id,
        // which is also used as the sprite name, and part 2 is the amount. Both must parse as
        // integers or Int32.Parse throws; part 1 is not read.
        DataProperty.Data data = DataProperty.DataListManager.inst.GetData("EquipBaptizeCost", curLevel);
        string costString = data.GetString(string.Format("Lock{0}", curLocksNo));
        string[] slice = costString.Split(':');
        // The card's current properties for this grade come from baptizeList[curLevel - 1], so
        // grade 1 reads index 0.
        List<PKS_ZC_BAPTIZE_Nature> list = cardInfo.baptizeList[curLevel-1].Natures;
        mLabels["Cost"].text = slice[2];
        mSprites["Material"].spriteName = slice[0];
        reqMat = System.Int32.Parse(slice[0]);
        reqMatCost = System.Int32.Parse(slice[2]);

        string emptytext = TEXT.LABEL("BaptizeTenEmpty");
        for (int i = 0; i < toggleLocks.Length; i++)
        {
            // Get the nature
            int nature = list[i].id;
            int value = list[i].value;
            // A property whose id or value is -1 shows the empty text instead of a name.
            if (nature != -1 && value != -1)
            {
                mLabels[string.Format("{0}{1}", "Property", i)].text = cardInfo.GetNatureName(list[i].id, list[i].value, curLevel);
            }
            else
            {
                mLabels[string.Format("{0}{1}", "Property", i)].text = emptytext;
            }
            
        }

        PLAYER.UpdateItemEdge(mSprites["EquipKuang"], cardInfo);
        // Every refresh hides the resource panel; Close shows it again.
        HideResourcePanel();
    }

    /// <summary>
    /// Returns the index of the first row that is both ticked and active, or -1 when there is none.
    /// </summary>
    public int GetToggleListIndex()
    {
        for (int a = 0; a < toggleList.Length; a++)
        {
            if (toggleList[a].value)
            {
                if (toggleList[a].isActiveAndEnabled)
                    return a;
            }
        }
        return -1;
    }



    /// <summary>
    /// Clears a fixed 10 x 3 grid of labels, from "11" up to "103" (a=9 gives "10", b=2 gives "3"),
    /// and unticks every row toggle.
    /// </summary>
    public void ClearList()
    {
        for (int a = 0; a < 10; a++)
        {
            for (int b = 0; b < 3; b++)
            {
                string s = string.Format("{0}{1}", (a + 1), (b + 1));
                mLabels[s].text = string.Empty;
            }
        }

        for (int a = 0; a < toggleList.Length; a++)
        {
            toggleList[a].value = false;
        }
    }

    /// <summary>
    /// Without Save, TenAgain moves to x 0. With Save shown, TenAgain sits at x 255.4 at the same
    /// height.
    /// </summary>
    public void SetSaveButtonVisible(bool visible)
    {
        mSprites["Save"].gameObject.SetActive(visible);
        if (!visible)
        {
            mSprites["TenAgain"].transform.localPosition = new Vector3(0, -268.5f);
        }
        else
        {
            mSprites["TenAgain"].transform.localPosition = new Vector3(255.4f, -268.5f);
        }
    }

    /// <summary>
    /// Sends the chosen row and saves the locks; the panel stays open.
    /// </summary>
    public void OnClickSave(GameObject go)
    {
        int i = GetToggleListIndex();
        if(i < 0)
        {
            UI.FloatingBox(TEXT.MESSAGE("BaptizeNeedToSelectOne"));
            return;
        }

        GAME_REQ.Request_ChooseBaptize(curLevel, cardInfo.uid, i);
        PLAYER.isNeedToShowTenBaptize = false;
        UpdateEquipOperation();
        SaveLocksToPref();
    }

    public void OnClickBaptizeTen(GameObject go)
    {
        // Having all three locks ticked is refused before the material check.
        if(toggleLocks[0].value && toggleLocks[1].value && toggleLocks[2].value)
        {
            UI.FloatingBox(TEXT.MESSAGE("ThreeLocks"));
            return;
        }
        if (CheckMatEnough(reqMat))
        {
            // When second confirmation is on and results are shown, Panel_SaveBaptizeResult takes
            // over, and no request is sent here.
            if (PLAYER.isNeedToShowBaptizeSecondConfirm && mLabels["11"].text != string.Empty)
            {
                Panel_SaveBaptizeResult panel = UI.GetPanel<Panel_SaveBaptizeResult>();
                panel.Init(cardInfo);
                panel.SetVisible(true);
            }
            else
            {
                SendTenRequest();
                UpdateEquipOperation();
                SaveLocksToPref();
            }
        }
        else
        {
            ShowGetMatNewPanel();
        }
    }

    public void SendTenRequest()
    {
        GAME_REQ.Request_BaptizeTen(curLevel, cardInfo.uid,
            toggleLocks[0].value, toggleLocks[1].value, toggleLocks[2].value);
    }

    public void UpdateEquipOperation()
    {
        Panel_EquipOperation eqPanel = UI.GetPanelExist<Panel_EquipOperation>();
        if (eqPanel != null)
        {
            eqPanel.mBaptize.GetComponent<ListItem_EquipBaptize>().SetupLocks(
                toggleLocks[0].value, toggleLocks[1].value, toggleLocks[2].value);
            eqPanel.FocusOn(cardInfo, 0);
        }
    }

    /// <summary>
    /// id only chooses which item is counted. The required amount is always reqMatCost from the
    /// last UpdateUI.
    /// </summary>
    public bool CheckMatEnough(int id)
    {
        int has = PLAYER.GetItemNum(id);
        if (has >= reqMatCost)
        {
            return true;
        }
        return false;
    }

    public void ShowGetMatNewPanel()
    {
        Panel_GetMaterialNew panel = UI.GetPanel<Panel_GetMaterialNew>();
        panel.prevPanel = NGUITools.FindInParents<IPanel>(this.gameObject);
        // Builds a card from the reqMat data entry only to pass its drop info. prevPanel is the
        // nearest IPanel found from this object upward.
        panel.Init(new Share.CardInfo(DataProperty.DataListManager.inst.GetData("Card", reqMat)).dropInfo);
        panel.SetVisible(true);
    }

    public void HideEffects()
    {
        Panel_EquipOperation eqPanel = UI.GetPanelExist<Panel_EquipOperation>();
        if (eqPanel != null)
        {
            eqPanel.mBaptize.GetComponent<ListItem_EquipBaptize>().ResetAllLevelEffect();
        }
    }

    /// <summary>
    /// Uses GetPanelExist with a null check, so hiding does nothing when no resource panel is
    /// returned. ShowResourcePanel uses GetPanel instead.
    /// </summary>
    public void HideResourcePanel()
    {
        Panel_Resources panel = UI.GetPanelExist<Panel_Resources>();
        if(panel != null)
        {
            panel.SetVisible(false);
        }
    }

    public void ShowResourcePanel()
    {
        Panel_Resources panel = UI.GetPanel<Panel_Resources>();
        if (panel != null)
        {
            panel.SetVisible(true);
        }
    }
}
