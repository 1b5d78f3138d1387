/*
 * Runs a paged job-change screen: OnOpen initializes JobChangingManager, configures the viewport
 * camera's ViewCameraTween with the job count, rebuilds the grid of ListItem_JobChanging items and
 * scrolls to the current job. Page buttons and horizontal drags start tween moves, and the tween's
 * onFinish callback (OnPage) updates the level badge and page arrows and clears isMoving.
 * OpenCJPanel shows a condition panel for one item and locks paging and dragging until
 * CloseCJPanel undoes it. OnChange sends the change request with ChangeResult as its callback, and
 * a success result rebuilds everything through DoChangeRes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;

public class Panel_JobChangingNew : IPanel {
	
	private Dictionary<string, UILabel> mLabels;
	private Dictionary<string, UISprite> mSprites;
	private Transform grid;
	/// <summary>
	/// Fraction of the screen width the pointer must travel from its press point before a drag
	/// turns the page; on a 1280-pixel-wide screen that is 64 pixels.
	/// </summary>
	private static float dragFactor = 0.05f;
	
	private Transform container;
	private Transform viewCamera;
	
	ViewCameraTween vct;
	
	/// <summary>
	/// Set by OpenCJPanel and OnSwitch, then read by the condition, change, result and close
	/// handlers, so those handlers expect one of the setters to have run first.
	/// </summary>
	private ListItem_JobChanging curJobItem;
	
	private Transform CJPanel;
    private Transform overPanel;
    
    public bool IsCJPanelVisible
    {
        get { return CJPanel.gameObject.activeSelf; }
    }
	
	/// <summary>
	/// Locks the carousel while the panel is open: dragging, the arrow and both page colliders are
	/// disabled, and only CloseCJPanel restores them.
	/// </summary>
	public void OpenCJPanel(ListItem_JobChanging item) {
		
		curJobItem = item;
		
		EnableDragCamera(false);
		EnableCloseCPBtn(true);
		
		CJPanel.gameObject.SetActive(true);
		
		mSprites["Arrow"].alpha = 0;
		mSprites["PageL"].collider.enabled = false;
		mSprites["PageR"].collider.enabled = false;
		
		Vector3 cameraPos = viewCamera.localPosition;
		// If the camera sits within 7 units of the item, the item is the centred one, so the panel
		// goes to the left (-182); otherwise it goes to the right (220).
		if (Mathf.Abs(cameraPos.x - item.transform.localPosition.x) < 7) {
			CJPanel.transform.localPosition = -Vector3.right * 182;
		}
		else {
			CJPanel.transform.localPosition = Vector3.right * 220;
		}
		
		//refresh condition
		int idx;
		// Conditions fill the slots named Condition1, Condition2 and so on, using a 1-based
		// suffix, in list order; failed ones get a dim translucent label colour and a dark
		// background.
		for(idx = 0; idx < item.myInfo.condiList.Count; idx++){
			JobChangingCondition item2 = item.myInfo.condiList[idx];
			
			mLabels["Condition" + (idx + 1)].alpha = 1;
			mLabels["Condition" + (idx + 1)].text = item2.detail;
			mLabels["Condition" + (idx + 1)].color = !item2.isPass?new Color(218f/255, 187f/255, 168f/255, 128f/255):new Color(214f/255, 255f/255, 170f/255);
			
			mSprites["Condition" + (idx + 1)].alpha = 1;
			mSprites["Condition" + (idx + 1)].spriteName = !item2.isPass?"itemBgBlack":"itemBg";
			// Only failed conditions stay clickable, because clicking one opens that condition's
			// guide in OnConditionClick.
			mSprites["Condition" + (idx + 1)].collider.enabled = item2.isPass?false:true;
			
			mSprites["Status" + (idx + 1)].alpha = !item2.isPass? 0:1;
		}
		
		// Carries on from the condition count and hides the remaining slots up to six, so
		// leftovers from an earlier item never show.
		for (; idx < 6; idx ++) {
			mLabels["Condition" + (idx + 1)].alpha = 0;
			mSprites["Condition" + (idx + 1)].alpha = 0;
			mSprites["Condition" + (idx + 1)].collider.enabled = false;
			mSprites["Status" + (idx + 1)].alpha = 0;
		}
		
		mLabels["Des"].text = item.myInfo.Detail;
		
		bool isSJ = JobChangingManager.CanSwitchJob;

		mSprites["Switch"].gameObject.SetActive(isSJ);

		Vector3 localPos = mSprites["Change"].transform.localPosition;
		// When Switch is shown, Change shrinks to 142 wide and moves to x -124.4 to share the row;
		// otherwise it is 260 wide and centred.
		if (isSJ)
		{
			mSprites["Change"].width = 142;
			localPos.x = -124.4f;
			mSprites["Change"].transform.localPosition = localPos;
		}
		else
		{
			mSprites["Change"].width = 260;
			localPos.x = 0f;
			mSprites["Change"].transform.localPosition = localPos;
		}
	}
	
	/// <summary>
	/// Reads only the last character as a digit, so "Condition3" gives 3; the slot names must end
	/// in a single digit.
	/// </summary>
	private int GetConditionIndex(string name) {
		int idx = -1;
		idx = int.Parse(name.Substring(name.Length - 1, 1));
		return idx;
	}
	
	/// <summary>
	/// Guide holds one '|'-separated entry per condition slot, each "type:argument"; with
	/// "3:12|4:abc", clicking Condition2 picks "4:abc".
	/// </summary>
	private void OnConditionClick(GameObject go) {
	    int idx = GetConditionIndex(go.name);
        string[] btnguide = curJobItem.myInfo.Guide.Split('|');

        // A condition with no matching guide entry does nothing.
        if (btnguide.Length < idx)
        {
            return;        
        }

        string guideString = btnguide[idx - 1];

        string[] guidearray = guideString.Split(':');

        int openType = int.Parse(guidearray[0]);

        // Type 3 hides the role info panel and this panel, then opens the panel whose id is the
        // argument; type 4 shows the message text keyed by the argument; any other type is
        // ignored.
        if (openType == 3)
	    {
            int panelId = int.Parse(guidearray[1]);
            UI.GetPanel<Panel_RoleInfo>().SetVisible(false);
            SetVisible(false);
            PLAYER.OpenPanel(panelId);
	    }

        else if (openType == 4)
        {
            Panel_Message panel_Message = UI.GetPanel<Panel_Message>();
            string idString = guidearray[1];
            panel_Message.Init(TEXT.MESSAGE(idString));
            panel_Message.SetVisible(true);
        }
	}
	
	/// <summary>
	/// Also re-enables the Change collider that OnChange disables while a request is pending.
	/// </summary>
	public void CloseCJPanel() {
		EnableDragCamera(true);
		EnableCloseCPBtn(false);
		mSprites["Arrow"].alpha = 1;
		mSprites["PageL"].collider.enabled = true;
		mSprites["PageR"].collider.enabled = true;
		
		mSprites["Change"].GetComponent<BoxCollider>().enabled = true;
		
		CJPanel.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Dragging needs both the container's collider and each UIDragCamera collider under the grid,
	/// so all of them are toggled together.
	/// </summary>
	private void EnableDragCamera(bool isEnable) {
		container.collider.enabled = isEnable;
		UIDragCamera[] dragCameras = grid.transform.GetComponentsInChildren<UIDragCamera>();
		foreach (var dragCamera in dragCameras) {
			dragCamera.collider.enabled = isEnable;
		}
	}

    /// <summary>
    /// Registers the panel, collects its named labels and sprites into dictionaries keyed by name,
    /// and wires every click, press and drag handler.
    /// </summary>
    protected override void OnAwake()
    {

		UI.AddPanel<Panel_JobChangingNew>(this);
        CJPanel = transform.Find("ChangPanel");
        overPanel = transform.Find("overPanel");
        // CJPanel is switched on around the element lookup and switched off afterwards, so the
        // panel starts closed.
        CJPanel.gameObject.SetActive(true);

        mLabels = UI.GetUIElement<UILabel>(gameObject.transform);
        mSprites = UI.GetUIElement<UISprite>(gameObject.transform);
        CJPanel.gameObject.SetActive(false);

		grid = transform.Find("scrollow/grid");
		container = transform.Find("container");
		GameObject uiRoot = GameObject.Find("UI Root");
		viewCamera = uiRoot.transform.Find("Camera_Viewport");
		
		Transform topleft = transform.Find("topleft");
		Transform bottomright = transform.Find("bottomright");
		
		viewCamera.GetComponent<UIViewport>().topLeft = topleft;
		viewCamera.GetComponent<UIViewport>().bottomRight = bottomright;
		
		// Both viewport anchors are tied to the main UI camera so the viewport rectangle follows
		// the screen layout.
		topleft.GetComponent<UIAnchor>().uiCamera = GameObject.Find("UI Root/Camera").GetComponent<Camera>();
		bottomright.GetComponent<UIAnchor>().uiCamera = GameObject.Find("UI Root/Camera").GetComponent<Camera>();
		
		//init event
		UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
		UIEventListener.Get(mSprites["CloseCP"].gameObject).onClick = OnClickCloseCP;
		
		UIEventListener.Get(mSprites["PageL"].gameObject).onClick = OnLeftBtnClick;
        UIEventListener.Get(mSprites["PageR"].gameObject).onClick = OnRightBtnClick;
		
		UIEventListener.Get(transform.Find("container").gameObject).onPress = OnEventAreaPress;
		UIEventListener.Get(transform.Find("container").gameObject).onDrag = OnEventAreaDrag;

		// Every child of Condition gets the same handler, which tells the slots apart by the digit
		// at the end of their names.
		Transform panelList = CJPanel.Find("Condition");

		foreach (Transform label in panelList)
		    UIEventListener.Get(label.gameObject).onClick = OnConditionClick;
		
		UIEventListener.Get(mSprites["Change"].gameObject).onClick = OnChange;
		
		UIEventListener.Get(mSprites["Switch"].gameObject).onClick = OnSwitch;
	}

    /// <summary>
    /// Keeps the condition panel two layers and overPanel three layers above this panel.
    /// </summary>
    protected override void OnSetDepth()
    {
        CJPanel.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 2;
        overPanel.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 3;
    }

	/// <summary>
	/// Order matters: Init must fill CurList before itemCnt is read, and Refresh must build the
	/// items before MoveToIdx scrolls to them.
	/// </summary>
	protected override void OnOpen() {
		JobChangingManager.Init();
		
		viewCamera.gameObject.SetActive(true);
		
		vct = viewCamera.GetComponent<ViewCameraTween>();
		vct.itemCnt = JobChangingManager.CurList.Count;
		// Spacing between job pages that the tween uses.
		vct.itemWidth = 400;
		vct.enabled = true;
		vct.onFinish = OnPage;
		EnableCloseCPBtn(false);
		Refresh();
		vct.MoveToIdx(JobChangingManager.CurJobIdx);
	}
	
	private void EnableCloseCPBtn(bool isEnable) {
		mSprites["CloseCP"].alpha = isEnable?1:0;
		mSprites["CloseCP"].collider.enabled = isEnable;
	}

	/// <summary>
	/// Tween events stay off while the grid is torn down and rebuilt. ClearGrid's DestroyImmediate
	/// lowers childCount at once, which is what lets its loop end.
	/// </summary>
	private void Refresh() {
		vct.EnableEvent(false);
		ClearGrid();
		for (int i = 0; i < JobChangingManager.CurList.Count; i ++) {
			ListItem_JobChanging item = UI.CreateListItem<ListItem_JobChanging>(grid, Vector3.zero);
			item.Init(JobChangingManager.CurList[i]);
		}
		grid.GetComponent<UIGrid>().Reposition();
		vct.EnableEvent(true);
	}
	
	/// <summary>
	/// If Change returns false, a tip floats above the panel. Otherwise the button is locked until
	/// ChangeResult or CloseCJPanel re-enables it, which blocks double submits.
	/// </summary>
	private void OnChange(GameObject go) {
		SOUND.PlaySound(SOUND_PATH.BtnClick2);
		bool ret = curJobItem.myInfo.Change(ChangeResult);
		if (!ret) {
			UI.FloatingBox(TEXT.MESSAGE("JobChangTip"), 
				CJPanel.GetComponent<UIPanel>().depth + 2, 
				Color.white,
				400,
				"UI_Overstory", 
				"Sound/system/button_click_2");
		}
		else {
		    mSprites["Change"].GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	public void ChangeResult(PKS_CC_CHANGEJOB msg) {

        // A result of 0 means success: the analytics event name includes the new job level, the
        // rebuild is started, and the guide's done callback runs if one is set. Any other result
        // shows the tip and unlocks the button.
        if (msg.result == 0)
        {
			Singleton<SDKUtil>.inst.SendCustomEvent("af_turn"+PLAYER.CurrentActor.JobLevel,null);
            StartCoroutine(DoChangeRes());
            if (GuideDoneList.Done != null)
            {
                GuideDoneList.Done();
            }
        }
        else
        {
            UI.FloatingBox(TEXT.MESSAGE("JobChangTip"),
                CJPanel.GetComponent<UIPanel>().depth + 2,
                Color.white,
                400,
                "UI_Overstory",
                "Sound/system/button_click_2");
            mSprites["Change"].GetComponent<BoxCollider>().enabled = true;
        }
	}

    /// <summary>
    /// After waiting for the end of the frame, it refreshes basic-skill locks for stage 2 jobs,
    /// closes the condition panel and rebuilds the list from the reinitialized manager.
    /// </summary>
    private IEnumerator DoChangeRes()
    {
        yield return new WaitForEndOfFrame();
        if (curJobItem.myInfo.JobStage == 2)
        {
            PLAYER.UpdateBasicSkillLockStatus(PLAYER.CurrentActorInfo.level, 2);
        }
        CloseCJPanel();
        JobChangingManager.Init();
        Refresh();
        vct.MoveToIdx(JobChangingManager.CurJobIdx);
    }
	
	/// <summary>
	/// Swaps to the other job list, then rebuilds with the new count and takes the grid's child at
	/// index 1 as the current item.
	/// </summary>
	public void OnSwitch(GameObject go) {
		JobChangingManager.SwitchList();
		vct.itemCnt = JobChangingManager.CurList.Count;
		Refresh();
		curJobItem = grid.GetChild(1).GetComponent<ListItem_JobChanging>();
		mLabels["Des"].text = curJobItem.myInfo.Detail;
	}
	
	/// <summary>
	/// The left page button moves the camera right. The opposite button is disabled and isMoving is
	/// set until OnPage runs when the tween finishes.
	/// </summary>
	private void OnLeftBtnClick(GameObject go){
		if(isMoving)
			return;
		isDirty = isMoving = true;
		mSprites["PageR"].collider.enabled = false;
		vct.MoveRight();
	}
	
	private void OnRightBtnClick(GameObject go){
	    if(isMoving)
			return;
		isDirty = isMoving = true;
		mSprites["PageL"].collider.enabled = false;
		vct.MoveLeft();
	}
	
	/// <summary>
	/// Besides closing the panel, it calls the item's BtnChangeJob and reports back to any guide
	/// with step 1.
	/// </summary>
	private void OnClickCloseCP(GameObject go) {
	    CloseCJPanel();
        curJobItem.BtnChangeJob();
       if (GuideBackList.Back != null)
            {
                GuideBackList.Back(1);
            }
	}
	
	/// <summary>
	/// Full close: hides the viewport camera, destroys the items, stops the tween and resets the
	/// manager; the role info panel is refreshed if it is still visible.
	/// </summary>
	private void OnClickClose(GameObject go) {
		viewCamera.gameObject.SetActive(false);
		ClearGrid();
		SetVisible(false);
		vct.enabled = false;
		JobChangingManager.Reset();
		if(UI.GetPanel<Panel_RoleInfo>().IsVisible())
			UI.GetPanel<Panel_RoleInfo>().OnInvalidate();

        if (GuideBackList.Back != null)
        {
            GuideBackList.Back(1);
        }
	}
	
	private void ClearGrid() {
		while (grid.childCount > 0) {
			DestroyImmediate (grid.GetChild(0).gameObject);
		}
	}
	
	/// <summary>
	/// idx comes from the tween; the job is read at idx + 1, so page 0 shows CurList[1]. Levels 15,
	/// 30 and 50 change the badge sprite, and any other level leaves it as it was.
	/// </summary>
	private void OnPage(int idx) {
	    int level = JobChangingManager.CurList[idx + 1].JobLevel;

        if (level == 15)
        {
            mSprites["levelValueText"].spriteName = "15gre";
        }
        else if (level == 30)
        {
            mSprites["levelValueText"].spriteName = "30gre";
        }
        else if (level == 50)
        {
            mSprites["levelValueText"].spriteName = "50gre";
        }

        // While guide 106 is running, its step effect shows only on the level-15 page.
        if (GuideBackList.Back != null && Singleton<GuideManager>.inst.CurGuideInfo != null && Singleton<GuideManager>.inst.CurGuideInfo.ID == 106)
        {
            GameObject effTarget = Singleton<GuideManager>.inst.CurGuideInfo.CurStep.Eff2;

            if (effTarget != null)
            {
                if (level == 15)
                {
                    effTarget.gameObject.SetActive(true);
                }
                else
                {
                    effTarget.gameObject.SetActive(false);
                }
            }
        }

		mSprites["PageR"].collider.enabled = true;
		mSprites["PageL"].collider.enabled = true;
		// The first page hides the left arrow and page childCount - 2 hides the right one; with 5
		// grid children that is page 3.
		if (idx == 0) {
			mSprites["PageL"].alpha = 0;
			mSprites["PageR"].alpha = 1;
		}
		else if (idx == grid.childCount - 2) {
			mSprites["PageR"].alpha = 0;
			mSprites["PageL"].alpha = 1;
		}
		else {
			mSprites["PageL"].alpha = 1;
			mSprites["PageR"].alpha = 1;
		}
		        
        isMoving = false;
	}
	
	//Camera Move
    #region Camera Move
    private bool isMoving;
    /// <summary>
    /// Set once a drag or button has started a move, so the rest of that same press cannot trigger
    /// another page.
    /// </summary>
    private bool isDirty;
    private Vector3 lastPos;
    /// <summary>
    /// A press records the start point only when no move is running. A release copies isMoving into
    /// isDirty, so a new drag is ignored until the current tween has finished.
    /// </summary>
    private void OnEventAreaPress(GameObject go, bool state) {
        if(state) {
            if(!isMoving) {
                isDirty = false;
                lastPos = Input.mousePosition;
            }
        }
        else {
            isDirty = isMoving;
        }
    }
    
     private void OnEventAreaDrag(GameObject go, Vector2 delta)
    {
        if (isDirty)
        {
            return;
        }
        // Empty deltas and unit deltas that point straight up or down never page.
        if (delta == Vector2.zero || delta == Vector2.up || delta == -Vector2.up)
        {
            return;
        }

        Vector3 pos = Input.mousePosition;
        Vector2 dir = Vector2.zero;

        Dictionary<float, Vector2> dic = new Dictionary<float, Vector2>();
        float angle1 = Vector2.Angle(delta, Vector2.right);
        float angle2 = Vector2.Angle(delta, -Vector2.right);

        // A straight vertical delta returns here. Because the two angles add up to 180, this is
        // also the only case where they would be equal and make dic.Add throw on a duplicate key.
        if (angle1 == 90 && angle2 == 90)
        {
            return;
        }

        dic.Add(angle1, Vector2.right);
        dic.Add(angle2, -Vector2.right);

        float min = Mathf.Min(angle1, angle2);
        // Only drags within 10 degrees of horizontal count; a delta of (10, 1) is about 5.7
        // degrees from right, so it counts as a rightward drag.
        if (min < 10)
        {
            dir = dic[min];
        }

        // Measured from the press position, not from this frame's delta, so a slow drag builds up
        // distance over time.
        float dis = Vector2.Distance(pos, lastPos);

        if (
            dir != Vector2.zero &&
            dis >= Screen.width * dragFactor &&
            !isMoving
            )
        {
            // Dragging right shows the previous page, the same as the left button.
            if (dir == Vector2.right)
            {
                OnLeftBtnClick(null);
            }
            else
            {
                OnRightBtnClick(null);
            }
        }

    }
    #endregion

    /// <summary>
    /// Static guide callbacks shared by every instance: Back is called with 1 when the panel or
    /// condition panel closes, and Done after a successful change.
    /// </summary>
    public static GuideCallBackWrapper GuideBackList = new GuideCallBackWrapper();
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

}
