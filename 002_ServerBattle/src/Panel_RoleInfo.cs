/*
 * Shows the current player character: a preview model under RoleInfo/MainModel, the name, level,
 * job, combat power and a grid of attribute values read from PLAYER, plus tabs that switch between
 * property, skill and title views. OnAwake caches child transforms, the label and sprite
 * dictionaries and the scroll view's starting position and clip offset, then binds click handlers.
 * OnOpen builds the model and fills the labels before choosing a tab: either the one requested
 * through Sepcified, which is consumed and reset to None, or the property tab by default. When
 * OnTabChange sees a toggle turn on, it parses the tab number into mCurTab, and UpdateMode swaps
 * which sub-trees are active. Closing restores the scroll view, destroys the model and resets the
 * page indicator toggles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DataProperty;
using Holoville.HOTween;
using UnityEngine;

public class Panel_RoleInfo : IPanel
{
    // Fields
    private Dictionary<string, UILabel> mLabels;
    /// <summary>
    /// Both dictionaries are looked up by element name, for example "SkillTip" or "Close"; a key
    /// missing from them makes the indexer throw KeyNotFoundException.
    /// </summary>
    private Dictionary<string, UISprite> mSprites;
    private GameObject characterObj;
    private Transform mainModel;
    private Transform togGroup;
    private UIToggle mTabProp;
    private UIToggle mTabSkill;
    private Transform scrollView;
    private Transform tipSlotRoot;
    private UICenterOnChild coc;
    /// <summary>
    /// Captured in OnAwake before any scrolling; Reset writes position and clip offset back
    /// together, returning the property pages to their starting scroll.
    /// </summary>
    private Vector3 svPos;
    private Vector2 svOffset;
    private Transform mRoleInfo;
    private Transform mPropInfo;
    private Transform mTitle;
    private Transform mSkillPreview;
    private Transform mSkillList;
    private Panel_Title titlePanel;
    /// <summary>
    /// Tab to select on the next OnOpen; OnOpen reads it once and sets it back to None, so it must
    /// be set again before each open that needs a specific tab.
    /// </summary>
    public Mode Sepcified;
    /// <summary>
    /// Number of the selected tab, taken from the last character of the tab toggle's name;
    /// UpdateMode and OnInvalidate branch on 1, 2 and 3.
    /// </summary>
    private int mCurTab = 1;

    /// <summary>
    /// Static, so shared by every instance; its Done callback, when set, is invoked in OnTabChange
    /// whenever tab 2 turns on.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

    // Nested Types
    public enum Mode
    {
        None,
        PropInfo,
        SkillPreview,
        Title
    }

    // Methods
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_RoleInfo>(this);
        mLabels = UI.GetUIElement<UILabel>(base.transform);
        mSprites = UI.GetUIElement<UISprite>(base.transform);
        mainModel = base.transform.Find("RoleInfo/MainModel");
        togGroup = base.transform.Find("PropInfo/togGroup");
        scrollView = base.transform.Find("PropInfo/ScrollView");
        svPos = scrollView.localPosition;
        svOffset = scrollView.GetComponent<UIPanel>().clipOffset;
        tipSlotRoot = base.transform.Find("PropInfo/tipSlotRoot");
        coc = base.transform.FindChild("PropInfo/ScrollView/grid").GetComponent<UICenterOnChild>();
        // When the centering spring settles on a page, PageFinish moves the page indicator toggle
        // to match it.
        coc.onFinished = new SpringPanel.OnFinished(this.PageFinish);
        mRoleInfo = base.transform.FindChild("RoleInfo");
        mPropInfo = base.transform.FindChild("PropInfo");
        mSkillPreview = base.transform.FindChild("SkillPreview");
        mSkillList = base.transform.FindChild("SkillList");
        mTitle = base.transform.FindChild("Title");

        mTabProp = base.transform.FindChild("tabGroup/Tab1").GetComponent<UIToggle>();
        mTabSkill = base.transform.FindChild("tabGroup/Tab2").GetComponent<UIToggle>();

        titlePanel = base.transform.Find("Title").GetComponent<Panel_Title>();

        UIDragScrollView[] dsvs = scrollView.GetComponentsInChildren<UIDragScrollView>();
        foreach (UIDragScrollView dsv in dsvs)
        {
            // Draggable children named bg, and those whose parent or grandparent is page3, keep
            // only their drag behaviour; every other one also opens the property tip on click.
            if (dsv.gameObject.name != "bg" && dsv.transform.parent.name != "page3" && dsv.transform.parent.parent.name != "page3")
                UIEventListener.Get(dsv.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnPropClick);
        }

        UIEventListener.Get(mLabels["SkillTip"].gameObject).onClick = new UIEventListener.VoidDelegate(this.OnTipClose);
        UIEventListener.Get(mSprites["JobInfo"].gameObject).onClick = new UIEventListener.VoidDelegate(this.OnJobInfo);
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickClose);
        UIEventListener.Get(mSprites["EditName"].gameObject).onClick = new UIEventListener.VoidDelegate(this.OnEditName);
        UIEventListener.Get(mSprites["EditIcon"].gameObject).onClick = new UIEventListener.VoidDelegate(this.OnEditIcon);

        scrollView.GetComponent<UIScrollView>().enabled = false;
    }

    void OnEditIcon(GameObject obj)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        UI.GetPanel<Panel_ChangeIcon>().SetVisible(true);
    }

    void OnEditName(GameObject obj)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        UI.GetPanel<Panel_ChangeName>().SetVisible(true);
    }

    void OnJobInfo(GameObject go)
    {
        // The preview model is destroyed before the job panel opens; OnInvalidate recreates it
        // because Unity's equality reports a destroyed object as null.
        DestroyImmediate(this.characterObj);
        var panel = UI.GetPanel<Panel_JobChangingNew>();
        SOUND.PlaySound(SOUND_PATH.BtnClick2);
        panel.SetVisible(true);
    }

    void OnTipClose(GameObject go)
    {
        // Hidden by alpha only, so it stays in place; OnPropClick sets alpha back to 1 and moves
        // it.
        this.mSprites["SkillTip"].alpha = 0f;
    }

    public void OnClickClose(GameObject go)
    {
        // Runs the same cleanup as OnClose, then hides the panel and puts the sub-trees back into
        // the property view layout.
        this.Reset();
        DestroyImmediate(this.characterObj);
        // Selecting the first indicator toggle keeps it in step with Reset, which moved the scroll
        // view back to its start.
        this.togGroup.GetChild(0).GetComponent<UIToggle>().value = true;
        SetVisible(false);

        // The job skill preview is released only when GetPanelExist finds it.
        if (UI.GetPanelExist<Panel_JobSkillPreview>() != null)
        {
            var panel = UI.GetPanel<Panel_JobSkillPreview>();
            panel.Release();
        }

        mSkillPreview.gameObject.SetActive(false);
        mSkillList.gameObject.SetActive(false);
        mRoleInfo.gameObject.SetActive(true);
        mPropInfo.gameObject.SetActive(true);
    }

    protected override void OnSetDepth()
    {
        // Child UIPanels are stacked above this panel in a fixed order: skill tip +2, scroll view
        // +3, job skill preview +4, skill list +5. At depth 10 they get 12, 13, 14 and 15.
        var depth = GetComponent<UIPanel>().depth;
        mPropInfo.Find("Sprite_SkillTip").GetComponent<UIPanel>().depth = depth + 2;
        scrollView.GetComponent<UIPanel>().depth = depth + 3;
        mSkillPreview.Find("Panel_JobSkillPreview").GetComponent<UIPanel>().depth = depth + 4;
        mSkillList.Find("Panel_SkillPreview").GetComponent<UIPanel>().depth = depth + 5;
    }

    protected override void OnClose()
    {
        // Hides the shared resources bar that OnOpen showed.
        UI.GetPanel<Panel_Resources>().SetVisible(false);
        this.Reset();
        DestroyImmediate(this.characterObj);
        this.togGroup.GetChild(0).GetComponent<UIToggle>().value = true;

    }

    private void Reset()
    {
        this.scrollView.localPosition = this.svPos;
        this.scrollView.GetComponent<UIPanel>().clipOffset = this.svOffset;

        this.mTabProp.value = true;
    }

    private void OnPropClick(GameObject go)
    {
        // The slot is the text after the first underscore of the clicked object's name, so the
        // name needs at least one underscore. A name such as Prop_3 gives slot "3", which selects
        // the tipSlotRoot child named 3 and the text key RolePage3.
        string slot = go.name.Split('_')[1];
        Vector3 pos = GetTipSlot(slot);
        this.mSprites["SkillTip"].alpha = 1f;
        // The tip is placed 55 units right of and 25 units above the slot; when no slot matches,
        // it lands at (55, 25).
        this.mSprites["SkillTip"].transform.localPosition = pos + new Vector3(55f, 25f, 0f);
        this.mLabels["SkillTip"].text = TEXT.LABEL("RolePage" + slot);
    }

    private Vector3 GetTipSlot(string slotName)
    {
        // Linear search over the direct children of tipSlotRoot by exact name. The first match
        // wins, and no match returns Vector3.zero.
        foreach (Transform t in this.tipSlotRoot)
        {
            if (t.name == slotName)
                return t.localPosition;
        }
        return Vector3.zero;
    }

    private void PageFinish()
    {
        // The page number is the last character of the centered object's name, so page2 selects
        // indicator toggle index 1. This covers single-digit pages only and assumes the toggles
        // are ordered like the pages.
        int id = (this.coc.centeredObject.name.Substring(this.coc.centeredObject.name.Length - 1, 1)).ToInt();
        this.togGroup.GetChild(id - 1).GetComponent<UIToggle>().value = true;
    }

    protected override void OnOpen()
    {
        // The model and labels are built before any tab is chosen. The page indicator is then
        // reset to its first toggle and hidden.
        UI.GetPanel<Panel_Resources>().SetVisible(true);
        CreateCharacter();
        SetLabels();
        this.togGroup.GetChild(0).GetComponent<UIToggle>().value = true;
        this.togGroup.gameObject.SetActive(false);
        if (Sepcified != Mode.None)
        {
            UIToggle change = null;
            if (Sepcified == Mode.PropInfo)
            {
                change = this.mTabProp;
            }
            else if (Sepcified == Mode.SkillPreview)
            {
                change = this.mTabSkill;
            }
            else if (Sepcified == Mode.Title)
            {
                // Tab3 has no cached field, so it is looked up here on each use.
                change = base.transform.FindChild("tabGroup/Tab3").GetComponent<UIToggle>();
            }
            // Cleared before the switch, so a later open with no new request falls back to the
            // property tab.
            Sepcified = Mode.None;
            // The short wait lets the toggles finish their own startup before one is switched.
            StartCoroutine(DelayChangeTab(change));
        }
        else
        {
            this.mTabProp.value = true;
        }
    }

    public void checkRedDot()
    {
        // Shows the skill marker according to the player's upgrade flag, whereas SetSkillRedDot
        // takes the value from its caller.
        mSprites["SkillEvent"].enabled = PLAYER.SkillUpgradeRedDot;
    }

    public void SetSkillRedDot(bool enable)
    {
        mSprites["SkillEvent"].enabled = enable;
    }

    private IEnumerator DelayChangeTab(UIToggle change)
    {
        // WaitForSeconds uses scaled time, so with Time.timeScale at 0 the tab does not change
        // until time runs again.
        yield return new WaitForSeconds(0.01f);
        change.value = true;
    }

    public void OnTabChange()
    {
        // Handles both the toggle turning on and the one turning off. The selected tab hides its
        // Background/tab label by setting alpha to 0, the deselected one shows it again, and only
        // the selection calls UpdateMode.
        if (UIToggle.current)
        {
            var label = UIToggle.current.transform.Find("Background/tab").GetComponent<UILabel>();
            if (UIToggle.current.value)
            {
                string currTab = UIToggle.current.name;
                // Tab2 gives 2 here; UpdateMode acts only on 1, 2 or 3.
                mCurTab = currTab.Substring(currTab.Length - 1, 1).ToInt();
                // Fires on every selection of tab 2, not only the first, for as long as Done stays
                // set.
                if (mCurTab == 2 && GuideDoneList.Done != null)
                {
                    GuideDoneList.Done();
                }
                this.UpdateMode();
                label.alpha = 0f;
            }
            else
            {
               label.alpha = 1f;
           }
        }
    }

    public override void CloseAll()
    {
        // Goes through the close button path with a null sender, which OnClickClose does not read.
        OnClickClose(null);
    }

	/// <summary>
	/// Updates only the name label from PLAYER and leaves the other labels as they were.
	/// </summary>
	public void SetName()
	{
		mRoleInfo.FindChild("Label_Name").GetComponent<UILabel>().text = PLAYER.CurrentActorInfo.name;
	}
    private void SetLabels()
    {
        mRoleInfo.FindChild("Label_Name").GetComponent<UILabel>().text = PLAYER.CurrentActorInfo.name;
        // Each key used below must exist in mLabels or mSprites, or the lookup throws.
        this.mLabels["Levell"].text = "Lv." + PLAYER.CurrentActorInfo.level;
        // Job name, job level and the localized Stage text are joined with no separators.
        this.mLabels["Job"].text = PLAYER.CurrentActor.jobData.GetString("JobName") + PLAYER.CurrentActor.JobLevel + TEXT.LABEL("Stage");
	    string itemid = PLAYER.CurrentActor.jobData.GetString("JobItemId");
        // JobItemId values 1–2, 3–4 and 5–6 each select one of three sprites; any other value
        // leaves the previous sprite unchanged.
        if (itemid == "1" || itemid == "2")
        {
            mSprites["huawen3"].spriteName = "zhanshi";
        }
        else if (itemid == "3" || itemid == "4")
        {
            mSprites["huawen3"].spriteName = "shushi";
        }
        else if (itemid == "5" || itemid == "6")
        {
            mSprites["huawen3"].spriteName = "sheshou";
        }

        this.mLabels["PowerValue"].text = TEXT.LABEL("Combat") + PLAYER.Power;

        mSprites["JobIcon"].spriteName = PLAYER.CurrentActor.jobData.GetString("IconHighLight");

        this.mLabels["HPValue"].text = PLAYER.Nature[NatureType.PRO_MAX_HP].ToString();
        this.mLabels["AtkValue"].text = PLAYER.Nature[NatureType.PRO_ATK].ToString();
        this.mLabels["DefValue"].text = PLAYER.Nature[NatureType.PRO_DEF].ToString();

        this.mLabels["HitValue"].text = PLAYER.Nature[NatureType.PRO_HIT].ToString();
        this.mLabels["DodgeValue"].text = PLAYER.Nature[NatureType.PRO_DODGE].ToString();
        this.mLabels["CritValue"].text = PLAYER.Nature[NatureType.PRO_CRIT].ToString();
        this.mLabels["TenValue"].text = PLAYER.Nature[NatureType.PRO_TENACITY].ToString();

        this.mLabels["21Value"].text = PLAYER.Nature[NatureType.EFF_DAMAGE_RATIO].ToString();
        this.mLabels["23Value"].text = PLAYER.Nature[NatureType.EFF_DDAMAGE_RATIO].ToString();
        this.mLabels["25Value"].text = PLAYER.Nature[NatureType.PRO_MEDICINE_VALUE].ToString();
        this.mLabels["27Value"].text = PLAYER.Nature[NatureType.EFF_MOVING_SPEED_RATIO].ToString();
        this.mLabels["22Value"].text = PLAYER.Nature[NatureType.PRO_PENETRATION_ARMOR_LEVEL].ToString();
        this.mLabels["24Value"].text = PLAYER.Nature[NatureType.PRO_ABSORB_LEVEL].ToString();
        this.mLabels["26Value"].text = PLAYER.Nature[NatureType.PRO_REBOUND_LEVEL].ToString();
        this.mLabels["28Value"].text = PLAYER.Nature[NatureType.PRO_CRIT_MULTIPLE_LEVEL].ToString();
        this.mLabels["29Value"].text = PLAYER.Nature[NatureType.PRO_MEDICINE_CD_NARROW_RATIO].ToString();
        this.mLabels["210Value"].text = PLAYER.Nature[NatureType.EFF_SHORTEN_SKILL_CD_RATIO].ToString();
        mLabels["211Value"].text = PLAYER.Nature[NatureType.EFF_CONTROL_RESIST_RATIO].ToString();

        // RealID and the character uid are joined as strings with no separator, so RealID 12 and
        // uid 345 display as "UID: 12345".
        mLabels["UID"].text = "UID: " + ServerManager.Instance.CurServer.RealID + PLAYER.current_character_uid;
    }

    private void CreateCharacter()
    {
        var info = PLAYER.GetCharacterEquipInfo();
        // Builds the model under mainModel from the current job and equipment info, moves it down
        // 108.52 units and scales it by 260. It then removes its BoxCollider so the model takes no
        // part in raycasts.
        this.characterObj = ZooUtil.MakePreviewCharacter(PLAYER.CurrentActorInfo.jobID, info,
                                                          this.mainModel, true,true);
        this.characterObj.transform.localPosition = new Vector3(0f, -108.52f, 0f);
        this.characterObj.transform.localScale = Vector3.one * 260f;
        DestroyImmediate((UnityEngine.Object)this.characterObj.GetComponent<BoxCollider>());
    }

    private void UpdateMode()
    {
        // Tab 1 shows role and property info, tab 2 the skill preview and skill list, and tab 3
        // the title view beside role info. The job skill preview is initialized on entering tab 2
        // and released on the other tabs; any other mCurTab value changes nothing.
        if (mCurTab == 1)
        {
            mTitle.gameObject.SetActive(false);
            mPropInfo.gameObject.SetActive(true);
            mRoleInfo.gameObject.SetActive(true);
            mSkillPreview.gameObject.SetActive(false);
            mSkillList.gameObject.SetActive(false);

            if (UI.GetPanelExist<Panel_JobSkillPreview>() != null)
            {
                var panel = UI.GetPanel<Panel_JobSkillPreview>();
                panel.Release();
            }
        }
        else if (mCurTab == 2)
        {
            mTitle.gameObject.SetActive(false);
            mPropInfo.gameObject.SetActive(false);
            mRoleInfo.gameObject.SetActive(false);
            mSkillPreview.gameObject.SetActive(true);
            mSkillList.gameObject.SetActive(true);

            if (UI.GetPanelExist<Panel_JobSkillPreview>() != null)
            {
                var panel = UI.GetPanel<Panel_JobSkillPreview>();
                panel.Init();
            }
        }
        else if (mCurTab == 3)
        {
            mTitle.gameObject.SetActive(true);
            mRoleInfo.gameObject.SetActive(true);
            mPropInfo.gameObject.SetActive(false);
            mSkillPreview.gameObject.SetActive(false);
            mSkillList.gameObject.SetActive(false);

            if (UI.GetPanelExist<Panel_JobSkillPreview>() != null)
            {
                var panel = UI.GetPanel<Panel_JobSkillPreview>();
                panel.Release();
            }
        }
    }

    public void OnInvalidate()
    {
        // Rebuilds the model only if it was destroyed, as OnJobInfo does, then refreshes every
        // label, and passes the refresh to the title panel only while tab 3 is selected.
        if (characterObj == null)
            CreateCharacter();
        
        SetLabels();

        if (mCurTab == 3)
        {
            titlePanel.OnInvalidate();
        }
    }
}
