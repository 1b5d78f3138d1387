/*
 * Drives a friends panel that switches between a friend list, nearby players, a name search and a
 * list of received hearts. Each tab click calls OnToggleChange to highlight its button under
 * togRoot, then asks the Friends service for data. The callback clears the shared scroll grid and
 * fills it again from the service's cached lists. OnInvalidate reads the public isInvalidate
 * flags, replays the matching refresh and clears each flag it handles. The isDel and isChat flags
 * survive refreshes and decide which mode each friend item switches into.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;
using static NET;
using System.Linq;

/// <summary>
/// 好友栏界面
/// </summary>

public class Panel_Friends : IPanel {
	
	//UI按钮、标签类
	Dictionary<string,UILabel>  mLabels;
	Dictionary<string ,UISprite>mSprites;
	Transform togRoot;
	Transform grid;
	
	//查找好友界面相关
	Transform findRoot;
	Transform findResult;
	UIInput inputText;
	
	/// <summary>
	/// Sprite of the tab button last highlighted by OnToggleChange. It is compared with entries of
	/// mSprites to tell which tab is showing, and stays null until OnOpen makes the first
	/// OnToggleChange call.
	/// </summary>
	UISprite curToggle;

	Color SelColor = new Color (0.7254902f,0.6980392f,0.6666667f); 
	Color UnselColor = new Color (0.372549f,0.3215686f,0.2862745f);

	public bool isInvalidateDelete;//要不要刷新删除按钮
	public bool isInvalidateRedDot;//要不要刷新好友界面的"好友爱心"按钮的红点
	/// <summary>
	/// While the hearts tab is showing, OnInvalidate leaves this flag set, so the sent-count
	/// refresh waits for a later pass on another tab.
	/// </summary>
	public bool isInvalidateSentCnt;
	/// <summary>
	/// Refreshes the count labels in received-hearts form, but is skipped in any pass where
	/// isInvalidateSentCnt is still set.
	/// </summary>
	public bool isInvalidateReceCnt;
	/// <summary>
	/// Makes OnInvalidate re-sort the locally held heart list and redraw it without a server
	/// request.
	/// </summary>
	public bool isInvalidateHeartList;

	public bool isChat = false;
	/// <summary>
	/// Delete mode: when true, friend items switch to mode 3 instead of chat or normal mode.
	/// ResetDel clears it whenever a tab handler runs.
	/// </summary>
	bool isDel = false;

	/// <summary>
	/// Local y position the grid is reset to after a refill: the friend and nearby lists use the
	/// first value, the hearts list the second.
	/// </summary>
	float gridFriendListHeight = 117f;  
	float gridOtherListHeight = 117f;

	/// <summary>
	/// Heights for the bottom background: the second applies only while the search tab is selected,
	/// as set in OnToggleChange.
	/// </summary>
	int btmBgDefaultHeight = 377;
	int btmBgfindPgHeight = 356;
		
	protected override void OnAwake()
	{
		UI.AddPanel<Panel_Friends>(this);

		grid = transform.Find("ScrollView/grid");

		findRoot = transform.Find("FindFriend");
		findResult = findRoot.Find("FindResult");
		// FindFriend is switched on here so the lookups below also reach its children, because
		// GetComponentInChildren skips inactive objects by default. It is hidden again once the
		// lookups are done.
		findRoot.gameObject.SetActive(true);

		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);
		inputText = findRoot.GetComponentInChildren<UIInput>();
		findRoot.gameObject.SetActive(false);
		togRoot = transform.Find("togRoot");

		// Placeholder prompt text; OnInputClick empties the field when it is clicked.
		inputText.value = TEXT.LABEL("InputFriendName");
		
		UIEventListener.Get(mSprites["MyFriends"].gameObject).onClick = OnMyFriendsClick;
		UIEventListener.Get(mSprites["NearPlayer"].gameObject).onClick = OnNearPlayerClick;
		UIEventListener.Get(mSprites["Find"].gameObject).onClick = OnFindClick;
		UIEventListener.Get(mSprites["Love"].gameObject).onClick = OnLoveClick;
		UIEventListener.Get(mSprites["Delete"].gameObject).onClick = OnDeleteClick;
		UIEventListener.Get(mSprites["FindOK"].gameObject).onClick = OnFindOkClick;
		UIEventListener.Get(inputText.gameObject).onClick = OnInputClick;
		UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;


	}

	/// <summary>
	/// Opens on the friend tab and requests both the friend list and the heart list. The heart-list
	/// reply only raises the red-dot flag and runs OnInvalidate.
	/// </summary>
	protected override void OnOpen()
	{
		ResetDel();
		OnToggleChange("Sprite_MyFriends");
		Friends.GetAllFriends(OnFriendListResult);
		Friends.GetHeartList(OnInvalidateResult);
	}

	public void OnInvalidateResult(PKS_ZC_HEART_LIST msg){
		isInvalidateRedDot = true;
		OnInvalidate();
	}

	protected override void OnInvalidate()
	{
		// After a delete, returns to the friend tab, leaves delete mode and fetches the list
		// again.
		if(isInvalidateDelete){
			OnToggleChange("Sprite_MyFriends");
			isDel = false;
			mLabels["SRLoveCnt"].enabled = true;
			Friends.GetAllFriends(OnFriendListResult);
			isInvalidateDelete = false;
		}
		if(isInvalidateRedDot){

			// If the hearts tab is showing, the list is fetched again. Otherwise only the red dot
			// on the hearts button is updated from Friends.IsShowRedDot.
			if(curToggle == mSprites["Love"]){
				OnToggleChange("Sprite_Love");
				mLabels["FriendsCnt"].enabled = true;
				Friends.GetHeartList(OnHeartListResult);
			}else{
				mSprites["Love"].transform.Find("event").GetComponent<UISprite>().enabled = Friends.IsShowRedDot;
			}
			isInvalidateRedDot = false;
		}
		if(isInvalidateSentCnt){
			if(curToggle != mSprites["Love"]){
				mLabels["FriendsCnt"].text = TEXT.LABEL("FriendsCnt") + (Friends.allFriends.Count) +"/"+Friends.FriendsMaxCnt;
				mLabels["SRLoveCnt"].text = TEXT.LABEL("SendLoveCnt")+ Friends.SendHeartCnt +"/"+Friends.SendHeartLimit;
				isInvalidateSentCnt = false;
			}
		}else if(isInvalidateReceCnt){
			mLabels["FriendsCnt"].text = TEXT.LABEL("FriendsCnt")+ (Friends.allFriends.Count) +"/"+Friends.FriendsMaxCnt;
			mLabels["SRLoveCnt"].text = TEXT.LABEL("ReciveLoveCnt") + Friends.ReceiveHeartCnt +"/"+Friends.ReciveHeartLimit;
			isInvalidateReceCnt = false;
		}
		// Passing null works because OnHeartListResult reads Friends.heartList and never the
		// message.
		if(isInvalidateHeartList){
			Friends.SortHearList();
			OnHeartListResult(null);
			isInvalidateHeartList = false;
		}

	}
	
	/// <summary>
	/// DestroyImmediate removes the child at once, so childCount drops on every pass. A deferred
	/// Destroy would keep the count unchanged within this loop.
	/// </summary>
	void ClearGrid()
	{
		while(grid.childCount > 0)
			UnityEngine.Object.DestroyImmediate(grid.GetChild(0).gameObject);
	}

	void OnCloseClick(GameObject go)
	{
		SetVisible(false,false,false);
	}

	/// <summary>
	/// Closing clears chat mode, so the next open shows friends in normal mode. It also has the
	/// player info panel recheck its character event.
	/// </summary>
	protected override void OnClose ()
	{
		isChat = false;
		UI.GetPanel<Panel_PlayerInfoSimple>().action.CheckCharEvent();
	}

	void OnInputClick(GameObject go)
	{
		inputText.value = string.Empty;
	}
	
	void OnMyFriendsClick(GameObject go)
	{
		ResetDel();
		OnToggleChange(go.name);
		Friends.GetAllFriends(OnFriendListResult);
	}
	
	/// <summary>
	/// Builds the list from Friends.allFriends rather than msg. Items start in mode 1, and delete
	/// mode takes precedence over chat mode when both flags are set.
	/// </summary>
	public void OnFriendListResult(PKS_ZC_FRIEND_LIST msg)
	{
		ClearGrid();
		grid.parent.gameObject.SetActive(true);
		findRoot.gameObject.SetActive(false);
		mLabels["FriendsCnt"].enabled = true;
		mLabels["SRLoveCnt"].enabled = true;
		mLabels["FriendsCnt"].text = TEXT.LABEL("FriendsCnt")+ (Friends.allFriends.Count) +"/"+Friends.FriendsMaxCnt;
		mLabels["SRLoveCnt"].text = TEXT.LABEL("SendLoveCnt")+ Friends.SendHeartCnt +"/"+Friends.SendHeartLimit;
		foreach(Friend friend in Friends.allFriends){
			ListItem_Friends item = UI.CreateListItem<ListItem_Friends>(grid,Vector3.zero);
			item.Init(1,friend);
			if(isDel){
				item.Switch(3);
			}else if(isChat){
				item.Switch(4);
			}
		}

		// Resets the clip offset and puts the scroll view and grid back at fixed positions before
		// Reposition lays out the new items.
		grid.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
		grid.parent.localPosition = Vector3.up * -64.86f;
		grid.localPosition = Vector3.up * gridFriendListHeight;
		grid.GetComponent<UIGrid>().Reposition();
	}


	void OnNearPlayerClick(GameObject go)
	{
		ResetDel();
		OnToggleChange(go.name);
		Friends.GetNearBy(OnNearbyResult);
	}

	/// <summary>
	/// Nearby players are shown in mode 2. An empty result leaves the grid cleared and shows a
	/// floating notice two depths above this panel.
	/// </summary>
	void OnNearbyResult(PKS_ZC_PLAYER_NEARBY msg)
	{
		ClearGrid();
		grid.parent.gameObject.SetActive(true);
		findRoot.gameObject.SetActive(false);
		mLabels["FriendsCnt"].enabled = false;
		if(Friends.allNearby.Count > 0) {
			SOUND.PlaySound(SOUND_PATH.BtnClick3);
			foreach(Friend friend in Friends.allNearby){
				ListItem_Friends item = UI.CreateListItem<ListItem_Friends>(grid,Vector3.zero);
				item.Init(2,friend);
			}
			
			grid.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
			grid.parent.localPosition = Vector3.up * -64.86f;
			grid.localPosition = Vector3.up * gridFriendListHeight;
			grid.GetComponent<UIGrid>().Reposition();
		} else {
			UI.FloatingBox(TEXT.MESSAGE("NearByNull"),GetComponent<UIPanel>().depth + 2);
		}
	}
	
	/// <summary>
	/// Hides the count and message labels and drops any earlier result. findResult only ever holds
	/// one item, because each path removes its first child before adding a new one.
	/// </summary>
	void OnFindClick(GameObject go)
	{
		ClearGrid();
		ResetDel();
		OnToggleChange(go.name);
		findRoot.gameObject.SetActive(true);
		mLabels["FriendsCnt"].enabled = false;
		mLabels["SRLoveCnt"].enabled = false;
		mLabels["Msg"].enabled = false;
		if(findResult.childCount > 0)
			UnityEngine.Object.DestroyImmediate(findResult.GetChild(0).gameObject);

	}
	
	/// <summary>
	/// Checks run in this order: own name, blocked word, already a friend by exact name, then empty
	/// after trimming. The friend match uses the untrimmed text, so "Bob " does not match a friend
	/// named "Bob".
	/// </summary>
	void OnFindOkClick(GameObject go)
	{
		if(findResult.childCount > 0)
			UnityEngine.Object.DestroyImmediate(findResult.GetChild(0).gameObject);

		if(inputText.value == PLAYER.CurrentActorInfo.name) {
			UI.FloatingBox(TEXT.MESSAGE("CantAddSelf"),GetComponent<UIPanel>().depth + 2);
		} else {
			if (ZooUtil.CheckWord(inputText.value))
			{
				UI.FloatingBox(TEXT.MESSAGE("BARRACK_CREATE_FAILED_BAD_WORD"), 100);
				return;
			}

			bool isFriend = false;
			foreach(var friend in Friends.allFriends) {
				if(friend.Name == inputText.value) {
					isFriend = true;
					break;
				}
			}
			
			if(isFriend) {
				inputText.value = string.Empty;
				UI.FloatingBox(TEXT.MESSAGE("AlreadyisFriend"),100);
			} else {
				string target = inputText.value.Trim();
				if(string.IsNullOrEmpty(target)){
					return;
				}
				// Names longer than 10 characters are cut before the search; a 12-character entry
				// sends only its first 10.
				if(target.Length > 10){
					target = target.Substring(0,10);
				}
				Friends.Find(target,FindResult);
				//重置输入框
				inputText.value = string.Empty;
			}
		}
	}
	
	/// <summary>
	/// A null friend means no match, so the Msg label is shown along with a floating notice.
	/// </summary>
	void FindResult(IFriend friend)
	{
		if(friend != null){
			mLabels["Msg"].enabled = false;
			if(findResult.childCount > 0)
				UnityEngine.Object.DestroyImmediate(findResult.GetChild(0).gameObject);
			ListItem_Friends item = UI.CreateListItem<ListItem_Friends>(findResult,Vector3.zero);
			item.Init(2,friend);
		}else{
			mLabels["Msg"].enabled = true;
			UI.FloatingBox("Can't Find AnyBody",100);
		}
	}
	
	void OnLoveClick(GameObject go)
	{
		ResetDel();
		OnToggleChange(go.name);
		mLabels["FriendsCnt"].enabled = true;
		Friends.GetHeartList(OnHeartListResult);
	}
	
	/// <summary>
	/// The count label shows heartList's size wrapped in NGUI colour markup. The red dot is
	/// recomputed before one love item is built per entry.
	/// </summary>
	void OnHeartListResult(PKS_ZC_HEART_LIST msg)
	{
		ClearGrid();
		grid.parent.gameObject.SetActive(true);
		findRoot.gameObject.SetActive(false);
		mLabels["FriendsCnt"].enabled = true;
		mLabels["FriendsCnt"].text = String.Format(TEXT.LABEL("TodayLoveCnt"), "[FF9AC4]"+Friends.heartList.Count+"[-]");
		mLabels["SRLoveCnt"].text = TEXT.LABEL("ReciveLoveCnt") + Friends.ReceiveHeartCnt +"/"+Friends.ReciveHeartLimit;
		UpdateRedDot();
		foreach(Friend friend in Friends.heartList){
			ListItem_FriendsLove item = UI.CreateListItem<ListItem_FriendsLove>(grid,Vector3.zero);
			item.Init(friend);
		}
		grid.localPosition = Vector3.up * gridOtherListHeight;
		grid.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// Shows the heart-received notice two depths above this panel, together with a click sound.
	/// </summary>
	public void MsgCoroutine(string targetName){
		UI.FloatingBox(TEXT.MESSAGE("ReceiveHeartSuccess"),GetComponent<UIPanel>().depth + 2, default(Color), 600,"UI", "Sound/system/button_click_2");
	}

	/// <summary>
	/// The red dot is shown while Friends.IsReceiveAllHeart returns false.
	/// </summary>
	public void UpdateRedDot(){
		mSprites["Love"].transform.Find("event").GetComponent<UISprite>().enabled = !Friends.IsReceiveAllHeart();
	}


	/// <summary>
	/// Leaves delete mode and restores the Delete button's text sprites. The friend, nearby, search
	/// and hearts handlers call it first, so delete mode does not carry into another tab.
	/// </summary>
	void ResetDel(){ //解决bug----初始状态下点击删除
		isDel = false;;
		mSprites["Delete"].transform.Find("Sprite_Txt").GetComponent<UISprite>().spriteName = "txt5";
		mSprites["Delete"].transform.Find("Sprite_Txt").GetComponent<UISprite>().enabled = true;
		mSprites["Delete"].transform.Find("Sprite_TxtOn").GetComponent<UISprite>().enabled = false;
	}

	/// <summary>
	/// With no friends it only shows a notice. On the friend tab it highlights Delete and switches
	/// the existing items in place: mode 3 in delete mode, otherwise 1. From the Delete tab it
	/// returns to the friend tab; from any other tab it highlights Delete. Both of those paths
	/// refetch the list, so new items pick up the mode.
	/// </summary>
	void OnDeleteClick(GameObject go){
		if(Friends.allFriends.Count == 0){
			UI.FloatingBox(TEXT.MESSAGE("FriendsCntZero"),GetComponent<UIPanel>().depth + 2);
			return;
		}

		SOUND.PlaySound(SOUND_PATH.BtnClick3);
		isDel = !isDel;
		mSprites["Delete"].transform.Find("Sprite_Txt").GetComponent<UISprite>().spriteName = isDel ? "txt5" : "txt5";
		mLabels["FriendsCnt"].enabled = true;
		mLabels["FriendsCnt"].text = TEXT.LABEL("FriendsCnt") + (Friends.allFriends.Count) + "/" + Friends.FriendsMaxCnt;
		mLabels["SRLoveCnt"].text = TEXT.LABEL("SendLoveCnt")+ Friends.SendHeartCnt +"/"+Friends.SendHeartLimit;
		if(curToggle == mSprites["MyFriends"])
		{
			OnToggleChange(go.name);
			int mode = isDel ? 3 : 1;
			ListItem_Friends[]  items = grid.GetComponentsInChildren<ListItem_Friends>();
			foreach(ListItem_Friends item in items){
				item.Switch(mode);
			}
		}else{
			if(curToggle == mSprites["Delete"]){
				OnToggleChange("Sprite_MyFriends");
				Friends.GetAllFriends(OnFriendListResult);
			}else{
				OnToggleChange(go.name);
				Friends.GetAllFriends(OnFriendListResult);
			}
		}
	}
	//用于切换界面
	void OnToggleChange(string selName)
	{
		// Highlights the child of togRoot whose name matches selName and resets the others. A name
		// with no match leaves every tab unselected and curToggle unchanged.
		foreach(Transform child in togRoot)
		{
			var box = child.GetComponent<UISprite>();
			if(child.name == selName){
				curToggle = box;
				box.spriteName = "btn_sel";
				child.transform.Find("Sprite_TxtOn").GetComponent<UISprite>().enabled = true;
				child.transform.Find("Sprite_Txt").GetComponent<UISprite>().enabled = false;
			}else{
				box.spriteName = "btn_normal";
				child.transform.Find("Sprite_TxtOn").GetComponent<UISprite>().enabled = false;
				child.transform.Find("Sprite_Txt").GetComponent<UISprite>().enabled = true;
			}
			//作用：解决好友栏打开时，点击好友状态标签会闪回问题
			if(selName == "Sprite_Find"){
				mSprites["btmBg"].height = btmBgfindPgHeight;
			}else{
				mSprites["btmBg"].height = btmBgDefaultHeight;
			}
		}
	}
}
