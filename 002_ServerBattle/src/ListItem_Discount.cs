/*
 * Fills one discount list row from a gift pack entry. Each Init overload reads the entry at idx
 * from the pack's giftList to get the title, the value and a '|'-separated reward string, and
 * builds the reward icons under the child grid through Panel_Discount.CreateRewardList. It then
 * picks the button and the claimed marker from the pack's stateList value at the same idx. Awake
 * caches the labels, sprites and grid that Init uses, so Init must run after Awake. The button
 * handler hides the discount panel and opens the welfare panel on the tab that Init stored in
 * tabName.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;

public class ListItem_Discount : MonoBehaviour {

	/// <summary>
	/// Filled in Awake by UI.GetUIElement. Init indexes them with keys such as Title1, Btn and Get,
	/// and a Dictionary indexer throws when a key is absent.
	/// </summary>
	Dictionary<string, UILabel> mLabels;
	Dictionary<string, UISprite> mSprites;
	Transform grid;
	/// <summary>
	/// Tab name handed to the welfare panel on click. The handler reads whatever the most recent
	/// Init stored.
	/// </summary>
	string tabName;

    /// <summary>
    /// Row for a GiftPack3 entry. State 0 shows a red buy button priced with the entry's Money
    /// value, state 1 shows a green claim button, and state 2 hides the button and shows the Get
    /// marker. States 0 and 1 both open the SantoFund tab.
    /// </summary>
    public void Init(GiftPack3 gp3, int idx) 
	{
		string MessageKey = "";
		// idx 0 and 1 each pick their own message key. Any other idx, such as 2 or 5, falls back
		// to SantoReward3.
		if ( idx == 0)
		{
			MessageKey = "SantoReward1";
		}
		else if ( idx == 1)
		{
			MessageKey = "SantoReward2";
		}
		else
		{
			MessageKey = "SantoReward3";
		}
		// The chosen message is a format string, and its placeholder takes the entry's Diamond
		// value.
		mLabels["Title1"].text = string.Format (TEXT.MESSAGE(MessageKey), gp3.giftList [idx].GetInt ("Diamond"));
		mLabels ["TotalValue2"].text = gp3.giftList[idx].GetString("TotalValue");
		List<PLAYER.RewardInfo> rewardList = new List<PLAYER.RewardInfo>();
		string itemInfo = gp3.giftList [idx].GetString ("Reward");
		
		// Reward pieces are separated by '|'. Each piece is parsed into one RewardInfo, so "a|b"
		// gives two rewards in that order.
		string[] itemArray0 = itemInfo.Split('|');
		foreach (string item in itemArray0)
		{
			PLAYER.RewardInfo info = PLAYER.ParseReward (item);
			rewardList.Add (info);
		}
		Panel_Discount.CreateRewardList (grid,rewardList, true);

		// Each reward icon under grid is switched to the UI layer, children included.
		foreach (Transform child in grid)
		{
			child.ChangeLayersRecursively("UI");
		}
		mLabels ["Text1"].text = string.Empty;
		mLabels ["Text2"].text = string.Empty;
		
		tabName = "SantoFund";
		
		UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnBtnClick;
		// stateList runs parallel to giftList: index idx in both describes the same entry.
		if(gp3.stateList [idx] == 0)
		{
			mSprites["Btn"].gameObject.SetActive(true);
			mSprites["Btn"].spriteName = "btn_new_red";
			mSprites["Btn"].width =201;
			mLabels ["Btn"].text = string.Format(TEXT.MESSAGE("GetSanto"),gp3.giftList [idx].GetInt ("Money"));
			mLabels ["Btn"].effectColor = COLOR.EffColor_Red;
			mSprites["Get"].enabled = false;
		}
		else if(gp3.stateList [idx] == 1)
		{
			mSprites["Btn"].gameObject.SetActive(true);
			mSprites["Btn"].spriteName = "tip_btn_green";
			mSprites["Btn"].width =175;
			mLabels ["Btn"].text = TEXT.LABEL("CanGet1");
			mLabels ["Btn"].effectColor = COLOR.EffColor_Green;
			mSprites["Get"].enabled = false;
			mLabels ["Text1"].text = string.Empty;
			mLabels ["Text2"].text = string.Empty;
		}
		else if(gp3.stateList [idx] == 2)
		{
			mSprites["Get"].enabled = true;
			mSprites["Btn"].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Row for a GiftPack6 entry, where claiming depends on the money paid so far. The title format
	/// takes Money and RMB, and the total value labels are cleared. State 0 shows how much more
	/// must be paid, state 1 shows a claim button that opens the DailyCost tab, and state 2 shows
	/// the Get marker.
	/// </summary>
	public void Init(GiftPack6 gp6, int idx) 
	{
		mLabels["Title1"].text = string.Format (TEXT.LABEL ("Gift6Title"), gp6.giftList [idx].GetInt ("Money"),(int)gp6.giftList [idx].GetInt ("RMB"));
		List<PLAYER.RewardInfo> rewardList = new List<PLAYER.RewardInfo>();
		string itemInfo = gp6.giftList [idx].GetString ("Reward");
		
		string[] itemArray0 = itemInfo.Split('|');
		foreach (string item in itemArray0)
		{
			PLAYER.RewardInfo info = PLAYER.ParseReward (item);
			rewardList.Add (info);
		}
		Panel_Discount.CreateRewardList (grid, rewardList, false);
		mLabels ["TotalValue1"].text = string.Empty;
		mLabels ["TotalValue2"].text = string.Empty;
		if(gp6.stateList [idx] == 0)
		{
			mSprites["Btn"].gameObject.SetActive(false);
			mSprites["Get"].enabled = false;
			mLabels ["Text1"].text = TEXT.MESSAGE("NeedPay");
			// The remaining amount is the entry's Money minus gp6.AlreadyPay. For Money 300 and
			// AlreadyPay 120, the label is formatted with 180.
			int i = gp6.giftList [idx].GetInt ("Money") - gp6.AlreadyPay;
			mLabels ["Text2"].text = string.Format(TEXT.MESSAGE("PayMoney"),i);
		}
		else if(gp6.stateList [idx] == 1)
		{
			mSprites["Btn"].gameObject.SetActive(true);
			tabName = "DailyCost";
			UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnBtnClick;
			mLabels ["Btn"].text = TEXT.LABEL ("CanGet1");
			mSprites["Get"].enabled = false;
			mLabels ["Text1"].text = string.Empty;
			mLabels ["Text2"].text = string.Empty;
		}
		else if(gp6.stateList [idx] == 2)
		{
			mSprites["Get"].enabled = true;
			mSprites["Btn"].gameObject.SetActive(false);
			mLabels ["Text1"].text = string.Empty;
			mLabels ["Text2"].text = string.Empty;
		}
	}

	/// <summary>
	/// Lays out the grid's children each time the row becomes enabled, looking the grid up first if
	/// the cached reference is missing.
	/// </summary>
	void OnEnable()
	{
		if(!grid)
		{
			grid = transform.Find("grid");
		}
		grid.GetComponent<UIGrid>().Reposition();

	}

	/// <summary>
	/// Switches from the discount panel to the welfare panel. The tab name is assigned before
	/// SetVisible(true) shows the panel.
	/// </summary>
	void OnBtnClick(GameObject go)
	{
		UI.SetVisiblePanel<Panel_Discount>(false);
		Panel_WelfareActivity pwa = UI.GetPanel<Panel_WelfareActivity>();
		pwa.TargetName = tabName;     
		pwa.SetVisible (true);

	}
    // Awake differs from Start is if a script is disabled on start up, it never run Start() until is is enabled
    void Awake()
    {
		// Caches the element lookups and the grid used by Init and OnEnable.
		mLabels = UI.GetUIElement<UILabel> (transform);
		mSprites = UI.GetUIElement<UISprite> (transform);
		grid = transform.Find ("grid");
    }

}
