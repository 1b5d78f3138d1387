/*
 * Drives an equipment baptize panel made of a row of level buttons, three attribute lock toggles,
 * material cost labels and a condition panel for the next level that is not yet open. Init takes a
 * card, resets the level buttons, hides or locks them according to how many entries the card's
 * baptize list holds, and picks a level. OnSelectButton is the hub: it sets curLevel and
 * selectedLevelBtn, restores the saved lock state for that level, reads the cost table and fills
 * the attribute labels. Update polls the lock count every frame and refreshes costs when it
 * changes. Lock state is saved per item type and level before a level switch, before each baptize
 * request and on disable. The baptize buttons reject three locks, check material and then send a
 * one-time or ten-time request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ListItem_EquipBaptize : MonoBehaviour
{
    #region Data
    private Dictionary<string, UILabel> mLabels;                                                    // Lables
    private Dictionary<string, UISprite> mSprites;                                                  // Sprites
    private UIToggle[] toggleLocks;                                                                 // Locks
    private UIButton[] buttonLevels;                                                                // Levels
    private UISprite slider;                                                                        // background of buttons
    private UISprite background;                                                                    // total background of buttons
    private Share.CardInfo cardInfo;                                                                // already chose card
    /// <summary>
    /// Entry i holds the natures of level i+1; with n entries (n &gt;= 1), Init leaves n levels
    /// open.
    /// </summary>
    private List<Message.Server.Game.Protocol.ZC.PKS_ZC_BAPTIZE_NatureGrade> allNatureList;        // all attribute from one equipment
    /// <summary>
    /// Count of lock toggles that are on and active, as last seen by Update; it picks the Lock{n}
    /// cost column.
    /// </summary>
    public int curLocksNo = 0;                                                                      // lock no.
    private Transform scrollView;                                                                   // scrollview
    /// <summary>
    /// Item id from the first field of the cost entry; CheckMatEnough and ShowGetMatNewPanel use
    /// it.
    /// </summary>
    private int requiredMat;                                                                        // required mat id
    /// <summary>
    /// curLevel is 1-based while selectedLevelBtn is a 0-based button index; -1 means no level is
    /// chosen yet, so Init picks one.
    /// </summary>
    public int curLevel = 1;                                                                        // current level
    public int selectedLevelBtn = -1;                                                               // selected level button no
    private int oneMatReqNum;                                                                       // required one mat number
    private int tenMatReqNum;                                                                       // required 10 mat number
    private Transform conditionPanel;                                                               // condition limit panel
    private string equipLevelText;                                                                  // equip level text
    private string equipQualityText;                                                                // equip quality text
    private string lastGradeFullValueCountText;                                                     // last grade full value count text
    private string vipLevelText;                                                                    // vip level text
    private List<string> limitList = new List<string>();                                            // condition limitation list
    #endregion

    #region Public Methods
    /// <summary>
    /// Every named sprite used below must be present in mSprites, or the indexer throws. Level
    /// buttons are not wired here: ResetLevels and HideLevelsFrom assign their click handlers.
    /// </summary>
    private void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);
        allNatureList = new List<Message.Server.Game.Protocol.ZC.PKS_ZC_BAPTIZE_NatureGrade>();
        scrollView = this.transform.Find("ScrollView");
        slider = this.transform.Find("ScrollView/Slider/Foreground").GetComponent<UISprite>();
        background = this.transform.Find("ScrollView/Slider/Background").GetComponent<UISprite>();
        toggleLocks = this.transform.Find("Group").GetComponentsInChildren<UIToggle>();
        buttonLevels = this.transform.Find("ScrollView/Grid").transform.GetComponentsInChildren<UIButton>();
        conditionPanel = this.transform.Find("Panel_LimitCondition");
        conditionPanel.gameObject.SetActive(false);

        UIEventListener.Get(mSprites["Information"].gameObject).onClick = OnClickDetailInfo;
        UIEventListener.Get(mSprites["BaptizeOne"].gameObject).onClick = OnClickBaptizeOne;
        UIEventListener.Get(mSprites["BaptizeTen"].gameObject).onClick = OnClickBaptizeTen;
        UIEventListener.Get(mSprites["Add"].gameObject).onClick = OnClickAdd;
        UIEventListener.Get(mSprites["ConditionMask"].gameObject).onClick = OnClickConditionClose;
    }

    public void Update()
    {
        // Polling catches lock changes from any source, including toggle clicks and lock states
        // restored from prefs.
        if (GetLocksNo() != curLocksNo)
        {
            curLocksNo = GetLocksNo();
            UpdateRequiredMat();
        }
    }

    /// <summary>
    /// Shows the instruction panel with localized text and clears every level highlight effect.
    /// </summary>
    public void OnClickDetailInfo(GameObject go)
    {
        Panel_Instruction panel = UI.GetPanel<Panel_Instruction>();
        string titleText = TEXT.LABEL("BaptizeInstruction");
        string detailText = TEXT.LABEL("BaptizeInstructionDetail");
        panel.SetVisible(true);
        panel.Init(titleText, detailText);
        ResetAllLevelEffect();
    }

    public void OnClickMask(GameObject go)
    {
        CheckPlayAnimate();
    }

    /// <summary>
    /// Change button picture of levels, including on and off.
    /// </summary>
    /// <param name="go"></param>
    public void ButtonLevelsToggle(GameObject go)
    {
        // The button's GameObject name must parse as an integer and is used as the 0-based index.
        // Locks are saved first so they are stored under the old curLevel before OnSelectButton
        // changes it.
        int id = int.Parse(go.name);
        SaveLocksToPref();
        OnSelectButton(id);
    }

    /// <summary>
    /// Get active locks number. 0, 1, 2, 3.
    /// </summary>
    /// <returns></returns>
    public int GetLocksNo()
    {
        // Hidden or disabled toggles are skipped even when their value is on. For example, two
        // visible toggles on and one hidden one on give 2.
        int locksNo = 0;
        for (int i = 0; i < toggleLocks.Length; i++)
        {
            if (toggleLocks[i].isActiveAndEnabled && toggleLocks[i].value == true)
            {
                locksNo++;
            }
        }
        return locksNo;
    }

    /// <summary>
    /// For saving pref locks.
    /// </summary>
    public void SaveLocksToPref()
    {
        // Keyed by item type and current level; before the first Init there is no card and nothing
        // is saved.
        if (cardInfo != null)
            cardInfo.SaveBaptizeLocksPref(cardInfo.ItemType, curLevel, CalLocksState());
    }

    /// <summary>
    /// For getting pref locks.
    /// </summary>
    public void GetLocksFromPref()
    {
        // A stored value of -1 means nothing was saved, and state 0 is expanded instead. cardInfo
        // must already be set.
        int lockState = cardInfo.GetBaptizeLocksPref(cardInfo.ItemType, curLevel);
        if (lockState != -1)
        {
            List<bool> lockAllList = cardInfo.SetupLocksFromState(lockState);
            // An empty list leaves the toggles as they are.
            if (lockAllList.Count > 0)
            {
                SetupLocksFromList(lockAllList);
            }
        }
        else 
        { 
            List<bool> lockAllList = cardInfo.SetupLocksFromState(0);
            SetupLocksFromList(lockAllList);
        }
    }

    /// <summary>
    /// Encodes the three toggle values into one code: 0 means none, 1 to 3 mean a single lock at
    /// index 0 to 2, 4 means first+second, 5 means first+third, 6 means second+third and 7 means
    /// all three. Unlike GetLocksNo, it reads the values whatever the active state.
    /// </summary>
    public int CalLocksState()
    {
        if (toggleLocks[0].value == false && toggleLocks[1].value == false && toggleLocks[2].value == false) { return 0; }
        else if (toggleLocks[0].value == true && toggleLocks[1].value == false && toggleLocks[2].value == false) { return 1; }
        else if (toggleLocks[0].value == false && toggleLocks[1].value == true && toggleLocks[2].value == false) { return 2; }
        else if (toggleLocks[0].value == false && toggleLocks[1].value == false && toggleLocks[2].value == true) { return 3; }
        else if (toggleLocks[0].value == true && toggleLocks[1].value == true && toggleLocks[2].value == false) { return 4; }
        else if (toggleLocks[0].value == true && toggleLocks[1].value == false && toggleLocks[2].value == true) { return 5; }
        else if (toggleLocks[0].value == false && toggleLocks[1].value == true && toggleLocks[2].value == true) { return 6; }
        else if (toggleLocks[0].value == true && toggleLocks[1].value == true && toggleLocks[2].value == true) { return 7; }
        else return 8;
    }

    /// <summary>
    /// For setup locks from list.
    /// </summary>
    /// <param name="stateList"></param>
    public void SetupLocksFromList(List<bool> stateList)
    {
        // The list needs at least three entries.
        SetupLocks(stateList[0], stateList[1], stateList[2]);
    }

    public void SetupLocks(bool fir, bool sec, bool thi)
    {
        toggleLocks[0].value = fir;
        toggleLocks[1].value = sec;
        toggleLocks[2].value = thi;
    }

    public void UpdateRequiredMat()
    {        
        // The cost row is keyed by curLevel. The Lock{curLocksNo} column is a colon-separated item
        // id, one-time cost and ten-time cost. For example, 5:2:20 gives requiredMat 5,
        // oneMatReqNum 2 and tenMatReqNum 20.
        DataProperty.Data data = DataProperty.DataListManager.inst.GetData("EquipBaptizeCost", curLevel);
        string[] reqData = data.GetString(string.Format("Lock{0}", curLocksNo)).Split(':');
        UpdateMatSprites(reqData[0]);
        UpdateMatCosts(reqData[1], reqData[2]);
        // The material id doubles as the item whose owned count is shown.
        UpdateCurrency(int.Parse(reqData[0]));
    }

    public void UpdateMatSprites(string spriteNo)
    {
        // The id is also the sprite name for all three material logos.
        requiredMat = int.Parse(spriteNo);
        mSprites["PropLogo"].spriteName = spriteNo;
        mSprites["PropLogo1"].spriteName = spriteNo;
        mSprites["PropLogo10"].spriteName = spriteNo;
    }

    public void UpdateMatCosts(string one, string ten)
    {
        oneMatReqNum = int.Parse(one);
        tenMatReqNum = int.Parse(ten);
        mLabels["Num1"].text = one;
        mLabels["Num10"].text = ten;
    }

    public void UpdateCurrency(int currency)
    {
        // Shows 0 if the player has no card of that id, otherwise the owned count.
        Share.CardInfo info = PLAYER.GetCardByID(currency);
        if (info == null)
        {
            mLabels["PropNum"].text = "0";
        }
        else
        {
            mLabels["PropNum"].text = PLAYER.GetItemNum(currency).ToString();
        }
    }

    public void UpdateAttributes(int num)
    {
        string emptyText = TEXT.LABEL("BaptizeEmpty");
        // With no entries, allAttrList is null and every row gets the empty text. Otherwise num
        // must be a valid index into allNatureList.
        List<Message.Server.Game.Protocol.ZC.PKS_ZC_BAPTIZE_Nature> allAttrList = allNatureList.Count > 0 ? allNatureList[num].Natures : null;
        for (int i = 0; i < toggleLocks.Length; i++)
        {
            // Natures must have at least as many entries as there are lock toggles, because
            // attribute row i pairs with toggle i.
            int id = allAttrList != null ? allAttrList[i].id : -1;
            int grade = allAttrList != null ? allAttrList[i].value : -1;
            if (id != -1 && grade != -1)
            {
                string natureName = cardInfo.GetNatureName(allAttrList[i].id, allAttrList[i].value, curLevel);
                mLabels[string.Format("{0}{1}", "Attribute", i)].text = natureName;
            }
            else
            {
                mLabels[string.Format("{0}{1}", "Attribute", i)].text = emptyText;
            }
        }
    }

    public void OnDisable()
    {
        SaveLocksToPref();
    }

    public void OnSelectButton(int id)
    {
        // c ends as the index of the last button whose GameObject is still active, and is passed
        // to SetSliderWidth.
        int c = 0;
        for (int i = 0; i < buttonLevels.Length; i++)
        {
            if (id == i)
            {
                // Restored locks change the toggles, but UpdateRequiredMat uses curLocksNo as last
                // seen by Update. If the count changes, the next Update recomputes the costs.
                curLevel = i + 1;
                selectedLevelBtn = i;
                GetLocksFromPref();
                UpdateRequiredMat();
                UpdateAttributes(i);
                // The coroutine waits for the end of the frame before moving the scroll view.
                StartCoroutine(DoSVPos());
                buttonLevels[i].transform.Find("Checkmark").gameObject.SetActive(true);
            }
            else
            {
                buttonLevels[i].transform.Find("Checkmark").gameObject.SetActive(false);
                buttonLevels[i].transform.Find("Effect").gameObject.SetActive(false);
            }
            if (buttonLevels[i].gameObject.activeSelf)
            {
                c = i;
            }
        }
        SetSliderWidth(c);
    }

    public void SetSliderWidth(int num)
    {
        // Each step is 150 wide, so num 4 gives a slider of 450. Below 3 the background stays at
        // 430 and scrolling is off. Num 5 gives a background of 750 with scrolling on. The effect
        // goes on buttonLevels[num-1], so num must be at least 1.
        slider.width = 150 * (num - 1);
        if (num < 3)
        {
            background.width = 430;
            scrollView.GetComponent<UIScrollView>().enabled = false;
        }
        else
        {
            background.width = 150 * num;
            scrollView.GetComponent<UIScrollView>().enabled = true;
        }
        buttonLevels[num-1].transform.Find("Effect").gameObject.SetActive(true);
    }

    /// <summary>
    /// Hide level buttons which are not opened.
    /// </summary>
    /// <param name="num"></param>
    public void HideLevelsFrom(int num)
    {
        // num is a 1-based level. Button num-1 stays visible but gets lock sprites, and its click
        // opens the condition panel. Buttons from index num on are hidden, so HideLevelsFrom(3)
        // locks button 2 and hides buttons 3 and up. Assigning with = replaces the click delegate
        // before ButtonLevelsToggle is removed.
        UIEventListener.Get(buttonLevels[num-1].gameObject).onClick = OnClickNotOpenLevel;
        UIEventListener.Get(buttonLevels[num-1].gameObject).onClick -= ButtonLevelsToggle;
        buttonLevels[num - 1].transform.Find("Background").GetComponent<UISprite>().spriteName = "LvBgLock";
        buttonLevels[num - 1].transform.Find("Background/Lv").GetComponent<UISprite>().spriteName = "nonact_nonsele_" + num;
        for (int i = num; i < buttonLevels.Length; i++)
        {
            buttonLevels[i].gameObject.SetActive(false);
        }
    }

    public void ResetLevels()
    {
        // Undoes HideLevelsFrom for every button and makes ButtonLevelsToggle the only click
        // handler; Init calls this before hiding again.
        for (int i = 0; i < buttonLevels.Length; i++)
        {
            buttonLevels[i].gameObject.SetActive(true);
            buttonLevels[i].transform.Find("Background").GetComponent<UISprite>().spriteName = "LvBgUnlock";
            buttonLevels[i].transform.Find("Background/Lv").GetComponent<UISprite>().spriteName = "act_nonsele_" + (i + 1);
            UIEventListener.Get(buttonLevels[i].gameObject).onClick -= OnClickNotOpenLevel;
            UIEventListener.Get(buttonLevels[i].gameObject).onClick = ButtonLevelsToggle;
        }
    }

    /// <summary>
    /// For init by select card.
    /// </summary>
    /// <param name="cur"></param>
    public void Init(Share.CardInfo cur, bool isCheckCondition = false)
    {
            // Runs before cardInfo is replaced, so the locks are saved under the previous card. A
            // different uid also clears the level selection so a new one is chosen.
            if (cardInfo != null)
            {
                if (cardInfo.uid != cur.uid)
                {
                    selectedLevelBtn = -1;
                    SaveLocksToPref();
                }
                else
                {
                    SaveLocksToPref();
                    GetLocksFromPref();
                }
            }
            cardInfo = cur;
            allNatureList = cardInfo.baptizeList;
            ResetLevels();
            // For example, 3 entries with 8 buttons gives HideLevelsFrom(4): levels 1 to 3 are
            // open, level 4 is locked and button index 2 is selected. An empty list opens level 1
            // with level 2 locked. A full list selects the last level and shows no condition.
            if (selectedLevelBtn == -1)
            {
                if (allNatureList.Count == 0)
                {
                    HideLevelsFrom(2);
                    UpdateAttributes(0);
                    OnSelectButton(0);
                    UpdateConditionLimit();
                }
                else if (allNatureList.Count == buttonLevels.Length)
                {
                    OnSelectButton(allNatureList.Count - 1);
                    UpdateAttributes(allNatureList.Count - 1);
                }
                else
                {
                    int max = allNatureList.Count;
                    HideLevelsFrom(max + 1);
                    OnSelectButton(max - 1);
                    UpdateAttributes(max - 1);
                    UpdateConditionLimit();
                }
            }
            else
            {
                // Keeps the earlier selection without calling OnSelectButton, so curLevel is
                // unchanged and only the labels and locked buttons are refreshed.
                int max = allNatureList.Count;
                if (allNatureList.Count != buttonLevels.Length)
                {
                    HideLevelsFrom(max + 1);
                    UpdateConditionLimit();
                }
                UpdateAttributes(selectedLevelBtn);
            }
            GetLocksFromPref();
            UpdateRequiredMat();
            CheckPlayAnimate();
    }

    /// <summary>
    /// For everytime open one level button open a panel to show limitation.
    /// </summary>
    /// <param name="go"></param>
    public void OnClickNotOpenLevel(GameObject go)
    {
        conditionPanel.gameObject.SetActive(true);
    }

    public void OnClickConditionClose(GameObject go)
    {
        conditionPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// For baptize mode one, net: BAPTIZE_ONE.
    /// </summary>
    /// <param name="go"></param>
    public void OnClickBaptizeOne(GameObject go)
    {
        // Checks the raw toggle values; all three locked is rejected with a floating message and
        // no request.
        if (toggleLocks[0].value == true && toggleLocks[1].value == true && toggleLocks[2].value == true)
        {
            UI.FloatingBox(TEXT.MESSAGE("ThreeLocks"), 100, default(Color), 400);
            return;
        }
        SaveLocksToPref();
        // Compares against the costs from the most recent UpdateRequiredMat.
        if (CheckMatEnough(requiredMat, true))
        {
            NET.GAME_REQ.Request_BaptizeOne(curLevel, cardInfo.uid, toggleLocks[0].value, toggleLocks[1].value, toggleLocks[2].value);
        }
        else
        {
            ShowGetMatNewPanel();
        }
    }

    /// <summary>
    /// For baptize mode ten, net: BAPTIZE_TEN.
    /// </summary>
    /// <param name="go"></param>
    public void OnClickBaptizeTen(GameObject go)
    {
        // Same flow as the one-time baptize, but checked against the ten-time cost.
        if (toggleLocks[0].value == true && toggleLocks[1].value == true && toggleLocks[2].value == true)
        {
            UI.FloatingBox(TEXT.MESSAGE("ThreeLocks"), 100, default(Color), 400);
            return;
        }
        SaveLocksToPref();
        if (CheckMatEnough(requiredMat, false))
        {
            NET.GAME_REQ.Request_BaptizeTen(curLevel, cardInfo.uid, toggleLocks[0].value, toggleLocks[1].value, toggleLocks[2].value);
        }
        else
        {
            ShowGetMatNewPanel();
        }
    }

    public void OnClickAdd(GameObject go)
    {
        ShowGetMatNewPanel();
    }

    private IEnumerator DoSVPos()
    {
        yield return new WaitForEndOfFrame();
        // For button indexes 3 to 6 with at least four entries, the offset is 208 + 200*(idx-3)
        // and x is -25 - 200*(idx-3). For example, index 5 gives offset 608 and x -425.
        if (allNatureList.Count >= 4 && selectedLevelBtn >= 3 && selectedLevelBtn < 7)
        {
            scrollView.GetComponent<UIPanel>().clipOffset = Vector2.right * 208 + Vector2.right * (selectedLevelBtn - 3) * 200;
            Vector3 locPos = new Vector3(0, scrollView.localPosition.y, scrollView.localPosition.z);
            locPos.x = -25 - (selectedLevelBtn - 3) * 200;
            scrollView.localPosition = locPos;
        }
        else if (allNatureList.Count >= 7 && selectedLevelBtn == 7)
        {
            // Index 7 with at least seven entries uses a fixed offset of 800 and x of -620.
            scrollView.GetComponent<UIPanel>().clipOffset = Vector2.right * 800;
            Vector3 locPos = new Vector3(-620, scrollView.localPosition.y, scrollView.localPosition.z);
            scrollView.localPosition = locPos;
        }
        else
        {
            // Every other case puts the clip offset at one unit right and x at 176.
            scrollView.GetComponent<UIPanel>().clipOffset = Vector2.right;
            Vector3 locPos = new Vector3(176, scrollView.localPosition.y, scrollView.localPosition.z);
            scrollView.localPosition = locPos;
        }
    }

    public bool CheckMatEnough(int id, bool isOne)
    {
        // Returns true when the owned count of id is at least the one-time or the ten-time cost,
        // chosen by isOne.
        int num = PLAYER.GetItemNum(id);
        if (isOne)
        {
            if (num >= oneMatReqNum)
                return true;
            else
                return false;
        }
        else
        {
            if (num >= tenMatReqNum)
                return true;
            else
                return false;
        }
    }

    public void ShowGetMatNewPanel()
    {
        Panel_GetMaterialNew p = UI.GetPanel<Panel_GetMaterialNew>();
        p.prevPanel = NGUITools.FindInParents<IPanel>(this.gameObject);
        // Builds a CardInfo from the Card table row for requiredMat and passes its drop info. The
        // nearest IPanel parent becomes the panel to return to.
        p.Init(new Share.CardInfo(DataProperty.DataListManager.inst.GetData("Card", requiredMat)).dropInfo);
        p.SetVisible(true);
    }

    public void UpdateConditionLimit()
    {
        // The limit row is keyed by item type. Each column is colon-separated and indexed by
        // allNatureList.Count, which is the requirement for the first locked level. For example, 3
        // entries pick the fourth field.
        DataProperty.Data data = DataProperty.DataListManager.inst.GetData("EquipBaptizeLimit", cardInfo.ItemType);
        // SetLimitString appends and then writes at index mode, which matches only when the list
        // starts empty and modes come in order 0 to 3.
        limitList.Clear();
        string lastGradeFullValueCount = data.GetString("LastGradeFullValueCount").Split(':')[allNatureList.Count];
        string equipLevel = data.GetString("EquipLevel").Split(':')[allNatureList.Count];
        string equipQuality = data.GetString("EquipQuality").Split(':')[allNatureList.Count];
        string vipLevel = data.GetString("VipLevel").Split(':')[allNatureList.Count];
        SetLimitString("LastGradeFullValueCount", lastGradeFullValueCount, 0);
        SetLimitString("EquipLevel", equipLevel, 1);
        SetLimitString("EquipQuality", equipQuality, 2);
        SetLimitString("VipLevel", vipLevel, 3);
        for (int i = 0; i < limitList.Count; i++)
        {
            // Entry i fills label Condition{i}; entries with a requirement of 0 become empty
            // strings.
            mLabels[string.Format("{0}{1}", "Condition", i)].text = limitList[i];
        }
    }

    public void SetLimitString(string index, string value, int mode)
    {
        int req = int.Parse(value);
        limitList.Add(value);
        if (req == 0)
        {
            limitList[mode] = string.Empty;              // if lv is 0, means no need to show limitation, so remove it from the limit panel.
        }
        else
        {
            // role is the player's current value for the mode. Mode 0 is a count from the last
            // open level's natures, 1 is levelLimit, 2 is Quality and 3 is the VIP level.
            int role = -1;
            switch (mode)
            {
                case 0:
                    role = allNatureList.Count > 0 ? cardInfo.GetMaxValueAttributeNum(allNatureList[allNatureList.Count - 1].Natures, allNatureList.Count) : 0;
                    break;
                case 1:
                    role = cardInfo.levelLimit;
                    break;
                case 2:
                    role = cardInfo.Quality;
                    break;
                case 3:
                    role = PLAYER.CurrentActor.VipLevel;
                    break;
            }
            // When the requirement exceeds role, the BaptizeLimit{mode} template is used;
            // otherwise the BaptizeLimit{mode}OK template is used. Mode 0 formats the nature
            // count, req, role and req again. The other modes format the value, and mode 2 turns
            // the value into a color name.
            if (req > role)
            {
                string text = TEXT.LABEL(string.Format("{0}{1}", "BaptizeLimit", mode));
                if (mode == 0)
                    limitList[mode] = "[6E4E3E]" + string.Format(TEXT.LABEL(string.Format("{0}{1}", "BaptizeLimit", mode)), allNatureList.Count, req, role, req);
                else
                {
                    if (mode == 2)
                        value = COLOR_CARD.GetBaptizeColorName(req);
                    limitList[mode] = "[6E4E3E]" + string.Format(TEXT.LABEL(string.Format("{0}{1}", "BaptizeLimit", mode)), value);
                }
            }
            else
            {
                if (mode == 0)
                    limitList[mode] = "[6E4E3E]" + string.Format(TEXT.LABEL(string.Format("{0}{1}{2}", "BaptizeLimit", mode, "OK")), allNatureList.Count, req, role, req);
                else
                {
                    if (mode == 2)
                        value = COLOR_CARD.GetBaptizeColorName(req);
                    limitList[mode] = "[6E4E3E]" + string.Format(TEXT.LABEL(string.Format("{0}{1}{2}", "BaptizeLimit", mode, "OK")), value);
                }
            }
        }
    }

    public void CheckNeedToShowTempBaptize()
    {
        // Shows a pending ten-baptize result only if the card still exists; the flag is cleared
        // either way.
        if(PLAYER.isNeedToShowTenBaptize)
        {
            if(PLAYER.GetCardByUID(PLAYER.tempBaptizeUid) == null)
            {
                PLAYER.isNeedToShowTenBaptize = false;
            }
            else
            {
                Panel_BaptizeTenResult p = UI.GetPanel<Panel_BaptizeTenResult>();
                p.Init(PLAYER.tempBaptizeUid, PLAYER.tempBaptizeNatureList);
                p.SetVisible(true);
                PLAYER.isNeedToShowTenBaptize = false;
            }
        }
    }

    public void CheckPlayAnimate()
    {
        // Stays true only when the last level's natures are all 0.
        bool allAttrDef = allNatureList.Count > 0;
        // Nothing is highlighted when allNatureList is empty.
        if (allAttrDef)
        foreach (Message.Server.Game.Protocol.ZC.PKS_ZC_BAPTIZE_Nature attr in allNatureList[allNatureList.Count - 1].Natures)
        {
            if (attr.value != 0)
            {
                allAttrDef = false;
                break;
            }
        }
        // Every effect is cleared first; then the last open level is highlighted unless a
        // ten-baptize result panel exists.
        ResetAllLevelEffect();
        if (allAttrDef && UI.GetPanelExist<Panel_BaptizeTenResult>() == null)
        {
            SetSliderWidth(allNatureList.Count);
        }
    }

    public void ResetAllLevelEffect()
    {
        for (int i = 0; i < buttonLevels.Length; i++)
        {
            buttonLevels[i].transform.Find("Effect").gameObject.SetActive(false);
        }
    }
    #endregion
}
