/*
 * Lets the player pick one of up to three offered wedding times and sends the choice to the
 * wedding manager. Init must run before a click. It splits the time list into dates and labels
 * them, and OnClickSure maps the first visible checked toggle back to the same index in dates.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_ChooseWeddingDate : IPanel {
	
	Dictionary<string, UILabel> mLabels;
	Dictionary<string, UISprite> mSprites;
	UIToggle[] dateSelectToggle;
	string[] dates;	
	#region unity functions
	protected override void OnAwake()
	{
		UI.AddPanel<Panel_ChooseWeddingDate>(this);
		
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);

		dateSelectToggle = transform.Find("Sprite_bg").GetComponentsInChildren<UIToggle>();

		UIEventListener.Get(mSprites["Sure"].gameObject).onClick = OnClickSure;
		UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnClickClose;
	}

	#endregion

	#region UI Functions
	public void Init(string weddingTimes) {
		// For example, "10:00|12:30" gives two entries. Each entry is split on ':' and its first
		// two parts fill the format, landing in labels "Date1" and "Date2". An entry with no ':'
		// throws on date[1].
		dates = weddingTimes.Split('|');
		for (int i = 0; i < dates.Length; i++)
		{
			string[] date = dates[i].Split(':');
			mLabels["Date" + (i + 1).ToString()].text = string.Format(TEXT.LABEL ("WeddingTimeListEntity"),date[0],date[1]);
		}
	}

	#endregion

	#region callbacks
	void OnClickClose(GameObject go) {
		Close();
	}

	public void OnClickSure(GameObject go) {
		// check select results
		string result = string.Empty; 
		if (dateSelectToggle[0].gameObject.activeSelf && dateSelectToggle[0].value)
		{
			result = dates[0];
		}
		else if (dateSelectToggle[1].gameObject.activeSelf && dateSelectToggle[1].value)
		{
			result = dates[1];
		}
		else if (dateSelectToggle[2].gameObject.activeSelf && dateSelectToggle[2].value)
		{
			result = dates[2];
		}

		WeddingManager manager = WeddingManager.inst;
		// if no results, clear
		if (result != string.Empty)
		{
			manager.SendChooseWeddingTime(result);
		}
		else
		{
			// Without a choice, the manager's stored wedding time is set to empty rather than left
			// at an earlier value.
			manager.weddingTime = string.Empty;
			// show message
			UI.FloatingBox(TEXT.MESSAGE("WeddingTimeChooseFail"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
		}
		// Close runs after both branches, so a confirm click always ends the panel.
		Close();
	}

	void Close() {
		UI.RemovePanel<Panel_ChooseWeddingDate>(this);
		Object.Destroy(gameObject);
	}
	#endregion
}
