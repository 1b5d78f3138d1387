/*
 * Shows a tooltip-style detail card for one inventory item and wires its action buttons to
 * whatever the item allows, such as using, equipping, inlaying, forging, combining, decomposing,
 * selling, exchanging or finding where it drops. One Init overload fills the text, icon and
 * quality frame from the item's CardInfo, chooses buttons through UpdateBtns or InitForPet, then
 * stretches the background and places the panel. The other overload renders a bare card at a fixed
 * position with every button hidden. Button handlers either open another panel, ask for
 * confirmation first, or send a request whose reply callback closes this panel. Close deselects
 * the list item, resets the background height and hides the panel.
 */
using DataProperty;
using Util;
using Message.Server.Game.Protocol.ZC;
using Share;
using System.Collections.Generic;
using UnityEngine;

public class Panel_ItemDetail : IPanel
{
	/// <summary>
	/// List entry the panel was opened from; its mCardInfo drives labels and button handlers, and
	/// Close deselects it.
	/// </summary>
	private ListItem_ItemNew myItem;

	private Dictionary<string, UILabel> mLabels;

	private Dictionary<string, UISprite> mSprites;

	private UIRoot uiroot;

	private UIGrid btns;

	private int originHeight;

	private IPanel mPrevPanel;

	/// <summary>
	/// Card last passed to either Init; combine and decompose read its IsJewel to choose which
	/// candidate list to hand over.
	/// </summary>
	private Share.CardInfo curCard;

	/// <summary>
	/// Sets up the main "Func" button from the card's Type and ItemType, then shows or hides the
	/// secondary buttons from the card's capability flags.
	/// </summary>
	private void UpdateBtns()
	{
		// The Func button's parent starts active each call, so a branch only needs to hide it when
		// nothing applies.
		mLabels["Func"].transform.parent.gameObject.SetActive(true);
		// Type 3 cards get a "use" label; the click handler then depends on IsConsumableCanUse and
		// on specific ItemType values.
		if (myItem.mCardInfo.Type == 3)
		{
			if (myItem.mCardInfo.IsConsumableCanUse)
			{
				mLabels["Func"].text = TEXT.LABEL("use");
				UIEventListener.Get(mSprites["Func"].gameObject).onClick = OnUseClick;
			}
			else
			{
				mLabels["Func"].text = TEXT.LABEL("use");
				// These checks run in order: 104, 103 and 106 each get their own handler, and
				// 54002 or 55011 share the mount handler.
				if (myItem.mCardInfo.ItemType == 104)
				{
					UIEventListener.Get(mSprites["Func"].gameObject).onClick = OnSpeakerUse;
				}
				else if (myItem.mCardInfo.ItemType == 103)
				{
					UIEventListener.Get(mSprites["Func"].gameObject).onClick = OnBagExpandUse;
				}
				else if (myItem.mCardInfo.ItemType == 106)
				{
					UIEventListener.Get(mSprites["Func"].gameObject).onClick = OnFamilyParcticeUse;
				}
				else if (myItem.mCardInfo.ItemType == 54002 || myItem.mCardInfo.ItemType == 55011)
				{
					UIEventListener.Get(mSprites["Func"].gameObject).onClick = OnMountDebris1;
				}
				else
				{
					// Any other item type falls back to the configured welfare pet list: a match
					// opens the mount panel, and no match hides the Func button, including when
					// the list is null or empty.
					bool found = false;
					List<int> welfarePets = CFG.GetWelfarePets();
					if (welfarePets != null && welfarePets.Count > 0)
					{
						for (int i = 0; i < welfarePets.Count; i++)
						{
							if (myItem.mCardInfo.ItemType == welfarePets[i])
							{
								UIEventListener.Get(mSprites["Func"].gameObject).onClick = OnMountDebris1;
								found = true;
								break;
							}
						}
					}
					if (!found)
					{
						mLabels["Func"].transform.parent.gameObject.SetActive(false);
					}
				}
			}
		}
		else if (myItem.mCardInfo.Type == 1)
		{
			// Type 1 cards toggle: the label shows which way the click goes, and OnEquipClick
			// picks equip or unequip from the same IsEquipped flag.
			if (myItem.mCardInfo.IsEquipped)
			{
				mLabels["Func"].text = TEXT.LABEL("UniOgre");
			}
			else
			{
				mLabels["Func"].text = TEXT.LABEL("PackBtn1");
			}
			UIEventListener.Get(mSprites["Func"].gameObject).onClick = OnEquipClick;
		}
		else if (myItem.mCardInfo.Type == 2)
		{
			// For type 2, item type 4 inlays, any other forgeable card goes to forging, and the
			// rest get no Func button.
			if (myItem.mCardInfo.ItemType == 4)
			{
				mLabels["Func"].text = TEXT.LABEL("xiangqian");
				UIEventListener.Get(mSprites["Func"].gameObject).onClick = OnInlayClick;
			}
			else if (myItem.mCardInfo.CanForge)
			{
				mLabels["Func"].text = TEXT.LABEL("dazao");
				UIEventListener.Get(mSprites["Func"].gameObject).onClick = OnRecastClick;
			}
			else
			{
				mLabels["Func"].transform.parent.gameObject.SetActive(false);
			}
		}
		else
		{
			mLabels["Func"].transform.parent.gameObject.SetActive(false);
		}
		// Decompose needs both CanDecompose and ShowDecombineBtn; every other secondary button
		// follows a single flag.
		mSprites["Combine"].gameObject.SetActive(myItem.mCardInfo.CanCompose);
		bool canDecompose = myItem.mCardInfo.CanDecompose && myItem.mCardInfo.ShowDecombineBtn;
		mSprites["Decompose"].gameObject.SetActive(canDecompose);
		mSprites["Sell"].gameObject.SetActive(myItem.mCardInfo.CanSell);
		mSprites["GetWay"].gameObject.SetActive(myItem.mCardInfo.CanDrop);
		mSprites["Exchange"].gameObject.SetActive(myItem.mCardInfo.CanExchange);
		// Handlers are attached even to hidden buttons, so they only fire once the button is
		// shown.
		UIEventListener.Get(mSprites["Sell"].gameObject).onClick = OnSellBtnClick;
		UIEventListener.Get(mSprites["Combine"].gameObject).onClick = OnCombineBtnClick;
		UIEventListener.Get(mSprites["Decompose"].gameObject).onClick = OnDecomposeBtnClick;
		UIEventListener.Get(mSprites["GetWay"].gameObject).onClick = OnGetWayBtnClick;
		UIEventListener.Get(mSprites["Exchange"].gameObject).onClick = OnExchangeClick;
	}

	/// <summary>
	/// Variant for pet-context items: only GetWay can appear, and Func, Combine, Sell, Decompose
	/// and Exchange are always hidden.
	/// </summary>
	public void InitForPet()
	{
		mSprites["GetWay"].gameObject.SetActive(myItem.mCardInfo.CanDrop);
		mLabels["Func"].transform.parent.gameObject.SetActive(false);
		mSprites["Combine"].gameObject.SetActive(false);
		mSprites["Sell"].gameObject.SetActive(false);
		mSprites["Decompose"].gameObject.SetActive(false);
		mSprites["Exchange"].gameObject.SetActive(false);
		UIEventListener.Get(mSprites["Sell"].gameObject).onClick = OnSellBtnClick;
		UIEventListener.Get(mSprites["Combine"].gameObject).onClick = OnCombineBtnClick;
		UIEventListener.Get(mSprites["Decompose"].gameObject).onClick = OnDecomposeBtnClick;
		UIEventListener.Get(mSprites["GetWay"].gameObject).onClick = OnGetWayBtnClick;
	}

	/// <summary>
	/// dir feeds the screen-edge constraint, showBtns toggles the whole button grid, fromPet picks
	/// InitForPet over UpdateBtns, and localPos is an "x,y" string that overrides the computed
	/// placement.
	/// </summary>
	public void Init(ListItem_ItemNew item, Vector2 dir, bool showBtns = true, bool fromPet = false, IPanel prevPanel = null, string localPos = null)
	{
		curCard = item.mCardInfo;
		SOUND.PlaySound(SOUND_PATH.BtnClick6, false);
		myItem = item;
		mPrevPanel = prevPanel;
		uiroot = NGUITools.FindInParents<UIRoot>(base.gameObject);
		// The Bg height read here is the value before this call grows it below.
		originHeight = mSprites["Bg"].height;
		btns = base.transform.Find("btns").GetComponent<UIGrid>();
		mLabels["Name"].text = myItem.mCardInfo.Name;
		mLabels["Type"].text = myItem.mCardInfo.TypeName;
		mLabels["Level"].text = "Lv" + myItem.mCardInfo.levelLimit;
		// The level turns pale red when the player is under the item's limit, for example player
		// level 30 against limit 35.
		mLabels["Level"].color = ((PLAYER.CurrentActorInfo.level >= myItem.mCardInfo.levelLimit) ? Color.white : COLOR.PaleRedColor);
		mLabels["SpecialDes"].text = myItem.mCardInfo.SpecDescribe;
		// The special-description backing sprite is sized to the label's height plus 17, so 40
		// gives 57.
		int height = mLabels["SpecialDes"].height;
		mSprites["SpecialDesS"].height = height + 17;
		mLabels["Detail"].text = myItem.mCardInfo.ItemDescription;
		UI.UpdateItemIconSprite(mSprites["Icon"], myItem.mCardInfo.AtlasName, myItem.mCardInfo.IconName);
		UpdateBg(myItem.mCardInfo);
		mLabels["Func"].transform.parent.gameObject.SetActive(true);
		NameColor(myItem.mCardInfo);
		// Buttons are set up before the grid is toggled and repositioned at the end of Init.
		if (!fromPet)
		{
			UpdateBtns();
		}
		else
		{
			InitForPet();
		}
		// Detail goes under the special description: with SpecialDes at y -100, height 40 and
		// Line2 height 2, Detail lands at -100-40-2-24 = -166.
		Vector3 localPosition = mLabels["Detail"].transform.localPosition;
		Vector3 specialDesPosition = mLabels["SpecialDes"].transform.localPosition;
		localPosition.y = specialDesPosition.y - (float)mLabels["SpecialDes"].height - (float)mSprites["Line2"].height - 24f;
		mLabels["Detail"].transform.localPosition = localPosition;
		localPosition = mSprites["Line2"].transform.localPosition;
		// Using the same numbers, the divider goes at -100-40-2-6 = -148, so it sits between the
		// two labels.
		localPosition.y = mLabels["SpecialDes"].transform.localPosition.y - (float)mLabels["SpecialDes"].height - (float)mSprites["Line2"].height - 6f;
		mSprites["Line2"].transform.localPosition = localPosition;
		// The background grows from its current height, for example 130 + 60 + 40 + 80 = 310.
		// Close sets it back to 130 so the next Init does not stack growth.
		mSprites["Bg"].height += mLabels["Detail"].height + mLabels["SpecialDes"].height + 80;
		Vector2 constraintObjSize = new Vector2((float)mSprites["Bg"].width, (float)mSprites["Bg"].height);
		// Without an explicit position, the panel is shifted by the offset IPanel computes from
		// dir, half the root's manual height and the final background size.
		if (localPos == null)
		{
			Vector3 scrConstraintOffset = IPanel.GetScrConstraintOffset(dir, (float)uiroot.manualHeight * 0.5f, base.transform, constraintObjSize);
			base.transform.localPosition += scrConstraintOffset;
		}
		else
		{
			// localPos must hold two comma-separated integers, so "120,-40" gives (120, -40, 0);
			// int.Parse throws on anything else.
			int x = int.Parse(localPos.Split(',')[0]);
			int y = int.Parse(localPos.Split(',')[1]);
			base.transform.localPosition = new Vector3(x, y, 0f);
		}
		// Reposition runs after the buttons' active states are final, so the grid lays out only
		// the visible buttons.
		btns.gameObject.SetActive(showBtns);
		btns.Reposition();
	}

	/// <summary>
	/// Read-only variant for a bare CardInfo. It leaves myItem as it was, hides every secondary
	/// button and the grid, and places the panel exactly at dir with no screen constraint.
	/// </summary>
	public void Init(Share.CardInfo card, Vector3 dir, IPanel prevPanel = null)
	{
		Debug.Log("1");
		curCard = card;
		SOUND.PlaySound(SOUND_PATH.BtnClick6, false);
		mPrevPanel = prevPanel;
		uiroot = NGUITools.FindInParents<UIRoot>(base.gameObject);
		originHeight = mSprites["Bg"].height;
		btns = base.transform.Find("btns").GetComponent<UIGrid>();
		mLabels["Name"].text = card.Name;
		mLabels["Type"].text = card.TypeName;
		mLabels["Level"].text = "Lv" + card.levelLimit;
		mLabels["Level"].color = ((PLAYER.CurrentActorInfo.level >= card.levelLimit) ? Color.white : COLOR.PaleRedColor);
		mLabels["SpecialDes"].text = card.SpecDescribe;
		mLabels["Detail"].text = card.ItemDescription;
		UI.UpdateItemIconSprite(mSprites["Icon"], card.AtlasName, card.IconName);
		UpdateBg(card);
		mLabels["Func"].transform.parent.gameObject.SetActive(true);
		NameColor(card);
		// The Func button's parent is left active here while the whole btns grid is hidden below.
		mSprites["Combine"].gameObject.SetActive(false);
		mSprites["Decompose"].gameObject.SetActive(false);
		mSprites["Sell"].gameObject.SetActive(false);
		mSprites["GetWay"].gameObject.SetActive(false);
		mSprites["Exchange"].gameObject.SetActive(false);
		Vector3 localPosition = mLabels["Detail"].transform.localPosition;
		Vector3 specialDesPosition = mLabels["SpecialDes"].transform.localPosition;
		localPosition.y = specialDesPosition.y - (float)mLabels["SpecialDes"].height - (float)mSprites["Line2"].height - 24f;
		mLabels["Detail"].transform.localPosition = localPosition;
		localPosition = mSprites["Line2"].transform.localPosition;
		localPosition.y = mLabels["SpecialDes"].transform.localPosition.y - (float)mLabels["SpecialDes"].height - (float)mSprites["Line2"].height - 6f;
		mSprites["Line2"].transform.localPosition = localPosition;
		mSprites["Bg"].height += mLabels["Detail"].height + mLabels["SpecialDes"].height + 80;
		base.transform.localPosition = dir;
		btns.gameObject.SetActive(false);
		btns.Reposition();
	}

	/// <summary>
	/// A null card gets a plain "white" icon frame; otherwise PLAYER chooses the frame for the
	/// card.
	/// </summary>
	private void UpdateBg(Share.CardInfo info)
	{
		if (info == null)
		{
			mSprites["IconBg"].spriteName = "white";
			return;
		}
		PLAYER.UpdateItemEdge(mSprites["IconBg"], info);
	}

	/// <summary>
	/// Registers the panel with the UI registry and collects the child labels and sprites into the
	/// string-keyed maps used throughout.
	/// </summary>
	protected override void OnAwake()
	{
		UI.AddPanel<Panel_ItemDetail>(this);
		mLabels = UI.GetUIElement<UILabel>(base.transform);
		mSprites = UI.GetUIElement<UISprite>(base.transform);
	}

	/// <summary>
	/// Opens the chat panel in notice mode, then hides the package and resources panels if they are
	/// showing.
	/// </summary>
	private void OnSpeakerUse(GameObject obj)
	{
		Panel_ChatAbove panel = UI.GetPanel<Panel_ChatAbove>();
		panel.Show(true, DEF_CHAT.Type.Notice);
		Close();
		if (UI.IsPanelVisible<Panel_PackageNew>())
		{
			UI.GetPanel<Panel_PackageNew>().SetVisible(false, false, false);
		}
		if (UI.IsPanelVisible<Panel_Resources>())
		{
			UI.GetPanel<Panel_Resources>().SetVisible(false, false, false);
		}
	}

	/// <summary>
	/// The panel closes first, then one of three message boxes follows. A pack purchase must be
	/// allowed, and the certificate count decides which prompt is shown.
	/// </summary>
	private void OnBagExpandUse(GameObject obj)
	{
		Close();
		if (PLAYER.CanBuyPack)
		{
			// The comparison is strict, so needing 2 with 2 held falls to the not-enough prompt,
			// which offers the diamond route handled by MsgBoxCallback1.
			if (PLAYER.PackNeedCert < PLAYER.PackCertCnt)
			{
				string text = string.Format(TEXT.MESSAGE("PackBuy"), PLAYER.PackNeedCert);
				UI.MessageBox_YesNo(text, MsgBoxCallback, "UI_Overstory");
				return;
			}
			string certText = string.Format(TEXT.MESSAGE("PackCertNotEnough"), PLAYER.PackCertCnt, PLAYER.NeedDiamond);
			UI.MessageBoxInfo1(certText, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", MsgBoxCallback1);
		}
		else
		{
			UI.MessageBox_YesNo(TEXT.MESSAGE("BagBuyLimit"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, "UI_Overstory");
		}
	}

	/// <summary>
	/// Opens the mount panel, preselecting the pet whose "ActivateType" data equals this card's ID.
	/// </summary>
	private void OnMountDebris1(GameObject obj)
	{
		Panel_MountNew panel = UI.GetPanel<Panel_MountNew>();
		int loversMount = DataListManager.inst.GetData("WeddingConfig", 1).GetInt("LoversMount");
		int petId = 0;
		// The first match wins; petId stays 0 when no pet matches, and the panel then opens
		// without a preselection.
		foreach (IPetInfo pet in PetTree.Pets.Values)
		{
			if (pet.PetData.GetInt("ActivateType") == myItem.mCardInfo.ID)
			{
				petId = pet.ID;
				break;
			}
		}
		if (petId > 0)
		{
			panel.SetCurMount(petId);
		}
		panel.SetVisible(true, false, false);
		Close();
		if (UI.IsPanelVisible<Panel_PackageNew>())
		{
			UI.GetPanel<Panel_PackageNew>().SetVisible(false, false, false);
		}
	}

	/// <summary>
	/// The feature must be open and the player must have a family (RealTimeFamilyId not -1) before
	/// the camp panel opens.
	/// </summary>
	private void OnFamilyParcticeUse(GameObject obj)
	{
		FamilyManager inst = FamilyManager.Inst;
		if (!inst.FunctionOpen())
		{
			UI.FloatingBox(TEXT.MESSAGE("FamilyNotOpen"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
		}
		else if (inst.RealTimeFamilyId == -1)
		{
			UI.FloatingBox(TEXT.MESSAGE("FamilyFirst"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
		}
		else
		{
			// The camp panel is shown first; its coroutine then switches to tab 1 and calls
			// SendPracticeInfo.
			Panel_Camp panel = UI.GetPanel<Panel_Camp>();
			panel.SetVisible(true, false, false);
			panel.StartCoroutine(panel.ChangeTabDelay(1, inst.SendPracticeInfo));
			Close();
			if (UI.IsPanelVisible<Panel_PackageNew>())
			{
				UI.GetPanel<Panel_PackageNew>().SetVisible(false, false, false);
			}
		}
	}

	private void MsgBoxCallback(bool isYes)
	{
		if (isYes)
		{
			PLAYER.PackBuy(UI.GetPanel<Panel_PackageNew>().OnPackBuy);
		}
	}

	/// <summary>
	/// Diamond path for buying bag space: too few diamonds leads to a pay prompt, otherwise the
	/// purchase is sent with the package panel's reply handler.
	/// </summary>
	private void MsgBoxCallback1(bool isYes)
	{
		if (isYes)
		{
			if (PLAYER.Currrencise[CurrenciesType.Diamond] < PLAYER.NeedDiamond)
			{
				UI.MessageBox_YesNo(TEXT.MESSAGE("NOTENOUGH_DIAMOND"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, "UI_Overstory");
			}
			else
			{
				PLAYER.PackBuy(UI.GetPanel<Panel_PackageNew>().OnPackBuy);
			}
		}
	}

	/// <summary>
	/// Moves the package panel to y 10000, out of view without changing its visibility, and opens
	/// the operation panel in combine mode.
	/// </summary>
	private void OnCombineBtnClick(GameObject go)
	{
		SOUND.PlaySound(SOUND_PATH.BtnClick2);
		Panel_PackageNew panel = UI.GetPanel<Panel_PackageNew>();
		panel.transform.localPosition = new Vector3(0f, 10000f, 0f);
		Panel_ItemOperation operationPanel = UI.GetPanel<Panel_ItemOperation>();
		List<Share.CardInfo> list = PLAYER.ComposableList();
		List<Share.CardInfo> jewels = new List<Share.CardInfo>();
		List<Share.CardInfo> others = new List<Share.CardInfo>();
		jewels.Clear();
		others.Clear();
		// Composable cards are split by IsJewel, and only the half matching the current card's
		// kind is passed on.
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].IsJewel)
			{
				jewels.Add(list[i]);
			}
			else
			{
				others.Add(list[i]);
			}
		}
		// InitCombine must run before Init so the operation panel is in jewel or non-jewel mode
		// when it receives the list.
		if (curCard.IsJewel)
		{
			operationPanel.InitCombine(isJewel: true);
			operationPanel.Init(Panel_ItemOperation.OptType.Combine, jewels, myItem.mCardInfo);
		}
		else
		{
			operationPanel.InitCombine(isJewel: false);
			operationPanel.Init(Panel_ItemOperation.OptType.Combine, others, myItem.mCardInfo);
		}
		operationPanel.SetVisible(true, false, false);
		Close();
	}

	private void OnDecomposeBtnClick(GameObject go)
	{
		SOUND.PlaySound(SOUND_PATH.BtnClick2);
		Panel_PackageNew panel = UI.GetPanel<Panel_PackageNew>();
		panel.transform.localPosition = new Vector3(0f, 10000f, 0f);
		Panel_ItemOperation operationPanel = UI.GetPanel<Panel_ItemOperation>();
		List<Share.CardInfo> list = PLAYER.DecomposableList();
		List<Share.CardInfo> jewels = new List<Share.CardInfo>();
		List<Share.CardInfo> others = new List<Share.CardInfo>();
		jewels.Clear();
		others.Clear();
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].IsJewel)
			{
				jewels.Add(list[i]);
			}
			else
			{
				others.Add(list[i]);
			}
		}
		if (curCard.IsJewel)
		{
			operationPanel.InitCombine(isJewel: true);
			operationPanel.Init(Panel_ItemOperation.OptType.Decompose, jewels, myItem.mCardInfo);
		}
		else
		{
			operationPanel.InitCombine(isJewel: false);
			operationPanel.Init(Panel_ItemOperation.OptType.Decompose, others, myItem.mCardInfo);
		}
		operationPanel.SetVisible(true, false, false);
		Close();
	}

	/// <summary>
	/// Item type 5 opens shop 3 and type 6 opens shop 2; any other type just closes this panel.
	/// </summary>
	private void OnExchangeClick(GameObject go)
	{
		int shopType = -1;
		if (myItem.mCardInfo.ItemType == 5)
		{
			shopType = 3;
		}
		else if (myItem.mCardInfo.ItemType == 6)
		{
			shopType = 2;
		}
		if (shopType != -1)
		{
			Panel_ShopSystem panel = UI.GetPanel<Panel_ShopSystem>();
			panel.Init(shopType);
			panel.SetVisible(true, false, false);
			if (UI.IsPanelVisible<Panel_PackageNew>())
			{
				UI.GetPanel<Panel_PackageNew>().SetVisible(false, false, false);
			}
		}
		Close();
	}

	/// <summary>
	/// The getting-materials panel inherits mPrevPanel, which comes from the first Init overload's
	/// prevPanel argument.
	/// </summary>
	private void OnGetWayBtnClick(GameObject go)
	{
		Panel_GetMaterialNew panel = UI.GetPanel<Panel_GetMaterialNew>();
		panel.prevPanel = mPrevPanel;
		panel.Init(myItem.mCardInfo.dropInfo);
		panel.SetVisible(true, false, false);
		Close();
	}

	/// <summary>
	/// Three routes: type 3 cards of item type 6, 7 or 8 are used at once, the PVP ticket asks
	/// before warping, and anything else goes through a CardEff lookup.
	/// </summary>
	private void OnUseClick(GameObject go)
	{
		if (myItem.CardInfo.Type == 3 && (myItem.CardInfo.ItemType == 6 || myItem.CardInfo.ItemType == 7 || myItem.CardInfo.ItemType == 8))
		{
			// Item type 8 first refreshes the treasure team dungeon timer and refuses use when its
			// count is 0.
			if (myItem.CardInfo.Type == 3 && myItem.CardInfo.ItemType == 8)
			{
				Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.TreasureTeamDungeon);
				// Returning here leaves the detail panel open, because Close at the end is
				// skipped.
				if (PLAYER.Currrencise[CurrenciesType.TreasureTeamDungeonCount] == 0)
				{
					UI.FloatingBox(TEXT.MESSAGE("NOTENOUGH_DUNGEONENTEREDTIME"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
					return;
				}
			}
			myItem.CardInfo.Use(1);
			UI.SetVisiblePanel<Panel_PackageNew>(false, false);
		}
		else if (myItem.CardInfo.type_id == PVPExpManager.Inst.TicketId)
		{
			if (!Util.Verification.Verify(122, PLAYER.CurrentActor, null))
			{
				UI.FloatingBox(TEXT.MESSAGE("PVPEnterLimit"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
				return;
			}
			string text = TEXT.MESSAGE("PVPEnter");
			UI.MessageBoxInfo1(text, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", MsgBoxEnterCallback);
		}
		else
		{
			// With no "CardEff" entry, the item goes to the use-item panel; with one, a yes/no
			// confirmation uses one item.
			Data data = DataListManager.inst.GetData("CardEff", myItem.CardInfo.type_id);
			if (data == null)
			{
				SOUND.PlaySound(SOUND_PATH.BtnClick6);
				Panel_UseItem panel = UI.GetPanel<Panel_UseItem>();
				panel.Item = myItem.CardInfo;
				panel.SetVisible(true, false, false);
			}
			else
			{
				UI.MessageBox_YesNo(TEXT.MESSAGE("UseItemConfirm"), UseItemConfirm, "UI");
			}
		}
		// Reached by every route that does not return early, so the panel closes even while a
		// confirmation box is still pending.
		Close();
	}

	private void UseItemConfirm(bool isYes)
	{
		if (isYes)
		{
			myItem.CardInfo.Use(1);
		}
	}

	/// <summary>
	/// Picks a map suited to the player's level. Warping to the zone the player is already in is
	/// refused; otherwise auto-pathfinding and the current quest are cleared and the warp state
	/// starts.
	/// </summary>
	private void MsgBoxEnterCallback(bool isYes)
	{
		if (isYes)
		{
			PLAYER.WrapToWorldMapIndex = PVPExpManager.Inst.GetSuitableMapId(PLAYER.CurrentActorInfo.level);
			if (PLAYER.WrapToWorldMapIndex == Singleton<MapManager>.inst.zoneID)
			{
				UI.FloatingBox(TEXT.MESSAGE("TransformInSameMap"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
				return;
			}
			PLAYER.isAutoPathfinding = 0;
			PLAYER.autoPFTarget = string.Empty;
			PLAYER.autoPFType = -1;
			PLAYER.CurrentActorInfo.WrapInfo = Actor_Info.QuestWrapStatus.Start;
			PLAYER.CurrentActor.ChangeState(CharacterState.WRAP, true);
			PLAYER.curQuestInfo = null;
			UI.SetVisiblePanel<Panel_PackageNew>(false, false);
		}
	}

	private void OnUse(PKS_ZC_ITEM_USE msg)
	{
		if (msg.Result == PKS_ZC_ITEM_USE.RESULT.SUCCESS)
		{
			Close();
			Panel_PackageNew panel = UI.GetPanel<Panel_PackageNew>();
			panel.Invalidate();
		}
		else if (msg.Result == PKS_ZC_ITEM_USE.RESULT.FAILED_LEVELLIMIT)
		{
			string text = string.Format(TEXT.MESSAGE("PackageItemUse"), myItem.mCardInfo.levelLimit);
			UI.FloatingBox(text, base.GetComponent<UIPanel>().depth + 2, Color.white, 400, "UI_Overstroy", "Sound/system/button_click_2");
		}
	}

	/// <summary>
	/// The reply callback, not the click, closes the panel, and it does so only on success.
	/// </summary>
	private void OnEquipClick(GameObject go)
	{
		if (myItem.mCardInfo.IsEquipped)
		{
			myItem.mCardInfo.Unequip(OnUnequip);
		}
		else
		{
			myItem.mCardInfo.Equip(OnEquip);
		}
	}

	private void OnEquip(PKS_ZC_CARD_EQUIP msg)
	{
		// The wait indicator is released whatever the result; only success plays the pickup sound
		// and closes.
		UI.ReleaseWait();
		if (msg.result == PKS_ZC_CARD_EQUIP.RESULT.SUCCESS)
		{
			SOUND.PlaySound("Sound/system/pickup", false);
			Close();
		}
	}

	private void OnUnequip(PKS_ZC_CARD_UNEQUIP msg)
	{
		if (msg.result == PKS_ZC_CARD_UNEQUIP.RESULT.SUCCESS)
		{
			Close();
		}
	}

	/// <summary>
	/// Looks up equipment for the jewel's Grade. No equipment, or failing check 57, shows a
	/// message; otherwise inlay opens on the first equipment in the list.
	/// </summary>
	private void OnInlayClick(GameObject go)
	{
		List<Share.CardInfo> equipListByJewelID = PLAYER.GetEquipListByJewelID(myItem.CardInfo.Grade);
		if (equipListByJewelID.Count <= 0)
		{
			UI.FloatingBox(TEXT.MESSAGE("NoJewelEquip"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
		}
		else if (!Util.Verification.Verify(57, PLAYER.CurrentActor, null))
		{
			// The message takes its level and quest caption from the "Limit" row 57 and the quest
			// it names.
			int limitLevel = DataListManager.inst.GetData("Limit", 57).GetInt("level");
			int limitTask = DataListManager.inst.GetData("Limit", 57).GetInt("task");
			Data data = DataListManager.inst.GetData("Quest", limitTask);
			string text = string.Format(TEXT.MESSAGE("Dungeon_TaskNotComplete"), limitLevel, data.GetString("caption_title"));
			UI.FloatingBox(text, 100, default(Color), 550, "UI", "Sound/system/button_click_2");
		}
		else
		{
			Panel_EquipOperation panel = UI.GetPanel<Panel_EquipOperation>();
			panel.OpenInlay(equipListByJewelID[0].uid);
			panel.SetVisible(true, false, false);
			Close();
			Panel_PackageNew packagePanel = UI.GetPanel<Panel_PackageNew>();
			packagePanel.transform.localPosition = new Vector3(0f, 10000f, 0f);
		}
	}

	/// <summary>
	/// Item type 1 opens the equipment forge with cards from the scroll; item types 2 and 3 open
	/// the operation panel with material-based forge candidates; other types do nothing.
	/// </summary>
	private void OnRecastClick(GameObject go)
	{
		if (myItem.mCardInfo.ItemType == 1)
		{
			SOUND.PlaySound(SOUND_PATH.BtnClick6);
			Panel_EquipForge panel = UI.GetPanel<Panel_EquipForge>();
			List<Share.CardInfo> cardsFromScroll = PLAYER.GetCardsFromScroll(myItem.mCardInfo);
			panel.SetVisible(true, false, false);
			panel.Init(cardsFromScroll);
			Close();
		}
		else if (myItem.mCardInfo.ItemType == 2 || myItem.mCardInfo.ItemType == 3)
		{
			SOUND.PlaySound(SOUND_PATH.BtnClick2);
			Panel_ItemOperation operationPanel = UI.GetPanel<Panel_ItemOperation>();
			Dictionary<int, List<Share.CardInfo>> cardsFromMaterial = PLAYER.GetCardsFromMaterial(myItem.mCardInfo.type_id);
			operationPanel.Init(Panel_ItemOperation.OptType.Forge, null, null, cardsFromMaterial);
			operationPanel.SetVisible(true, false, false);
			Close();
		}
	}

	/// <summary>
	/// The price shown covers the whole stack, so a SellPrice of 5 with pileNum 3 shows 15.
	/// </summary>
	private void OnSellBtnClick(GameObject go)
	{
		SOUND.PlaySound(SOUND_PATH.BtnClick6);
		string text = string.Format(TEXT.MESSAGE("PackSellPrice"), myItem.CardInfo.Name, myItem.CardInfo.SellPrice * myItem.CardInfo.pileNum);
		UI.MessageBox_YesNo(text, MsgBox, "UI");
	}

	private void MsgBox(bool isYes)
	{
		if (isYes)
		{
			myItem.mCardInfo.Sell(OnSell);
		}
	}

	/// <summary>
	/// Closes only when the first removed uid is this card's, so replies for other cards leave the
	/// panel open.
	/// </summary>
	private void OnSell(PKS_ZC_CARD_REMOVE msg)
	{
		if (msg.card_uid_list[0] == myItem.mCardInfo.uid)
		{
			Close();
		}
	}

	/// <summary>
	/// The title background sprite is chosen from the card's quality and whether it is a jewel.
	/// </summary>
	private void NameColor(Share.CardInfo info)
	{
		string qualityTipTitle = COLOR_CARD.GetQualityTipTitle(info.Quality, info.IsJewel);
		mSprites["tiptitle"].spriteName = qualityTipTitle;
	}

	/// <summary>
	/// Deselects the source list item when there is one, resets the background to 130 so the next
	/// Init grows from a fixed base, then hides the panel.
	/// </summary>
	private void Close()
	{
		if (myItem != null)
		{
			myItem.Unselect();
		}
		int height = 130;
		mSprites["Bg"].height = height;
		SetVisible(false, false, false);
	}

	/// <summary>
	/// Any left click closes the panel unless the hovered object is one of the button grid's direct
	/// children.
	/// </summary>
	private void Update()
	{
		if (HoveredBtns() && Input.GetMouseButtonDown(0))
		{
			Close();
		}
	}

	/// <summary>
	/// Returns false when the UI camera's hovered object is a direct child of the btns grid, and
	/// true otherwise.
	/// </summary>
	private bool HoveredBtns()
	{
		foreach (Transform item in btns.transform)
		{
			if (item.gameObject == UICamera.hoveredObject)
			{
				return false;
			}
		}
		return true;
	}
}
