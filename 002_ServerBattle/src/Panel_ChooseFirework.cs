/*
 * Shows up to three firework choices, each as a card item with its diamond cost and music name,
 * and sends the one the player picks. OnAwake caches the three item slots and the toggles under
 * "bg". OnOpen reads the IDs, costs and names from WeddingManager.inst and fills the slots. On
 * confirm, the first visible checked toggle gives one index that selects both the cost and the
 * firework sent to the server. The toggle order, slot order and the manager's list order must
 * therefore match.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_ChooseFirework : IPanel {

	Dictionary<string, UILabel> mLabels;
	Dictionary<string, UISprite> mSprites;
	
	/// <summary>
	/// Slot parents keyed 0 to 2. UpdateItems looks them up by list position, so no more than three
	/// IDs can be shown.
	/// </summary>
	Dictionary<int, Transform> itemList;   //item list
	WeddingManager manager;
	List<int> fireworkIDs;
	string[] fireworkCosts;
	string[] fireworkNames;
	UIToggle[] itemSelectToggle;

	#region unity funcitons
	protected override void OnAwake()
	{
		UI.AddPanel<Panel_ChooseFirework>(this);
		
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);

		itemList = new Dictionary<int, Transform>();
		itemList[0] = mSprites["Bg0"].transform.Find("Item0");
		itemList[1] = mSprites["Bg1"].transform.Find("Item1");
		itemList[2] = mSprites["Bg2"].transform.Find("Item2");

		itemSelectToggle = mSprites["bg"].transform.GetComponentsInChildren<UIToggle>();

		UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnClickClose;
		UIEventListener.Get(mSprites["Sure"].gameObject).onClick = OnClickSure;
	}

	protected override void OnOpen() {
		manager = WeddingManager.inst;
		fireworkIDs = manager.GetFireworkIDs();
		fireworkCosts = manager.GetFireworkCosts();
		fireworkNames = manager.GetFireworkNames();
		UpdateItems(fireworkIDs, fireworkCosts, fireworkNames);
	}
	#endregion
	
	#region UI Functions
	public void UpdateItems(List<int> ids, string[] costs , string[] names) {
		for (int i = 0; i < ids.Count; i++)
		{
			Share.CardInfo item = new Share.CardInfo(DataProperty.DataListManager.inst.GetData("Card", ids[i]));
			ListItem_ItemNew l = UI.CreateListItem<ListItem_ItemNew>(itemList[i], Vector3.zero, null);
			l.Init(item, false, false, true);
			l.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
		}

		// Label keys are built from the array index, so costs[1] goes to the label "FreDiamond1"
		// and names[1] to "MusicName1". Each built key must exist in mLabels, or the dictionary
		// lookup throws.
		for (int cost = 0; cost < costs.Length; cost++)
		{
			System.Text.StringBuilder stri = new System.Text.StringBuilder("FreDiamond");
			mLabels[stri.Append(cost).ToString()].text = costs[cost];
		}

		for (int name = 0; name < names.Length; name++)
		{
			System.Text.StringBuilder stri = new System.Text.StringBuilder("MusicName");
			mLabels[stri.Append(name).ToString()].text = names[name];
		}
	}

	public void Close() {
		UI.RemovePanel<Panel_ChooseFirework>(this);
		Object.Destroy(gameObject);
	}
	#endregion

	#region onClick callbacks
	void OnClickClose(GameObject go) {
		SOUND.PlaySound(SOUND_PATH.BtnClick1, false, null, 1);
		Close();
	}

	void OnClickSure(GameObject go) {
		SOUND.PlaySound(SOUND_PATH.BtnClick1, false, null, 1);
		// The index stays -1 when no visible toggle is checked, and the panel then closes without
		// sending anything.
		int index = -1;
		if (itemSelectToggle[0].gameObject.activeSelf && itemSelectToggle[0].value)
		{
			index = 0;
		}
		else if (itemSelectToggle[1].gameObject.activeSelf && itemSelectToggle[1].value)
		{
			index = 1;
		}
		else if (itemSelectToggle[2].gameObject.activeSelf && itemSelectToggle[2].value)
		{
			index = 2;
		}
		if (index >= 0)
		{
			// The cost string for the same index is parsed and compared with the player's
			// diamonds. When diamonds fall short, the panel stays open and only a floating message
			// is shown.
			if(PLAYER.Currrencise[CurrenciesType.Diamond] >= ZALVEROUtil.ToInt(fireworkCosts[index]))
			{
				manager.Request_SendFirework(index);
				Close();
			}
			else{
				UI.FloatingBox (TEXT.LABEL ("DiamondNotEnough"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
			}
		}
		else
		{
			Close();
		}
	}
	#endregion
}
