/*
 * Lets a player pick family battle members. Two lists are kept in step: a scrolling list of
 * members not yet chosen, and a fixed set of ListItem_BattleMember slots showing one page of
 * FamilyBattleManager.inst.submitList. SetHighlightItem marks an empty slot as the target.
 * AddItemToSubmitList then fills that slot and destroys the matching unchosen row, while
 * RemoveItemFromSubmitList moves a member back. Every change sets the manager's
 * isSubmitListChanged flag, so sorting or closing asks before discarding changes. Grid
 * repositioning is always deferred with Invoke so the newly created or destroyed rows have settled
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DataProperty;

public class Panel_FamilyBattleMember:IPanel{

	Dictionary<string, UILabel> mLabels;
	Dictionary<string, UISprite> mSprites;

	GameObject grid;
	GameObject svGrid;

	int pageCnt = 3;
	/// <summary>
	/// curPage is zero-based and is not reset on open or close, so the panel reopens on the last
	/// page viewed; limitCount caps how many members may be submitted.
	/// </summary>
	int cntPerPage = 15;int curPage;int limitCount;
	/// <summary>
	/// Key is the page and Value is the slot index of the empty slot marked as the next target;
	/// (-1, -1) means no slot is marked.
	/// </summary>
	KeyValuePair<int, int> highlightIdx;
	ListItem_BattleMember[] itemAry;

	public ListItem_BattleMember highlightItem;
	public ListItem_UnBattleMember curSelected;
	UIToggle[] togAry;

	UIScrollView mScrollView;
	protected override void OnAwake(){
		UI.AddPanel<Panel_FamilyBattleMember>(this);


		mLabels = UI.GetUIElement<UILabel> (transform);
		mSprites = UI.GetUIElement<UISprite> (transform);
		grid = transform.Find ("Grid").gameObject;
		svGrid = transform.Find ("Scroll View/Grid").gameObject;

		itemAry = transform.Find ("Grid").GetComponentsInChildren<ListItem_BattleMember> ();
		DataProperty.Data data = DataListManager.inst.GetData ("FamilyConfig", 1);
		// Ceiling division: a WarLimitCount of 40 gives (40 + 14) / 15 = 3 pages.
		pageCnt = (data.GetInt("WarLimitCount") + cntPerPage - 1) / cntPerPage;
		limitCount = data.GetInt ("WarLimitCount");

		UIEventListener.Get (mSprites ["Sort"].gameObject).onClick = OnSortClick;
		UIEventListener.Get (mSprites ["Left"].gameObject).onClick = OnLeftClick;
		UIEventListener.Get (mSprites ["Right"].gameObject).onClick = OnRightClick;
		UIEventListener.Get (mSprites ["Submit"].gameObject).onClick = OnSubmitClick;
		UIEventListener.Get (mSprites ["Close"].gameObject).onClick = OnCloseClick;

		highlightIdx = new KeyValuePair<int, int> (-1, -1);

		mScrollView = transform.Find("Scroll View").GetComponent<UIScrollView>();
		mScrollView.onDragFinished = OnDragFinish;
	}

	/// <summary>
	/// Calls OpenOptMember only when a drag ends with the clip offset pulled below -1 on y while
	/// the SpringPanel is still enabled.
	/// </summary>
	void OnDragFinish(){
		Vector2 clip = mScrollView.GetComponent<UIPanel> ().clipOffset;
		SpringPanel panel = mScrollView.gameObject.GetComponent<SpringPanel> ();
		if (clip.y < -1f && panel != null && panel.enabled) {
			FamilyBattleManager.inst.OpenOptMember();
		}
		
	}

	protected override void OnOpen () {
		mLabels ["UnBattleMemberList"].text = TEXT.LABEL ("UnbattleList");
		togAry = transform.Find ("togAry").GetComponentsInChildren<UIToggle> ();
		//sortflag
		FamilyBattleManager.inst.isSubmitListChanged = false;
		mSprites ["Sort"].spriteName = "GreenBtn";
		mSprites ["Sort1"].spriteName = "GreenTltle";

		// Only the family's top member or the second may edit, and only while the manager's
		// remaining edit time is positive; everyone else gets a read-only view with Submit hidden.
		if ((FamilyManager.Inst.CurInfo.TopOne.Uid == PLAYER.CurrentActorInfo.uid || FamilyManager.Inst.IsSecond ())
		    && FamilyBattleManager.inst.RestOptTime.TotalSeconds > 0) {
			mLabels["RemianTimeTitle"].gameObject.SetActive(true);
			mLabels["RemianTimeTitle"].text = TEXT.LABEL("FamilyBattleOptRestTime");
			StartCoroutine (DoTimer (FamilyBattleManager.inst.RestOptTime,mLabels["RemianTimeTitle"]));
			mSprites ["Submit"].gameObject.SetActive (true);
		} else {
			mSprites["bgRight"].gameObject.SetActive(false);
			mSprites ["Submit"].gameObject.SetActive (false);
			mLabels["RemianTimeTitle"].gameObject.SetActive(false);
		}
		FamilyBattleManager.inst.OrderByOnline ();
		RefreshMember ();
		RefreshSelectedMember ();
		// Copies the first page toggle until there is one toggle per page, then queries the
		// toggles again so togAry holds the copies as well.
		int temp = togAry.Length;
		for (int i = 1; i <= pageCnt; i++) {
			if (temp < i) {
				GameObject g = Instantiate(togAry[0].gameObject, Vector3.zero, Quaternion.identity) as GameObject;
				g.name = "tog";
				g.transform.parent = transform.Find("togAry");
				g.transform.localScale = Vector3.one;
				g.transform.localPosition = Vector3.zero;
			}
		}
		togAry = transform.Find ("togAry").GetComponentsInChildren<UIToggle> ();
		// The UIGrid layout waits one frame delta so the new toggles are in place before they are
		// arranged.
		Invoke ("RepositionTogGrid", Time.deltaTime);
		togAry [curPage].value = true;
	}

	void RepositionTogGrid(){
		transform.Find ("togAry").GetComponent<UIGrid> ().Reposition ();
	}

	protected override void OnClose () {
		// Destroys from index 0 until one toggle is left, so that one can serve as the template
		// next time. DestroyImmediate updates childCount at once, which lets the loop end.
		while(transform.Find("togAry").childCount>1){
			DestroyImmediate(transform.Find("togAry").GetChild(0).gameObject);
		}
		togAry = null;
	}

	protected override void OnInvalidate ()
	{
		RefreshMember ();
		RefreshSelectedMember ();
	}

	/// <summary>
	/// Counts down from ts, with days folded into hours: 1 day, 2 h, 3 m, 4 s shows 26 : 03 : 04.
	/// It checks every frame but ticks only after at least one second of Time.time has passed. It
	/// stops at 00 : 00 : 00 and then hides editing through DisableEdit.
	/// </summary>
	IEnumerator DoTimer (TimeSpan ts, UILabel label) {
		float lastTime = Time.time;
		int hour,minute,second;
		hour = (ts.TotalSeconds>0)?ts.Days*24 + ts.Hours:0;
		minute = (ts.TotalSeconds>0)?ts.Minutes:0;
		second = (ts.TotalSeconds>0)?ts.Seconds:0;
		label.enabled = true;
		label.text = string.Format( TEXT.LABEL("FamilyBattleOptRestTime"), string.Format( "{0:00} : {1:00} : {2:00}", hour, minute, second ) );
		while (hour > 0 || minute > 0 || second > 0) {
			if (Time.time - lastTime >= 1.0f) {
				// Borrowing: from 05 : 00 : 00 one tick gives second -1, which becomes 59 and
				// minute -1, and that becomes 59 and hour 4, so 04 : 59 : 59.
				second--;
				if(second<0) {
					second = 59;
					minute --;
				}
				if(minute<0) {
					minute = 59;
					hour --;
				}
				if(hour<0) {
					hour = 0;
				}
				lastTime = Time.time;
				label.text = string.Format( TEXT.LABEL("FamilyBattleOptRestTime"), string.Format( "{0:00} : {1:00} : {2:00}", hour, minute, second ) );
			}
			yield return new WaitForEndOfFrame();
		}
		Invoke ("DisableEdit", Time.deltaTime);
	}

	void DisableEdit(){
		mSprites ["Submit"].gameObject.SetActive (false);
		mLabels["RemianTimeTitle"].gameObject.SetActive(false);
	}
	#region 队伍方法

	/// <summary>
	/// On first use this builds one row per member not in the submit list. After that it reuses
	/// existing rows in order, creates rows only when it runs out, and hides the leftover rows.
	/// </summary>
	void RefreshMember(){

			if (svGrid.transform.childCount == 0) {
				foreach (FamilyBattleMemberInfo info in FamilyBattleManager.inst.memberList) {
					if (!info.isInSubmitList) {
						ListItem_UnBattleMember member = UI.CreateListItem<ListItem_UnBattleMember> (svGrid.transform, Vector3.zero, null, null);
						member.Init (info);
					}
				}
			} else {
				int count = svGrid.transform.childCount;
				int i,j;
				j = 0;
				for (i = 0; i < FamilyBattleManager.inst.memberList.Count; i++) {
					ListItem_UnBattleMember member = null;
					if (!FamilyBattleManager.inst.memberList [i].isInSubmitList) {
							if (j < count) {
								svGrid.transform.GetChild (j).gameObject.SetActive (true);
								member = svGrid.transform.GetChild (j).GetComponent<ListItem_UnBattleMember> ();
								member.Init (FamilyBattleManager.inst.memberList [i]);
								j++;
							} else {
								 member = UI.CreateListItem<ListItem_UnBattleMember> (svGrid.transform, Vector3.zero, null, null);
								member.Init (FamilyBattleManager.inst.memberList [i]);
							}
			
		
					}
				}
				for (int z = j; z<count; z++) {
					svGrid.transform.GetChild (z).gameObject.SetActive (false);
				}

			}
			Invoke ("RepositionSVGrid", Time.deltaTime);
	}

	void RepositionSVGrid(){
		svGrid.GetComponent<UIGrid> ().Reposition ();
	}

	void RefreshSelectedMember(){
		//top
		int minIdx = curPage * cntPerPage;
		int maxIdx = minIdx + cntPerPage;
		// Moves back at most one page, because of the break: when the submit list ends before this
		// page, or ends exactly at its start and no empty slot is marked. For example, page 2 with
		// 30 entries and no marked slot falls back to page 1, slots 15 to 29.
		while (FamilyBattleManager.inst.submitList.Count < minIdx || (FamilyBattleManager.inst.submitList.Count == minIdx && highlightIdx.Key == -1)) {
			if (curPage > 0) {
				curPage--;
				minIdx = curPage*cntPerPage;
				maxIdx = minIdx+cntPerPage;
				break;
			}
			else{
				break;
			}
		}
		// Filled slots show their member. The slot recorded in highlightIdx keeps its highlight,
		// and the remaining slots are cleared with null.
		for (int i = minIdx; i < maxIdx; i++) {

			if(FamilyBattleManager.inst.submitList.Count > i){
				itemAry[i-minIdx].Init(FamilyBattleManager.inst.submitList[i]) ;
			}
			else{
				if(curPage==highlightIdx.Key && (i-minIdx)==highlightIdx.Value){
					itemAry[i-minIdx].SetHighlight();
				}
				else{
					itemAry[i-minIdx].Init(null) ;
				}
			}
			
		}
		//bottom
	}
	/// <summary>
	/// Discards unsaved edits through the manager before sorting, and only if the player confirms.
	/// </summary>
	void ClearChangeConfirm(bool isYes) {
		if (isYes) {
			FamilyBattleManager.inst.ClearChange();
			ConfirmSort();
		}
	}

	void OnSortClick(GameObject go){
		if (FamilyBattleManager.inst.isSubmitListChanged) {
			UI.MessageBox_YesNo(TEXT.MESSAGE("ClearChanges"), ClearChangeConfirm, "UI");
		} else {
			ConfirmSort();
		}
	}

	/// <summary>
	/// Each press flips the manager's sortFlag and asks the manager for filter 2 when it is true
	/// and filter 1 when it is false, swapping the button sprites to match.
	/// </summary>
	void ConfirmSort(){
		FamilyBattleManager.inst.sortFlag = !FamilyBattleManager.inst.sortFlag;
		if(FamilyBattleManager.inst.sortFlag) {
			mSprites["Sort"].spriteName = "GreenBtn";
			mSprites["Sort1"].spriteName = "GreenTltle";
			FamilyBattleManager.inst.OpenMemberByFilter(2);
		}else{
			mSprites["Sort"].spriteName = "GreenBtn2";
			mSprites["Sort1"].spriteName = "GreenTitle2";
			FamilyBattleManager.inst.OpenMemberByFilter(1);
		}
	}

	void OnLeftClick(GameObject go){
		if (curPage > 0) {
			curPage -- ;
			RefreshSelectedMember();
			togAry[curPage].value = true;
		}
		else{
			UI.FloatingBox(TEXT.MESSAGE("IsFirstPage"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
		}
	}

	void OnRightClick(GameObject go){
		// Page indices run from 0 to pageCnt - 1, and togAry has one toggle per page after OnOpen.
		if (curPage < pageCnt - 1) {
			curPage ++ ;
			RefreshSelectedMember();
			togAry[curPage].value = true;
		}
		else{
			UI.FloatingBox(TEXT.MESSAGE("IsLastPage"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
		}
	}

	/// <summary>
	/// 队伍提交
	/// </summary>
	/// <param name="go">Go.</param>
	void OnSubmitClick(GameObject go){
		FamilyBattleManager.inst.SubmitMemberList ();
	}
	void OnCloseClick(GameObject go){
		if (FamilyBattleManager.inst.isSubmitListChanged) {
			UI.MessageBox_YesNo(TEXT.MESSAGE("OptFamilyTeamConfirm"), MsgBoxCallback, "UI");
		} else {
			ClearLeftMember();
			FamilyBattleManager.inst.curMemberPage = 0;
			FamilyBattleManager.inst.ClearSubmitList ();
			SetVisible (false, false, false);
		}
		
	}

	/// <summary>
	/// Removes from the last child. DestroyImmediate lowers childCount right away, so RefreshMember
	/// rebuilds the rows from scratch next time.
	/// </summary>
	void ClearLeftMember(){
		while(svGrid.transform.childCount>0){
			DestroyImmediate(svGrid.transform.GetChild(svGrid.transform.childCount - 1).gameObject);
		}
	}

	void MsgBoxCallback(bool isYes){
		if (isYes) {
			ClearLeftMember();
			FamilyBattleManager.inst.curMemberPage = 0;
			FamilyBattleManager.inst.ClearSubmitList ();
			SetVisible (false, false, false);
		}
		
	}
	#endregion

	/// <summary>
	/// First looks on the current page for a slot with no member, as long as the submit list is
	/// below limitCount. If there is none and this is not the last page, it jumps to the page where
	/// the next entry falls. With 32 entries, left = 2 and curPage = 46 / 15 - 1 = 2, giving slot
	/// (2, 2). With 30 entries, left = 0 and curPage = 44 / 15 = 2, giving slot (2, 0). It returns
	/// false when nothing can be marked.
	/// </summary>
	public bool SetHighlightItem(){
		for (int j = 0; j < itemAry.Length; j ++) {
			if(itemAry[j].info==null && FamilyBattleManager.inst.submitList.Count<limitCount){
				highlightIdx = new KeyValuePair<int, int>(curPage, j);
				itemAry[j].SetHighlight();
				return true;
			}
		}
		if (curPage == pageCnt - 1) {
			return false;
		} else {
			
			if(FamilyBattleManager.inst.submitList.Count<limitCount){
				int left = FamilyBattleManager.inst.submitList.Count % cntPerPage;
				if(left != 0) {
					curPage = (FamilyBattleManager.inst.submitList.Count + cntPerPage - 1)/ cntPerPage - 1;
				}
				else {
					curPage = (FamilyBattleManager.inst.submitList.Count + cntPerPage - 1)/ cntPerPage;
				}
				highlightIdx = new KeyValuePair<int, int>(curPage, left);
				RefreshSelectedMember();
				togAry[curPage].value = true;
				return true;
			}
			else{
				return false;
			}
		}

	}

	/// <summary>
	/// highlightItem must already point to the marked slot. The unchosen row is matched by
	/// memberName, marked as submitted, appended to the submit list, and then destroyed.
	/// </summary>
	public void AddItemToSubmitList(FamilyBattleMemberInfo info){
		FamilyBattleManager.inst.isSubmitListChanged = true;
		highlightItem.Init (info);
		highlightIdx = new KeyValuePair<int, int> (-1, -1);
		highlightItem = null;
		curSelected = null;
		ListItem_UnBattleMember item = null;
		foreach(Transform t in svGrid.transform) {
			ListItem_UnBattleMember itemTemp = t.GetComponent<ListItem_UnBattleMember> ();
			if(itemTemp.info.memberName == info.memberName) {
				item = itemTemp;
				break;
			}
		}
		info.isInSubmitList = true;
		FamilyBattleManager.inst.submitList.Add (info);

		DestroyImmediate (item.gameObject);		
		Invoke ("RepositionSVGrid", Time.deltaTime);
	}

	/// <summary>
	/// Skips the add when a member with the same uid is already in the list, so moving a member
	/// back never creates a duplicate.
	/// </summary>
	void AddToMemberList(FamilyBattleMemberInfo info){
		foreach (FamilyBattleMemberInfo member in FamilyBattleManager.inst.memberList) {
			if(member.uid == info.uid) {
				return;
			}
		}
		FamilyBattleManager.inst.memberList.Add (info);
	}

	/// <summary>
	/// A null info does nothing. Otherwise it removes the member and redraws the current page,
	/// which may step back a page. It then gives the member a new unchosen row, so the row order
	/// may differ from memberList until RefreshMember runs.
	/// </summary>
	public void RemoveItemFromSubmitList(FamilyBattleMemberInfo info){
		if (info != null) {

			FamilyBattleManager.inst.isSubmitListChanged = true;
			FamilyBattleManager.inst.submitList.Remove (info);
			RefreshSelectedMember ();
			AddToMemberList (info);
			info.isInSubmitList = false;
			ListItem_UnBattleMember memnew = UI.CreateListItem<ListItem_UnBattleMember> (svGrid.transform, Vector3.zero, null, null);
			memnew.Init (info);
			Invoke ("RepositionSVGrid", Time.deltaTime);
		}
	}
}
