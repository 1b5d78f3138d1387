/*
 * Drives a character info panel. It fills name, job, level, pet, power and experience labels,
 * builds thirteen equip icons over the Slot0 to Slot12 sprites, and keeps the job changing,
 * property detail, package and equip reinforce panels moving together with timed slide tweens.
 * Slots 0 to 5 show equipment and open the reinforce panel on click. Slots 6 and up belong to an
 * outfit view that m_isExterior switches on and off through OnClick_Exterior, which also opens or
 * closes the package panel beside this one. Many transitions start a 0.2 second tween and then a
 * coroutine whose delay fits that tween, so a panel is closed, opened or raised in depth only once
 * the motion ends.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Panel_CharacterInfo : IPanel
{
	/// <summary>
	/// Added to panelJob_depth when the job panel is raised above this one, giving depth 10 with
	/// the default base of 5.
	/// </summary>
	private const int mJobDepthOffset = 5;
	/// <summary>
	/// Invoked after Close by both SetPanelClose and OnClickClose.
	/// </summary>
	public System.Action OnClose;
	private Dictionary<string, UILabel> mLabels;
	private Dictionary<string, UISprite> mSprites;
	/// <summary>
	/// Holds the job changing button's local position as it was in OnAwake, keyed "JobChanging".
	/// </summary>
	private Dictionary<string, Vector3> mBtnPos;
	private Panel_JobChangingSystem panelJob;
	private Panel_PropertyDetail panelPropDetail;
	/// <summary>
	/// Thirteen icons in slot order, so index i sits over the sprite "Slot" + i and shows
	/// PLAYER.GetEquippedCard(i).
	/// </summary>
	private List<ListItem_EquipIcon> equipSlot;
	/// <summary>
	/// True while the outfit view is shown; OnClick_Exterior flips it and ReplacePreview presets it
	/// before that flip.
	/// </summary>
	private bool m_isExterior;
	/// <summary>
	/// Its Done callback, when set, runs after an equipment slot click and after the job changing
	/// button is handled.
	/// </summary>
	public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper ();
	public static GuideCallBackWrapper GuideBackList = new GuideCallBackWrapper ();
	public void MatchInventoryPos ()
	{
		// Slides this panel to InventoryOffsetX (-353) on x over 0.2 seconds.
		TweenPosition.Begin (this.gameObject, 0.2f, new Vector3 (InventoryOffsetX, 0f, 0f));
	}

	protected override void OnAwake ()
	{
		UI.AddPanel<Panel_CharacterInfo>(this);
		this.mLabels = UI.GetUIElement<UILabel>(transform);
		this.mSprites = UI.GetUIElement<UISprite>(transform);

		this.panelJob = UI.GetPanel<Panel_JobChangingSystem>();
		this.panelPropDetail = UI.GetPanel<Panel_PropertyDetail> ();
		equipSlot = new List<ListItem_EquipIcon> ();
		// Every sprite Slot0 to Slot12 must exist, or the dictionary lookup throws.
		for (int i = 0; i < 13; ++i) {
			Vector2 slotPos = this.mSprites ["Slot" + i].transform.localPosition;
			// The first EquipCnt icons get the equipment handler and the rest get the outfit
			// handler.
			if (i < EquipCnt) {
				ListItem_EquipIcon eq = UI.CreateListItem<ListItem_EquipIcon> (this.transform, slotPos, OnClickEquipSlot, null);
				equipSlot.Add (eq);
			} else {
				ListItem_EquipIcon eq = UI.CreateListItem<ListItem_EquipIcon> (this.transform, slotPos, OnClickEquipSlot_Fashion, null);
				equipSlot.Add (eq);
			}
		}
		UIEventListener.Get (this.mSprites ["ButtonClose"].gameObject).onClick += this.OnClickClose;
		UIEventListener.Get (this.mSprites ["ButtonJobChanging"].gameObject).onClick += this.OnClickJobChanging;
		UIEventListener.Get (this.mSprites ["SmallButton"].gameObject).onClick += OnClick_Exterior;

		mBtnPos = new Dictionary<string, Vector3> ();
		mBtnPos.Add ("JobChanging", this.mSprites ["ButtonJobChanging"].transform.localPosition);

		// Runs last because it indexes equipSlot 6 to 9, which the loop above has just filled.
		Init_EquipSlot ();
	}

	private int GetSlotIndexByGOName (string name)
	{
		// Only the final character of the name is parsed, so a name ending in "12" gives index 2.
		return ZALVEROUtil.ToInt (name.Substring (name.Length - 1, 1));
	}

	void OnClickEquipSlot (GameObject go)
	{
		// When the job panel is showing, its layout is reset first, and the reinforce panel opens
		// 0.2 seconds later, once that slide has finished.
		if (UI.GetPanel<Panel_JobChangingSystem> ().gameObject.activeSelf) {
			UI.GetPanel<Panel_CharacterInfo> ().ResetPanel_ForJob ();
			StartCoroutine (showLefts (0.2f, go.name));
		} else {
			StartCoroutine (showLefts (0, go.name));
		}

		if (GuideDoneList.Done != null) {
			GuideDoneList.Done ();
		}
	}

	IEnumerator showLefts (float time, string name)
	{
		yield return new WaitForSeconds (time);
		UI.SetVisiblePanel<Panel_Package> (false, false);
		InitEquipReInforce (GetSlotIndexByGOName (name));
	}



	void OnClickEquipSlot_Fashion (GameObject go)
	{
		// The index is the single character at position 11 of the clicked object's name; nothing
		// opens if no card is equipped there.
		int index = ZALVEROUtil.ToInt (go.name.Substring (11, 1));
		if (PLAYER.GetEquippedCard (index) != null) {
			SOUND.PlaySound (SOUND_PATH.BtnClick6);
			Panel_PackageDetail pack = UI.SetVisiblePanel<Panel_PackageDetail> (true, false);
			pack.InitDetail (PLAYER.GetEquippedCard (index));
		}
	}

	void InitEquipReInforce (int index)
	{
		// Starts Left at the origin with Right hidden, slides Left in, then OpenReInforcePanel
		// brings Right in beside it 0.15 seconds later.
		Panel_EquipReInforceLeft eqR = UI.GetPanel<Panel_EquipReInforceLeft> ();
		Transform left, right;
		left = eqR.transform.Find ("Left");
		left.transform.localPosition = Vector2.zero;
		eqR.SelectedIndexID = index;
		right = eqR.transform.Find ("Right");
		eqR.SetVisible (true, false, false);
		right.gameObject.SetActive (false);
		TweenPosition.Begin (left.gameObject, 0.2f, new Vector2 (eqR.OffsetX + 60, eqR.OffsetY));
		StartCoroutine (OpenReInforcePanel (left, right, 0.15f, eqR.OffsetXR, eqR.OffsetYR));
	}

	IEnumerator OpenReInforcePanel (Transform left, Transform right, float delay, float rightOffsetX, float rightOffsetY)
	{
		// The character viewer stays disabled until OnOpen enables it again.
		this.GetComponent<EquipCharViewer> ().enabled = false;
		yield return new WaitForSeconds (delay);
		// Subtracting -2000 adds 2000 to world x, shifting this panel and the property detail
		// panel together by the same amount.
		this.transform.position = this.transform.position - new Vector3 (-2000, 0, 0);
		UI.GetPanel<Panel_PropertyDetail> ().transform.position = UI.GetPanel<Panel_PropertyDetail> ().transform.position - new Vector3 (-2000, 0, 0);
		// Right starts 0.1 units to the right of Left, then tweens to its own offset plus 90.
		right.transform.position = left.transform.position + new Vector3 (0.1f, 0, 0);
		right.gameObject.SetActive (true);
		TweenPosition.Begin (right.gameObject, 0.2f, new Vector2 (rightOffsetX + 90, rightOffsetY));
	}

	void InitEquipSlotClickEvent ()
	{
		// These listeners are on the slot sprites themselves, in addition to the callbacks given
		// to the icons in OnAwake.
		UIEventListener.Get (this.mSprites ["Slot0"].gameObject).onClick += OnClickEquipSlot;
		UIEventListener.Get (this.mSprites ["Slot1"].gameObject).onClick += OnClickEquipSlot;
		UIEventListener.Get (this.mSprites ["Slot2"].gameObject).onClick += OnClickEquipSlot;
		UIEventListener.Get (this.mSprites ["Slot3"].gameObject).onClick += OnClickEquipSlot;
		UIEventListener.Get (this.mSprites ["Slot4"].gameObject).onClick += OnClickEquipSlot;
		UIEventListener.Get (this.mSprites ["Slot5"].gameObject).onClick += OnClickEquipSlot;
		UIEventListener.Get (this.mSprites ["Slot6"].gameObject).onClick += OnClickEquipSlot_Fashion;
		UIEventListener.Get (this.mSprites ["Slot7"].gameObject).onClick += OnClickEquipSlot_Fashion;
		UIEventListener.Get (this.mSprites ["Slot8"].gameObject).onClick += OnClickEquipSlot_Fashion;
		UIEventListener.Get (this.mSprites ["Slot9"].gameObject).onClick += OnClickEquipSlot_Fashion;
	}

	void Init_EquipSlot ()
	{
		InitEquipSlotClickEvent ();
		// Opens in equipment view: outfit slots 6 to 9 start hidden, matching m_isExterior being
		// false.
		this.mSprites ["Slot6"].enabled = false;
		this.mSprites ["Slot7"].enabled = false;
		this.mSprites ["Slot8"].enabled = false;
		this.mSprites ["Slot9"].enabled = false;
		equipSlot [6].gameObject.SetActive (false);
		equipSlot [7].gameObject.SetActive (false);
		equipSlot [8].gameObject.SetActive (false);
		equipSlot [9].gameObject.SetActive (false);
	}

	public void OnClickJobChanging (GameObject go)
	{
		Panel_JobPreview prePanel = UI.GetPanel<Panel_JobPreview>();
		// Opens when neither the job panel nor the preview is visible, and otherwise closes
		// through ResetPanel_ForJob.
		if (!panelJob.IsVisible () && !prePanel.IsVisible()) {
			SOUND.PlaySound ("Sound/system/skill_window_open");
			if (UI.GetPanel<Panel_Package> ().gameObject.activeSelf) {
				// With the package open, this flips the outfit mode first; the job panel then
				// follows 0.2 seconds later, after that slide.
				OnClick_Exterior (null);
				StartCoroutine (showJobChange (0.2f));
			} else {
				StartCoroutine (showJobChange (0f));
			}
		} else {
			SOUND.PlaySound ("Sound/system/skill_window_close");
			ResetPanel_ForJob ();
		}

		if (GuideDoneList.Done != null) {
			GuideDoneList.Done ();
		}
	}

	IEnumerator showJobChange (float time)
	{
		yield return new WaitForSeconds (time);
		// The close button is hidden while the job panel is out; ClosePanelDelay turns it back on.
		this.mSprites ["ButtonClose"].enabled = false;
		this.panelJob.Init (PLAYER.CurrentActor);
		this.panelJob.Invalidate ();
		this.StartPanelTween (panelJob);
	}

	public void ResetPanel_ForJob ()
	{
		// Returns this panel, the property detail panel and the job panel to rest and lowers the
		// job panel to base depth before it is closed.
		TweenPosition.Begin (this.gameObject, 0.2f, Vector2.zero);
		TweenPosition.Begin (panelPropDetail.gameObject, 0.2f, new Vector2 (-105, 1));
		panelJob.SetDepth (this.panelJob_depth);
		TweenPosition.Begin (panelJob.gameObject, 0.2f, Vector2.zero);
		// 0.19 seconds lets the 0.2 second slides nearly finish before the job panel is closed.
		this.StartCoroutine (ClosePanelDelay (panelJob, 0.19f));
	}

	IEnumerator OpenPanelDelay (IPanel panel, float delay, int offsetX, int offsetY)
	{
		yield return new WaitForSeconds (delay);
		panel.SetVisible (true);
		// The panel starts at this panel's world position and slides out to the given offset.
		panel.transform.position = this.transform.position;
		TweenPosition.Begin (panel.gameObject, 0.2f, new Vector2 (offsetX, offsetY));
	}

	IEnumerator ClosePanelDelay (IPanel panel, float delay)
	{
		yield return new WaitForSeconds (delay);
		// Re-enables the close button that showJobChange disabled, only when the job panel is the
		// one closing.
		if (panel == panelJob) {
			this.mSprites ["ButtonClose"].enabled = true;
		}
		panel.OnButtonClose ();
	}

	IEnumerator SetDepthDelay (IPanel panel, float delay, int depth)
	{
		yield return new WaitForSeconds (delay);
		panel.SetDepth (depth);
	}
	public void SetPanelClose ()
	{
		this.Close ();
		if (OnClose != null) {
			OnClose ();
		}
	}
	void OnClickClose (GameObject go)
	{
		this.Close ();
		if (OnClose != null) {
			OnClose ();
		}
	}

	public void CloseChildrenPanel ()
	{
		if (panelJob.IsVisible ()) {
			panelJob.SetVisible (false);
		}
		if (UI.GetPanel<Panel_JobPreview> ().IsVisible ()) {
			UI.SetVisiblePanel<Panel_JobPreview> (false, false);
		}
		if (panelPropDetail.IsVisible ()) {
			panelPropDetail.SetVisible (false);
		}
		
	}

	private void Close ()
	{
		// Order: close this panel, stop the character viewer, then hide every child panel that is
		// still visible.
		this.OnButtonClose ();
		this.GetComponent<EquipCharViewer> ().enabled = false;
		CloseChildrenPanel ();
	}

	protected override void OnOpen ()
	{
		// Static labels are filled here on open; OnInvalidate only refreshes the power label.
		UI.ClosePopupAll ();
		mLabels ["CharacterName"].text = PLAYER.CurrentActorInfo.name;
		mLabels ["JobContent"].text = PLAYER.CurrentActor.jobData.GetString ("JobName");
		mLabels ["LevelContent"].text = PLAYER.CurrentActorInfo.level.ToString ();
		Share.PetInfo pet = PLAYER.GetCurEquipPetInfo();
		mLabels ["PetContent"].text = pet != null ? pet.PetData.Name : string.Empty;
		mLabels ["BattlePowerContent"].text = PLAYER.Power.ToString ();
		DataProperty.Data data = DataProperty.DataListManager.inst.GetData ("Level", "level" + (PLAYER.CurrentActorInfo.level + 1));
		// Shows experience within the current level, e.g. exp 150 with exp_min 100 and exp_max 300
		// gives "50/200".
		mLabels ["ExpContent"].text = (PLAYER.Currrencise [CurrenciesType.Exp] - PLAYER.exp_min) + "/" + (PLAYER.exp_max - PLAYER.exp_min);
		mSprites ["ButtonClose"].enabled = true;
		this.GetComponent<EquipCharViewer> ().enabled = true;
		this.UpdateChangingJobMode ();

		panelJob.SetDepth (this.panelJob_depth);
		panelPropDetail.SetVisible (true);
		// The property detail animator, if present, runs for 0.4 seconds and is then switched off
		// by Close_PropDetailAnim.
		if (panelPropDetail.GetComponent<Animator> () != null) {
			panelPropDetail.GetComponent<Animator> ().enabled = true;
			StartCoroutine (Close_PropDetailAnim (0.4f));
		}
		// Closing the package panel closes this panel as well.
		UI.GetPanel<Panel_Package> ().OnClose = new System.Action (Close);
		this.Invalidate ();
	}

	IEnumerator Close_PropDetailAnim (float delaytime)
	{
		yield return new WaitForSeconds (delaytime);
		panelPropDetail.GetComponent<Animator> ().enabled = false;
	}

	void UpdateChangingJobMode ()
	{
		Panel_JobChangingSystem panelChangeJob = UI.GetPanel<Panel_JobChangingSystem>();
		// Jobs at level 3 or higher offer a promotion, and only when a next job exists (NextJob
		// above 0). Otherwise the button is hidden. The button is shown first on every call.
		mSprites ["ButtonJobChanging"].gameObject.SetActive (true);
		if (PLAYER.CurrentActor.jobData.GetInt ("Level") >= 3) {
			if (PLAYER.CurrentActor.jobData.GetInt ("NextJob") <= 0) {
				mSprites ["ButtonJobChanging"].gameObject.SetActive (false);
				return;
			}
			mLabels ["JobChanging"].text = TEXT.LABEL ("JobPromote");
			panelChangeJob.FunctionMode = Panel_JobChangingSystem.Mode.Promote;
		} else {
			mLabels ["JobChanging"].text = TEXT.LABEL("JobPreViewChangeJob");
			panelChangeJob.FunctionMode = Panel_JobChangingSystem.Mode.ChangeJob;
		}
	}

	bool CheckSlotOpen (int slotID)
	{
		bool open = false;
		// Slots 0 to 5 open when their Verify check passes for the current actor, slots 6 to 8 are
		// always open, and any other id returns false.
		switch (slotID) {
		case 0:
			open = Util.Verification.Verify (33, PLAYER.CurrentActor);
			break;
		case 1:
			open = Util.Verification.Verify (34, PLAYER.CurrentActor);
			break;
		case 2:
			open = Util.Verification.Verify (35, PLAYER.CurrentActor);
			break;
		case 3:
			open = Util.Verification.Verify (38, PLAYER.CurrentActor);
			break;
		case 4:
			open = Util.Verification.Verify (36, PLAYER.CurrentActor);
			break;
		case 5:
			open = Util.Verification.Verify (37, PLAYER.CurrentActor);
			break;
		case 6:
			open = true;
			break;
		case 7:
			open = true;
			break;
		case 8:
			open = true;
			break;
		}
		return open;
	}

	void SetSlotClickble (int slotID, bool enable)
	{
		// Turning off the BoxCollider stops a locked slot from receiving clicks.
		this.mSprites ["Slot" + slotID].GetComponent<BoxCollider> ().enabled = enable;
	}

	void CheckDressOpen ()
	{
		// The outfit toggle button is shown only when Verify(16) passes for the current actor.
		bool open = Util.Verification.Verify (16, PLAYER.CurrentActor);
		if (open) {
			this.mSprites ["SmallButton"].transform.gameObject.SetActive (true);
		} else {
			this.mSprites ["SmallButton"].transform.gameObject.SetActive (false);
		}
	}

	void CheckEvent ()
	{
		// The "JobEvent" sprite is shown only while PLAYER.CheckJobConditionPassed returns true.
		if (PLAYER.CheckJobConditionPassed ()) {
			this.mSprites ["JobEvent"].gameObject.SetActive (true);
		} else {
			this.mSprites ["JobEvent"].gameObject.SetActive (false);
		}
	}

	protected override void OnInvalidate ()
	{
		mLabels ["BattlePowerContent"].text = PLAYER.Power.ToString ();
		CheckDressOpen ();
		CheckEvent ();
		for (int i = 0; i < 13; i++) {

			// The open check only affects slots 0 to 5; every slot's icon is refreshed below from
			// its equipped card in either mode.
			bool slotOpen = CheckSlotOpen (i);
			if (i < 6) {
				if (slotOpen) {
					SetSlotClickble (i, true);
				} else {
					SetSlotClickble (i, false);
				}
			}

			if (!m_isExterior) {
				if (i < 6) {
					equipSlot [i].OnInvalidate (PLAYER.GetEquippedCard (i));
				}
				else
					equipSlot [i].OnInvalidate (PLAYER.GetEquippedCard (i));
			} else {
				if (i < 6) {
					equipSlot [i].OnInvalidate (PLAYER.GetEquippedCard (i));
				} else
					equipSlot [i].OnInvalidate (PLAYER.GetEquippedCard (i));
			}
		}
		float fillAmount = 0;
		if (PLAYER.Currrencise.ContainKey (CurrenciesType.Exp)) {
			// Fraction of the level done, e.g. exp 150, exp_min 100, exp_max 300 gives 0.25; it
			// stays 0 when there is no Exp entry.
			fillAmount = (PLAYER.Currrencise [CurrenciesType.Exp] - PLAYER.exp_min) * 1.0f / (PLAYER.exp_max - PLAYER.exp_min);
		}
		ChangeExpGauge (fillAmount);
	}

	void ChangeExpGauge (float fillAmount)
	{
		UIWidget widget = mSprites ["expGauge"].transform.GetComponent<UIWidget> ();
		if (fillAmount >= 1) {
			fillAmount = 1;
		}
		// The full gauge is 279 wide, so 0.25 gives (int)69.75 = 69; anything at or above 1 is
		// drawn at full width.
		widget.width = (int)(279 * fillAmount);
	}
	public void SetWinPos (int offsetX, int offsetY)
	{
		// The second argument sets local z, while local y stays 0.
		this.transform.localPosition = new Vector3 (offsetX, 0, offsetY);
	}

	public void ReplacePreview (int equipIdx)
	{
		// OnClick_Exterior flips this flag, so an index below 6 ends in the equipment view and 6
		// or above ends in the outfit view.
		m_isExterior = equipIdx < 6;
		OnClick_Exterior (null);
		GetComponent<EquipCharViewer> ().ReplacePreview ();
	}

	public void OnClick_Exterior (GameObject go)
	{
		// Switching to outfit view hides slots 0 to 5 and shows 6 to 12, except that the Slot8
		// sprite is kept disabled.
		if (!m_isExterior) {
			m_isExterior = true;
			mSprites ["SmallButton"].spriteName = "equip";
			for (int i = 0; i < 13; i++) {
				if (i < 6) {
					equipSlot [i].gameObject.SetActive (false);
					equipSlot [i].OnInvalidate (PLAYER.GetEquippedCard (i));
					mSprites ["Slot" + i].enabled = false;
				} else {
					equipSlot [i].gameObject.SetActive (true);
					equipSlot [i].OnInvalidate (PLAYER.GetEquippedCard (i));
					mSprites ["Slot" + i].enabled = true;
					mSprites ["Slot8"].enabled = false;
				}
			}
			// If the job panel is out, it is reset first and the package opens 0.2 seconds later.
			if (this.panelJob.gameObject.activeSelf) {
				ResetPanel_ForJob ();
				StartCoroutine (showPackage (0.2f));
			} else {
				StartCoroutine (showPackage (0));
			}
		} else {
			m_isExterior = false;
			// Switching back shows slots 0 to 5, hides 6 to 12 and restores the package and
			// property detail layout in CloseHe.
			mSprites ["SmallButton"].spriteName = "address";
			for (int i = 0; i < 13; i++) {
				if (i < 6) {
					equipSlot [i].gameObject.SetActive (true);
					equipSlot [i].OnInvalidate (PLAYER.GetEquippedCard (i));
					mSprites ["Slot" + i].enabled = true;
				} else {
					equipSlot [i].gameObject.SetActive (false);
					equipSlot [i].OnInvalidate (PLAYER.GetEquippedCard (i));
					mSprites ["Slot" + i].enabled = false;
				}
			}
			CloseHe ();
		}
	}

	IEnumerator showPackage (float time)
	{
		yield return new WaitForSeconds (time);
		Panel_Package mp = UI.SetVisiblePanel<Panel_Package> (true, false);
		mp.Init (1);
		// The package is opened on tab 1 with its tabs hidden, and slides to x 210 while this
		// panel slides to x -390.
		mp.mTabs.gameObject.SetActive (false);
		this.mSprites ["ButtonClose"].gameObject.SetActive (false);
		UI.SetVisiblePanel<Panel_PropertyDetail> (false, false);
		TweenPosition.Begin (mp.gameObject, 0.2f, new Vector2 (210, 0));
		TweenPosition.Begin (this.gameObject, 0.2f, new Vector2 (-390, 0));
	}

	public void CloseHe ()
	{
		Panel_Package mp = UI.GetPanel<Panel_Package> ();
		mp.mTabs.gameObject.SetActive (true);
		this.mSprites ["ButtonClose"].gameObject.SetActive (true);
		// The package snaps back to the origin at once before it is hidden, so it reopens from
		// rest.
		TweenPosition.Begin (mp.gameObject, 0, new Vector2 (0, 0));
		mp.SetVisible (false);
		this.panelPropDetail.SetVisible (true);
		TweenPosition.Begin (this.gameObject, 0.2f, new Vector3 (0, 0, 0));
		// The property detail panel always rests 105 units left of this panel, at (-105, 1).
		TweenPosition.Begin (this.panelPropDetail.gameObject, 0.2f, new Vector3 (-105, 1f, 0));
		
	}

	public void StartPanelTween (IPanel panel)
	{
		int offsetX = 0, offsetY = 0;
		// Only the job panel is handled. This panel slides to OffsetX, and the property detail
		// panel keeps its 105 unit gap.
		if (panel == panelJob) {
			offsetX = panelJob.OffsetX;
			offsetY = panelJob.OffsetY;
			TweenPosition.Begin (this.gameObject, 0.2f, new Vector2 (this.OffsetX, 0));
			TweenPosition.Begin (this.panelPropDetail.gameObject, 0.2f, new Vector2 (OffsetX - 105, 1));
			// With the property detail panel collapsed, the job panel shows at once and is raised
			// after its 0.2 second slide (0.25 s).
			if (!this.panelPropDetail.showPanel) {
				panelJob.SetVisible (true);
				TweenPosition.Begin (panel.gameObject, 0.2f, new Vector2 (offsetX, offsetY));
				StartCoroutine (SetDepthDelay (panel, 0.25f, this.panelJob_depth + mJobDepthOffset));
				
			} else {
				// Otherwise the property detail panel is collapsed first, so the job panel opens
				// after 0.2 seconds and is raised at 0.45 seconds, after its own slide.
				this.panelPropDetail.transform.FindChild("Sprite_ShenZhan").localRotation = new Quaternion(0,0,0,0);
				panelPropDetail.showPanel = false;
				StartCoroutine (OpenPanelDelay (panel, 0.2f, offsetX, offsetY));
				StartCoroutine (SetDepthDelay (panel, 0.45f, this.panelJob_depth + mJobDepthOffset));
			}
		}
	}

	public void TweenInOut (IPanel pre, IPanel after, int offsetX, int offsetY)
	{
		Vector2 moveXY = new Vector2 (this.transform.localPosition.x, 0);
		// The outgoing panel slides to this panel's local x and closes at 0.28 seconds, just
		// before its 0.3 second tween ends; the incoming one opens at 0.4.
		TweenPosition.Begin (pre.gameObject, 0.3f, moveXY);
		StartCoroutine (ClosePanelDelay (pre, 0.28f));
		StartCoroutine (OpenPanelDelay (after, 0.4f, offsetX, offsetY));
	}

	public void ShowJobChangingSystem ()
	{
		panelJob.Init (PLAYER.CurrentActor);
		panelJob.Invalidate ();
		// Shows this panel after the job panel has been loaded with the current actor.
		SetVisible (true);
	}

	public void ShowEquipSlot (int slotID)
	{
		// Places the reinforce panel the way InitEquipReInforce and OpenReInforcePanel do, but
		// sets every position at once with no tween or delay.
		Panel_EquipReInforceLeft eqRleft = UI.GetPanel<Panel_EquipReInforceLeft> ();
		Transform left, right;
		left = eqRleft.transform.Find ("Left");
		left.transform.position = Vector2.zero;
		eqRleft.SelectedIndexID = slotID;
		right = eqRleft.transform.Find ("Right");
		eqRleft.SetVisible (true, false, false);
		left.transform.localPosition = new Vector2 (eqRleft.OffsetX + 60, eqRleft.OffsetY);
		this.transform.position = this.transform.position - new Vector3 (-2000, 0, 0);
		UI.GetPanel<Panel_PropertyDetail> ().transform.position = UI.GetPanel<Panel_PropertyDetail> ().transform.position - new Vector3 (-2000, 0, 0);
		right.transform.localPosition = new Vector2 (eqRleft.OffsetXR + 90, eqRleft.OffsetYR);
		right.gameObject.SetActive (true);
	}

	/// <summary>
	/// Base depth for the job panel; StartPanelTween raises it by mJobDepthOffset, and
	/// ResetPanel_ForJob and OnOpen set it back.
	/// </summary>
	private int panelJob_depth = 5;
	/// <summary>
	/// Local x that StartPanelTween slides this panel to when the job panel opens.
	/// </summary>
	public int OffsetX = -200;
	public int DetailOffsetX = -380;
	public int EquitOPOffsetX = -380;
	public int BtnOffsetX = 60;
	private float InventoryOffsetX = -353;
	public int OffsetY = 0;
	/// <summary>
	/// Number of leading slots that get the equipment click handler in OnAwake.
	/// </summary>
	public int EquipCnt = 6;
}
