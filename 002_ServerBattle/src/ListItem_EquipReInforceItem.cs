/*
 * Draws one material node in the equipment-combine tree and reacts to clicks on it. Awake fixes
 * the node's role, which is a top node with an arrow, a middle node, or a bottom node with a
 * count, based on which child elements exist. OnInvalidate then reloads the card record for ItemID
 * and refreshes the arrow, the owned/needed count and the icon frames. A click drills into the
 * combine panel when the item has a combine recipe, and otherwise opens the material source panel.
 */
using System.Collections.Generic;
using DataProperty;
using Share;
using UnityEngine;

public class ListItem_EquipReInforceItem : MonoBehaviour
{
	public int Depth = -1;
	public int ItemID = -1;
	public int NeedCnt = -1;
	private State mState;
	private Dictionary<string, UILabel> mLabels;
	private Dictionary<string, UISprite> mSprites;
	private Data mItemData;
	private void Awake()
	{
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);

		// The order of the checks matters: an item with a Direct sprite is Above even if it also
		// has an ItemNum label.
		if (mSprites.ContainsKey("Direct"))
		{
			mState = State.Above;
		}
		else if (mLabels.ContainsKey("ItemNum"))
		{
			mState = State.Bottom;
		}
		else
		{
			mState = State.Middle;
		}

		UIEventListener.Get(mSprites["ItemBG"].gameObject).onClick += OnClickItem;
	}

	enum State
	{
		Above,
		Middle,
		Bottom
	}

	public void OnInvalidate()
	{
		// UpdateDataInfo must run first, because the icon refresh reads the record it loads.
		UpdateDataInfo();
		UpdateDirection();
		UpdateItemNum();
		UpdateIcon();
	}

	private void OnClickItem(GameObject go)
	{
		// Clicking a herb material does nothing.
		if (mItemData.GetInt("Type") == (int)CardType.material && mItemData.GetInt("ItemType") == (int)MaterialType.herb) return;

		// An item with a CardCombin entry reopens the combine panel at this node's depth and item.
		// Otherwise the source panel is opened for NeedCnt of the item.
		if (DataListManager.inst.GetData("CardCombin", mItemData.ID) != null)
		{
			var item = UI.GetPanel<Panel_EquipCombine>();
			item.Depth = Depth;
			item.ItemID = ItemID;
			item.Invalidate();
		}
		else
		{
			Panel_GetMaterial gm = UI.GetPanel<Panel_GetMaterial>();

			INeedMaterial rm = new NeedMaterial(NeedCnt, PLAYER.GetMaterial(ItemID));
			gm.Init(rm.Material);
			gm.SetVisible(true, false, false);
			gm.SetMaskEnable(true);
		}
	}

	private void UpdateDataInfo()
	{
		mItemData = DataListManager.inst.GetData("Card", ItemID);
	}

	private void UpdateItemNum()
	{
		if (mState != State.Bottom)
			return;

		int num = 0;

		// Uses the pile count of the first inventory entry with this type, and stays 0 when none
		// matches.
		foreach (var info in PLAYER.inven.Values)
		{
			if (info.type_id == ItemID)
			{
				num = info.pileNum;
				break;
			}
		}

		mLabels["ItemNum"].text = num + "/" + NeedCnt;

		// For example, 3/5 turns beige and marks the panel's materials as insufficient. This item
		// never sets that flag back to true.
		if (num < NeedCnt)
		{
			mLabels["ItemNum"].color = COLOR.BeigeDarkColor;
			UI.GetPanel<Panel_EquipCombine>().MaterialEnough = false;
		}
		else
		{
			mLabels["ItemNum"].color = COLOR.LightGreenColor;
		}
	}

	private void UpdateIcon()
	{
		UI.UpdateItemIconSprite(mSprites["Item"], mItemData.GetString("AtlasName"), mItemData.GetString("icon"));

		int type = mItemData.GetInt("Type");
		int itemType = mItemData.GetInt("ItemType");

		//	装备碎片
		if (type == (int)CardType.material && itemType == (int)MaterialType.slice)
		{
			UI.UpdateItemIconSprite(mSprites["ItemBG"], mItemData.GetString("AtlasName"), "edge_piece");
			UI.UpdateItemIconSprite(mSprites["EdgeBG"], mItemData.GetString("AtlasName"), "edge_piece_bg");
		}
		else
		{
			UI.UpdateItemIconSprite(mSprites["ItemBG"], mItemData.GetString("AtlasName"), "edge");
			UI.UpdateItemIconSprite(mSprites["EdgeBG"], mItemData.GetString("AtlasName"), "edge_bg");
		}
	}

	private void UpdateDirection()
	{
		if (mState != State.Above)
			return;

		int depth = UI.GetPanel<Panel_EquipCombine>().Depth;

		// The node at the panel's current depth shows the arrow in place of its background.
		if (depth == Depth)
		{
			mSprites["Direct"].gameObject.SetActive(true);
			mSprites["ItemBG"].gameObject.SetActive(false);
		}
		else
		{
			mSprites["Direct"].gameObject.SetActive(false);
			mSprites["ItemBG"].gameObject.SetActive(true);
		}
	}
}
