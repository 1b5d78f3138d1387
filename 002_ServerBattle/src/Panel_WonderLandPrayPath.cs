/*
 * Shows how to gain more prayers for the current pray map, taken from the GetPath field of its
 * WonderLandMap record. Text before the first '|' becomes the title and the rest becomes the
 * content; when the map ID is not positive, only the back button text is set.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;
using static NET;

public class Panel_WonderLandPrayPath : IPanel {
	Dictionary<string, UILabel>		mLabels;
	Dictionary<string, UISprite>	mSprites;

	protected override void OnAwake()
	{
		UI.AddPanel<Panel_WonderLandPrayPath>(this);
		mLabels = UI.GetUIElement<UILabel>(this.transform);
		mSprites = UI.GetUIElement<UISprite>(this.transform);
		
		UIEventListener.Get (mSprites["Return"].gameObject).onClick += ClosePanel;
		SetShowPosition(new Vector2(60, -20));
	}

	protected override void OnOpen ()
	{
		int LastMapID = PLAYER.GetPrayMapID ();
		if (LastMapID > 0)
		{
			DataProperty.Data data = DataProperty.DataListManager.inst.GetData ("WonderLandMap", LastMapID);
			string str = data.GetString ("GetPath");
			string title = str.Split (new char[]{'|'}) [0];
			mLabels["Title"].text = title ;
			// Removes the title and its separator, so "A|B|C" leaves "B|C" as content; any later
			// repeat of the same title text is removed too.
			str = str.Replace (title + "|", string.Empty);
			mLabels["Content"].text = str;
		}
		mSprites["Return"].GetComponent<UILabel>().text = TEXT.LABEL("BACK");
	}

	void ClosePanel(GameObject go)
	{
		SetVisible(false, false, false);
	}
}
