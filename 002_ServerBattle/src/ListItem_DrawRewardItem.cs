/*
 * Displays one lucky-draw reward slot and opens a detail popup when its icon is clicked. Awake
 * caches labels and sprites by name along with the UI root and UI camera, hides the selection
 * mask, and wires the icon click to UpdateTip. UpdateInfo must run before any click, because
 * UpdateTip reads the stored reward. The reward's Type string ("pet", "card" or "currency")
 * decides how name, colour and icon are resolved. A TurntableExt row keyed by XMLId supplies the
 * odds and an optional tip.
 */
using System;
using System.Collections.Generic;
using DataProperty;
using UnityEngine;

public class ListItem_DrawRewardItem : MonoBehaviour
{
	private void Awake()
	{
		this.mLabel = UI.GetUIElement<UILabel>(base.transform);
		this.mSprite = UI.GetUIElement<UISprite>(base.transform);
		// Both objects are found by fixed scene paths; if "UI Root" or its "Camera" child is
		// absent, GetComponent is called on null and throws.
		this.uiroot = GameObject.Find("UI Root").GetComponent<UIRoot>();
		this.uicamera = GameObject.Find("UI Root/Camera").GetComponent<Camera>();
		this.mSprite["BgMask"].enabled = false;
		UIEventListener.Get(this.mSprite["Icon"].gameObject).onClick = new UIEventListener.VoidDelegate(this.UpdateTip);
	}

	public void EnableMask(bool enable, bool isAdvanced)
	{
		// isAdvanced only picks which mask sprite is used; enable alone decides whether it shows.
		this.mSprite["BgMask"].spriteName = ((!isAdvanced) ? "select_bg" : "select_bg1");
		this.mSprite["BgMask"].enabled = enable;
	}

	public void UpdateInfo(LuckyDrawRewardInfo item)
	{
		this.mItem = item;
		this.mLabel["Num"].text = "x" + item.Num;
		// Any other Type leaves name and icon untouched but still fills the probability and tip
		// below.
		if (item.Type == "pet")
		{
			PetInfoNew petInfo = new PetInfoNew(item.Id, 1, 1);
			this.mLabel["Name"].text = petInfo.Name_CN;
			this.mLabel["Name"].color = petInfo.QualityColor;
			UI.UpdateItemIconSprite(this.mSprite["Icon"], petInfo.AtlasName, petInfo.IconName);
		}
		else if (item.Type == "card")
		{
			Data data = DataListManager.inst.GetData("Card", item.Id);
			Share.CardInfo cardInfo = new Share.CardInfo(data);
			this.mLabel["Name"].text = cardInfo.CNName;
			if (cardInfo.IsJewel)
			{
				this.mLabel["Name"].color = COLOR_CARD.GetQualityColor(cardInfo.Quality, true, false);
			}
			else
			{
				this.mLabel["Name"].color = COLOR_CARD.GetQualityColor(cardInfo.Quality, false, false);
			}
			UI.UpdateItemIconSprite(this.mSprite["Icon"], cardInfo.AtlasName, cardInfo.IconName);
			// A card that is in the player's combine material list marks the ChristmasExchange
			// red-dot event as changed; the loop stops at the first match.
			List<int> combineMaterialIDs = PLAYER.GetCombineMaterialIDs();
			foreach (int num in combineMaterialIDs)
			{
				if (item.Id == num)
				{
					Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.ChristmasExchange].Changed = true;
					break;
				}
			}
		}
		else if (item.Type == "currency")
		{
			this.mLabel["Name"].text = DataListManager.inst.GetData("Currencies", item.Id).GetString("describe");
			this.mLabel["Name"].color = COLOR.Coin_GlodColor;
			UI.UpdateItemIconSprite(this.mSprite["Icon"], "CoinAtlas", DEF_CURRENCY.GetSpriteName(item.Id));
			// Only currency icons are resized to the atlas sprite's own width and height.
			UISpriteData sprite = this.mSprite["Icon"].atlas.GetSprite(this.mSprite["Icon"].spriteName);
			this.mSprite["Icon"].SetDimensions(sprite.width, sprite.height);
		}
		Data data2 = DataListManager.inst.GetData("TurntableExt", item.XMLId);
		// Probability is stored in hundredths of a percent, so 250 is shown as "2.5%". int.Parse
		// throws on non-numeric text.
		int num2 = int.Parse(data2.GetString("Probability"));
		this.mLabel["probability"].text = num2 * 0.01 + "%";
		string @string = data2.GetString("TipLabel");
		// An empty TipLabel hides the red tip badge; otherwise the badge's child "Label" shows the
		// text.
		if (@string == string.Empty)
		{
			this.mSprite["RedTip"].gameObject.SetActive(false);
		}
		else
		{
			this.mSprite["RedTip"].gameObject.SetActive(true);
			this.mSprite["RedTip"].transform.FindChild("Label").GetComponent<UILabel>().text = @string;
		}
	}

	/// <summary>
	/// Opens the detail panel that matches the reward type and places it beside the icon, on the
	/// side facing the screen centre.
	/// </summary>
	private void UpdateTip(GameObject obj)
	{
		// Offset of the item from screen centre.
		Vector2 vector = this.uicamera.WorldToScreenPoint(base.transform.position) - new Vector3((float)Screen.width * 0.5f, (float)Screen.height * 0.5f, 0f);
		// The signs point toward screen centre. An item right of centre (x ≥ 0) gets -1, so the
		// popup goes left; an item above centre (y > 0) gets -1, so it goes down.
		int num = (vector.x >= 0f) ? -1 : 1;
		float num2 = (float)num;
		int num4 = (vector.y <= 0f) ? 1 : -1;
		Vector3 vector2 = base.transform.localPosition + new Vector3(num2 * this.mSprite["Icon"].width * 0.5f, (float)num4 * (float)this.mSprite["Icon"].height * 0.5f, 0f);
		// After this subtraction vector2 holds only the half-size icon offset: a 100×80 icon right
		// of and above centre gives (-50, -40). TransformVector turns it into world space for
		// positioning, and its normalized form is passed to Init as the direction.
		vector2 -= base.transform.localPosition;
		Vector3 direction = base.transform.TransformVector(vector2);
		ListItem_ItemNew listItem_ItemNew = new ListItem_ItemNew();
		if (this.mItem.Type == "currency")
		{
			listItem_ItemNew.resID = this.mItem.Id;
			Panel_ResourceDetail panel = UI.GetPanel<Panel_ResourceDetail>();
			panel.SetVisible(true, false, false);
			panel.transform.position = base.transform.position + direction;
			panel.Init(listItem_ItemNew, vector2.normalized);
		}
		else if (this.mItem.Type == "pet")
		{
			Panel_PetPreviewNew panel2 = UI.GetPanel<Panel_PetPreviewNew>();
			PetInfoNew petInfo = new PetInfoNew(this.mItem.Id, 1, 1);
			// PieceCount is set to -1 before the preview is built. Piece and non-piece pets differ
			// only in the third Init flag.
			petInfo.PieceCount = -1;
			if (petInfo.IsPiece)
			{
				panel2.Init(petInfo, false, false, false);
			}
			else
			{
				panel2.Init(petInfo, false, true, false);
			}
			panel2.SetVisible(true, false, false);
		}
		else
		{
			Data data = DataListManager.inst.GetData("Card", this.mItem.Id);
			Share.CardInfo cardInfo = new Share.CardInfo(data);
			listItem_ItemNew.mCardInfo = cardInfo;
			// Cards of Type 4 open the equipment detail panel with the "cannot get" flag set. All
			// other cards open the item detail panel, which is given the nearest IPanel ancestor.
			if (cardInfo.Type == 4)
			{
				bool isShowCanNotGet = true;
				Panel_EquipDetail panel3 = UI.GetPanel<Panel_EquipDetail>();
				panel3.SetVisible(true, false, false);
				panel3.transform.position = base.transform.position + direction;
				panel3.Init(listItem_ItemNew, vector2.normalized, false, isShowCanNotGet);
				UIPanel uipanel = NGUITools.FindInParents<UIPanel>(base.gameObject);
			}
			else
			{
				Panel_ItemDetail panel4 = UI.GetPanel<Panel_ItemDetail>();
				panel4.SetVisible(true, false, false);
				panel4.transform.position = base.transform.position + direction;
				IPanel panelParent = NGUITools.FindInParents<IPanel>(base.gameObject);
				panel4.Init(listItem_ItemNew, vector2.normalized, false, false, panelParent, null);
			}
		}
	}

	private Dictionary<string, UILabel> mLabel;

	private Dictionary<string, UISprite> mSprite;

	private LuckyDrawRewardInfo mItem;

	public int Area;

	protected UIRoot uiroot;

	protected Camera uicamera;
}
