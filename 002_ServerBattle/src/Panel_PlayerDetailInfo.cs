/*
 * Shows another player's detail panel: camp, name, family, power, six equipment slots, three badge
 * slots, star and inlay tip icons, and a 3D preview of the character. OnAwake registers the panel
 * with UI and wires the click handlers. OnOpen reads the friend field, which must be assigned
 * before the panel opens; it fills actorInfoAry, the labels, the slot items and the tips, and then
 * builds the preview. OnCloseClick destroys the preview model and the items created in the slots,
 * hides the panel and, if the arena panel is visible, restores it.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;

public class Panel_PlayerDetailInfo : IPanel
{
	/// <summary>
	/// Read by OnOpen and both tip handlers; it must be set before the panel is shown.
	/// </summary>
	public IFriend friend;

	Dictionary<string, UILabel> mLabels;
	Dictionary<string, UISprite> mSprites;
	/// <summary>
	/// Appearance array passed to MakePreviewCharacter; only indexes 3, 5, 6 and 8 are taken from
	/// friend, and all other indexes are 0.
	/// </summary>
	int[] actorInfoAry = new int[10];
	Transform equipGrid;
	GameObject characterObj;
	/// <summary>
	/// Local position and uniform scale applied to the preview model under MainModel.
	/// </summary>
	Vector3 localPos = new Vector3(0, -116, 0);
	float scaleFactor = 260;
	Transform mainModel;

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);
		equipGrid = transform.Find("equipRoot");
		mainModel = transform.Find("MainModel");
		// The mask uses += so it adds to any existing handler; the other handlers replace theirs.
		UIEventListener.Get(mSprites["Mask"].gameObject).onClick += OnCloseClick;
		UIEventListener.Get(mSprites["TipStar"].gameObject).onClick = OnTipStarClick;
		UIEventListener.Get(mSprites["TipJewel"].gameObject).onClick = OnTipJewelClick;
        UIEventListener.Get(mSprites["Badge0"].gameObject).onClick = OnMessagebadge0;
        UIEventListener.Get(mSprites["Badge1"].gameObject).onClick = OnMessagebadge1;
        UIEventListener.Get(mSprites["Badge2"].gameObject).onClick = OnMessagebadge2;
    }

    /// <summary>
    /// These messages come from clicks on the badge background itself.
    /// </summary>
    void OnMessagebadge0(GameObject go)
    {
        UI.FloatingBox(TEXT.MESSAGE("NotBadge0"));
    }
    
    void OnMessagebadge1(GameObject go)
    {
        UI.FloatingBox(TEXT.MESSAGE("NotBadge1"));
    }

    void OnMessagebadge2(GameObject go)
    {
        UI.FloatingBox(TEXT.MESSAGE("NotBadge2"));
    }

	protected override void OnOpen()
	{
		// All ten entries are rewritten on every open, so values from the previous friend never
		// carry over.
		actorInfoAry[0] = 0;
		actorInfoAry[1] = 0;
		actorInfoAry[2] = 0;
		actorInfoAry[3] = friend.GetEquipIDByIndex(0);
		actorInfoAry[4] = 0;
		actorInfoAry[5] = friend.DummyHeadTop;
		actorInfoAry[6] = friend.GetEquipIDByIndex(6);
		actorInfoAry[7] = 0;
		actorInfoAry[8] = friend.LastMount;
		actorInfoAry[9] = 0;

		mSprites["Camp"].spriteName = friend.CampName;

		mLabels["Name"].text = friend.Name;
		mLabels["FamilyName"].text = friend.FamilyName;
		mLabels["PowerValue"].text = "戰力:" + friend.Power;    // 战力

		InitEquipItems();

		InitTip();

		CreateCharacter();
	}
	void InitTip()
	{
		#region 武器
		// The star tip appears only above level 15 and the inlay tip only above level 33. Each
		// icon takes its prefix from the FontColor quality of the returned data, or uses the black
		// sprite when that data is null.
		if (friend.Level > 15)
		{
			mSprites["TipStar"].gameObject.SetActive(true);
			DataProperty.Data starData;
			DataProperty.Data stateData;
			int curSpLv;
			int nextSpLv;
			int curSpPersent;
			int nextSpPersent;
			//获取最高的升星等级信息
			PLAYER.GetRaiseStarExt(out curSpLv, out nextSpLv, out curSpPersent, out nextSpPersent,
								   out starData, out stateData, friend.EquipList);
			if (starData != null)
			{
				var quaNum = starData.GetInt("FontColor");
				mSprites["TipStar"].spriteName = COLOR_CARD.GetQualityTipTitle(quaNum) + "_startip";
			}
			else
			{
				mSprites["TipStar"].spriteName = "tip_black_startip";
			}
		}
		else
		{
			mSprites["TipStar"].gameObject.SetActive(false);
		}
		#endregion

		#region 镶嵌
		if (friend.Level > 33)
		{
			mSprites["TipJewel"].gameObject.SetActive(true);
			DataProperty.Data inlayData;
			DataProperty.Data stateData;
			int curInLv;
			int nextInLv;
			int curSlotNum;
			int nextSlotNum;
			//获取镶嵌等级信息
			PLAYER.GetInlayExt(out curSlotNum, out nextSlotNum, out curInLv, out nextInLv,
								   out inlayData, out stateData, friend.EquipList);
			if (inlayData != null)
			{
				var quaNum = inlayData.GetInt("FontColor");
				mSprites["TipJewel"].spriteName = COLOR_CARD.GetQualityTipTitle(quaNum) + "_jeweltip";
			}
			else
			{
				mSprites["TipJewel"].spriteName = "tip_black_jeweltip";
			}
		}
		else
		{
			mSprites["TipJewel"].gameObject.SetActive(false);
		}
		#endregion
	}

	/// <summary>
	/// Each equipment slot is expected to hold the item child created in InitEquipItems; destroying
	/// it lets the next open create a fresh one.
	/// </summary>
	void OnCloseClick(GameObject go)
	{
		DestroyImmediate(characterObj);
		foreach (Transform child in equipGrid)
		{
			if (child.GetChild(0))
			{
				DestroyImmediate(child.GetChild(0).gameObject);
			}
		}

		if (mSprites["Badge0"].transform.childCount > 0)
		{
			DestroyImmediate(mSprites["Badge0"].transform.GetChild(0).gameObject);
		}

		if (mSprites["Badge1"].transform.childCount > 0)
		{
			DestroyImmediate(mSprites["Badge1"].transform.GetChild(0).gameObject);
		}

		if (mSprites["Badge2"].transform.childCount > 0)
		{
			DestroyImmediate(mSprites["Badge2"].transform.GetChild(0).gameObject);
		}

		SetVisible(false);


		// play窗口隐藏时，更新排行榜
		if (UI.IsPanelVisible<Panel_Arena>())
		{
			UI.GetPanel<Panel_Arena>().ResetModeRoot();
            UI.GetPanel<Panel_Arena>().SetRecAlpha(1);
		}
	}

	void OnTipStarClick(GameObject go)
	{
		var panel = UI.GetPanel<Panel_EquipInfoTip>();
		panel.Init(Panel_EquipInfoTip.Mode.RaiseStar, friend.EquipList);
		panel.SetVisible(true);
	}

	void OnTipJewelClick(GameObject go)
	{
		var panel = UI.GetPanel<Panel_EquipInfoTip>();
		panel.Init(Panel_EquipInfoTip.Mode.Inlay, friend.EquipList);
		panel.SetVisible(true);
	}



	/// <summary>
	/// Linear search by equipIndex rather than by list position; returns null when no entry
	/// matches.
	/// </summary>
	PKS_ZC_EQUIP_SIMPLE_INFO GetSimpeEquipInfo(List<Message.Server.Game.Protocol.ZC.PKS_ZC_EQUIP_SIMPLE_INFO> list, int equipIndex)
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].equipIndex == equipIndex)
				return list[i];
		}
		return null;
	}

	/// <summary>
	/// Walks slots 0 to 5 with a cursor into EquipList that advances only on a match, so the list
	/// must be in ascending equipIndex order. For example, indexes [0, 2, 5] fill slots 0, 2 and 5
	/// and leave 1, 3 and 4 empty. Entries for indexes 10 to 12 are never reached by the cursor;
	/// the badge code looks them up instead.
	/// </summary>
	void InitEquipItems()
	{
		int lastEquidListcount = 0;

		mSprites["Badge0"].enabled = true;
		mSprites["Badge1"].enabled = true;
		mSprites["Badge2"].enabled = true;
		//friend.EquipList is a irregular list, must check equipIndex
		for (int i = 0; i < 6; i++)
		{
			var item = UI.CreateListItem<ListItem_ItemNew>(equipGrid.GetChild(i));
			item.inPackage = false;
			if (friend.EquipList.Count > lastEquidListcount && i == friend.EquipList[lastEquidListcount].equipIndex)
			{
				var data = DataListManager.inst.GetData("Card", friend.EquipList[lastEquidListcount].typeId);
				var cardInfo = new Share.CardInfo(data);
				if (friend.EquipList[lastEquidListcount].strengthInfo != null)
				{
					cardInfo.BindJewelList(friend.EquipList[lastEquidListcount].strengthInfo.Mosaics,
											friend.EquipList[lastEquidListcount].strengthInfo.VipMosaics);
					cardInfo.Star = friend.EquipList[lastEquidListcount].strengthInfo.StarLevel;
					cardInfo.RefineLevel = friend.EquipList[lastEquidListcount].strengthInfo.StrengthenLevel;
					cardInfo.baptizeList = friend.EquipList[lastEquidListcount].strengthInfo.baptizes;
				}
				cardInfo.equip_index = friend.EquipList[lastEquidListcount].equipIndex;
				item.Init(cardInfo, false, false, false);

				lastEquidListcount++;
			}
			else
			{
				item.Init(null, false, false, false);

				// Empty slots lose their collider so they cannot be clicked.
				item.collider.enabled = false;
			}
		}
		// The badge item is reused when one already exists under the slot. Without an EquipList
		// entry at equipIndex 10, the item is created but never initialized and the background
		// sprite stays enabled. Without strengthInfo, the badge defaults to star 1 and refine 0.
		if (friend.CampBadge > 0)
		{
			ListItem_ItemNew item;
			if (mSprites["Badge0"].transform.childCount == 0)
			{
				item = UI.CreateListItem<ListItem_ItemNew>(mSprites["Badge0"].transform);
			}
			else
			{
				item = mSprites["Badge0"].transform.GetChild(0).GetComponent<ListItem_ItemNew>();
			}
			item.inPackage = false;
			var cardInfo = new Share.CardInfo(0, friend.CampBadge);
			var equipinfo = GetSimpeEquipInfo(friend.EquipList, 10);
			if (equipinfo != null)
			{
				if (equipinfo.strengthInfo != null)
				{
					cardInfo.BindJewelList(equipinfo.strengthInfo.Mosaics,
											equipinfo.strengthInfo.VipMosaics);
					cardInfo.Star = equipinfo.strengthInfo.StarLevel;
					cardInfo.RefineLevel = equipinfo.strengthInfo.StrengthenLevel;
					cardInfo.baptizeList = equipinfo.strengthInfo.baptizes;
				}
				else
				{
					cardInfo.Star = 1;
					cardInfo.RefineLevel = 0;
				}
				cardInfo.equip_index = equipinfo.equipIndex;
				item.Init(cardInfo, false, false, false);
				item.BadgeStyle(false);
				
				// The background sprite is hidden once a badge item is shown over it.
				mSprites["Badge0"].enabled = false;
			}
		}
		if (friend.VIPBadge > 0)
		{

			ListItem_ItemNew item;
			if (mSprites["Badge1"].transform.childCount == 0)
			{
				item = UI.CreateListItem<ListItem_ItemNew>(mSprites["Badge1"].transform);
			}
			else
			{
				item = mSprites["Badge1"].transform.GetChild(0).GetComponent<ListItem_ItemNew>();
			}
			item.inPackage = false;
			var cardInfo = new Share.CardInfo(0, friend.VIPBadge);
			// Same flow as the camp badge, using equipIndex 11 and the Badge1 slot.
			var equipinfo = GetSimpeEquipInfo(friend.EquipList, 11);
			if (equipinfo != null)
			{
				if (equipinfo.strengthInfo != null)
				{
					cardInfo.BindJewelList(equipinfo.strengthInfo.Mosaics,
											equipinfo.strengthInfo.VipMosaics);
					cardInfo.Star = equipinfo.strengthInfo.StarLevel;
					cardInfo.RefineLevel = equipinfo.strengthInfo.StrengthenLevel;
					cardInfo.baptizeList = equipinfo.strengthInfo.baptizes;
				}
				else
				{
					cardInfo.Star = 1;
					cardInfo.RefineLevel = 0;
				}
				cardInfo.equip_index = equipinfo.equipIndex;
				item.Init(cardInfo, false, false, false);
				item.BadgeStyle(false);
				mSprites["Badge1"].enabled = false;
			}
		}
		if (friend.FamilyBadge > 0)
		{

			ListItem_ItemNew item;
			if (mSprites["Badge2"].transform.childCount == 0)
			{
				item = UI.CreateListItem<ListItem_ItemNew>(mSprites["Badge2"].transform);
			}
			else
			{
				item = mSprites["Badge2"].transform.GetChild(0).GetComponent<ListItem_ItemNew>();
			}
			item.inPackage = false;
			var cardInfo = new Share.CardInfo(0, friend.FamilyBadge);
			// Same flow again, using equipIndex 12 and the Badge2 slot.
			var equipinfo = GetSimpeEquipInfo(friend.EquipList, 12);
			if (equipinfo != null)
			{
				if (equipinfo.strengthInfo != null)
				{
					cardInfo.BindJewelList(equipinfo.strengthInfo.Mosaics,
											equipinfo.strengthInfo.VipMosaics);
					cardInfo.Star = equipinfo.strengthInfo.StarLevel;
					cardInfo.RefineLevel = equipinfo.strengthInfo.StrengthenLevel;
					cardInfo.baptizeList = equipinfo.strengthInfo.baptizes;
				}
				else
				{
					cardInfo.Star = 1;
					cardInfo.RefineLevel = 0;
				}
                cardInfo.equip_index = equipinfo.equipIndex;
                item.Init(cardInfo, false, false, false);
                item.BadgeStyle(false);
				mSprites["Badge2"].enabled = false;
			}
		}
	}

	void CreateCharacter()
	{
		characterObj = ZooUtil.MakePreviewCharacter(friend.JobId, actorInfoAry, transform.Find("MainModel"), true, true);
		characterObj.transform.localPosition = localPos;
		characterObj.transform.localScale = Vector3.one * scaleFactor;
		// Removes the model's BoxCollider.
		DestroyImmediate(characterObj.GetComponent<BoxCollider>());
		
		// Every transform under MainModel, including the new model, is moved to layer 15.
		foreach (Transform t in transform.Find("MainModel").GetComponentsInChildren<Transform>())
		{
			t.gameObject.layer = 15;
		}
	}


	/// <summary>
	/// Moves the panel to z = -200 and sets its UIPanel depth to 35.
	/// </summary>
	public void SetPostionZ()
	{
		transform.localPosition = new Vector3(0, 0, -200);
		transform.GetComponent<UIPanel>().depth = 35;
	}
}
