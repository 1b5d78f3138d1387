/*
 * Rules panel for praying that stacks three list items vertically inside a scroll view. OnAwake
 * creates the reward item at StartOffsetY and places each later item below the earlier ones by
 * subtracting their widget heights, so creation order matters. Invalidating the panel forwards to
 * all three items.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;
using static NET;

public class Panel_WonderLandPrayDescription : IPanel {
	Dictionary<string, UILabel>		mLabels;
	Dictionary<string, UISprite>	mSprites;

	ListItem_WonderLandPrayReward mPrayReward;
	ListItem_WonderLandPrayDescription mPrayDescription;
	ListItem_WonderLandPrayRewardPreview mPrayPreview;

	UIScrollView mScrollView;

	/// <summary>
	/// Y position of the top item; the items below are offset from it.
	/// </summary>
	public int StartOffsetY = 200;

	protected override void OnAwake()
	{
		UI.AddPanel<Panel_WonderLandPrayDescription>(this);
		mLabels = UI.GetUIElement<UILabel>(this.transform);
		mSprites = UI.GetUIElement<UISprite>(this.transform);
		
		UIEventListener.Get (mSprites["Mask"].gameObject).onClick += OnClickClose;

		Transform trans = this.transform.FindChild ("ScrollView");
		mScrollView = trans.GetComponent<UIScrollView>();

		mPrayReward = UI.CreateListItem<ListItem_WonderLandPrayReward> (mScrollView.transform, new Vector3 (0, StartOffsetY, 0), null, "UI/ListItem/WonderLand/");

		UIWidget wgt = mPrayReward.GetComponent<UIWidget> ();
		// With StartOffsetY 200 and a reward item 150 high, the description starts at y 50 and the
		// preview at 50 minus the description's height.
		mPrayDescription = UI.CreateListItem<ListItem_WonderLandPrayDescription> (mScrollView.transform, new Vector3 (0, StartOffsetY - wgt.height, 0), null, "UI/ListItem/WonderLand/");

		UIWidget wgt_DES = mPrayDescription.GetComponent<UIWidget> ();
		mPrayPreview = UI.CreateListItem<ListItem_WonderLandPrayRewardPreview> (mScrollView.transform, new Vector3 (0, StartOffsetY - wgt.height - wgt_DES.height, 0), null, "UI/ListItem/WonderLand/");
	}

	protected override void OnSetDepth ()
	{
		// The scroll view has its own UIPanel, so it is kept two depths above this panel to draw
		// over it.
		mScrollView.GetComponent<UIPanel> ().depth = this.GetComponent<UIPanel> ().depth + 2;
	}
	
	protected override void OnOpen ()
	{  
		mLabels["Title"].text = TEXT.LABEL("PrayRuleTitle");
		this.transform.Find ("TitleBg").GetComponent<UISprite> ().height = 52;
	}

	protected override void OnInvalidate ()
	{
		mPrayReward.OnInvalidate ();
		mPrayDescription.OnInvalidate ();
		mPrayPreview.OnInvalidate ();
	}

	void OnClickClose(GameObject go)
	{
		this.SetVisible(false, false, false);
	}
}
