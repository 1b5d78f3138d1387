/*
 * Lists recharge records from VIPManager.Records, reusing existing table rows, creating more when
 * needed and hiding leftovers. Each row gets RemoveReocrd as its delete callback. That callback
 * asks the server to delete the entry, drops it locally and redraws. When a drag ends with the
 * clip offset below -1 while a SpringPanel is still enabled, the next page is requested.
 */
using UnityEngine;
using System.Collections.Generic;

public class VIPRecord : MonoBehaviour {
	VIPManager mManager;
	Dictionary<string, UILabel> mLabels;
	Dictionary<string, UISprite> mSprites;

	UITable mTable;
	UIScrollView mScrollView;
	void Awake() {
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);
		mManager = VIPManager.Inst;
		mTable = transform.Find("Scroll View/Table").GetComponent<UITable>();
		mScrollView = mTable.transform.parent.GetComponent<UIScrollView>();
		mScrollView.onDragFinished = OnDragFinish;
	}

	public void Init() {
		UpdateRecord ();
	}

	void UpdateRecord() {
		// Rows are reused by position. With 5 rows and 3 records, rows 0 to 2 get data and rows 3
		// and 4 are hidden. With 7 records, 2 new rows are created.
		int totalCount = mTable.transform.childCount;
		int index = 0;
		ListItem_RechargeRecord item = null;
		foreach (var record in mManager.Records.Values) {
			if ( index < totalCount ) {
				item = mTable.transform.GetChild (index).GetComponent<ListItem_RechargeRecord>();
			}
			else {
				item = UI.CreateListItem<ListItem_RechargeRecord>(mTable.transform, Vector3.zero,null,"UI/ListItem/VIP/");
			}
			item.gameObject.SetActive(true);
			item.InitWidget( record, RemoveReocrd );
			++index;
		}

		/* 由于totalCount如果大于实际所需的条数时,多余的条目还会显示在Table中所以此处赋为不启用状态
		 * */
		for (; index < totalCount; ++index) {
			mTable.transform.GetChild(index).gameObject.SetActive(false);
		}

		mTable.Reposition ();

		
	}

	void RemoveReocrd( RechargeRecord record ) {

		// Only an ID still present triggers the server call and local removal. The list is redrawn
		// either way.
		if (mManager.Records.ContainsKey (record.ID)) {
			NET.GAME_REQ.Request_GetDeleteRechargeHistory(record.ID);
			mManager.Records.Remove (record.ID);
		}
		
		UpdateRecord ();

	}

	void OnDragFinish() {
		Vector2 so = mScrollView.GetComponent<UIPanel>().clipOffset;
		SpringPanel panel = mScrollView.gameObject.GetComponent<SpringPanel>();
		if (so.y < -1 && panel != null && panel.enabled) {
			mManager.RequestNextPage ();
		}
		
	}
}
