/*
 * Shows one equipment card's star-raise screen: current stats and stars on the left, a next-star
 * preview on the right, and the material and gold cost below. Init drives everything: it stores
 * the card, fills the left and right sides, checks materials, and then sets up the two raise
 * buttons from that result. Both buttons first check gold, then either send the raise request or
 * open the material source panel. The cached card, material and gold cost are shared by the click
 * handlers, so Init must run before any click.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;

public class ListItem_EquipRaiseStar : MonoBehaviour
{
	/// <summary>
	/// Static, so every instance shares it; OnClickRaise calls its Done callback, when one is set,
	/// after the gold check and before the request is sent.
	/// </summary>
	static public GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();
	
	private Dictionary<string, UILabel>		mLabels;
	private Dictionary<string, UISprite>	mSprites;

	/// <summary>
	/// The card being raised, set by Init and read by every other method.
	/// </summary>
	public Share.CardInfo mItems;

	private Transform mRightNormal;
	private Transform mRightEnd;

	private Transform mMaterialItem;
	/// <summary>
	/// Result of InitMaterial; it decides whether a raise click sends the request or opens the
	/// material source panel.
	/// </summary>
	private bool mMaterialEnough;

	/// <summary>
	/// Filled by UpdateMaterialItem with the player's own card, or with a card built from config
	/// when the player has none, so drop info and the detail popup always have data.
	/// </summary>
	private Share.CardInfo mFirMat;
	
	/// <summary>
	/// Gold cost of the current star from config; CheckMoneyEnough compares it with the player's
	/// gold.
	/// </summary>
	private int mNeedGold;

	private Transform mStarLeft;
	private Transform mStarRight;

	void Awake()
	{
		// Elements are looked up by key later ("Raise", "LeftProp1", "Num1"...), and a key missing
		// from the prefab makes the dictionary indexer throw KeyNotFoundException.
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);

		mRightNormal = transform.Find("Right/Normal");
		mRightEnd = transform.Find("Right/End");

		mMaterialItem = transform.Find("Material/Item");

		mStarLeft = transform.Find("Left/Equip/StarLeft");
		// This star row sits under Right/Normal, so it is hidden along with that node when the
		// card is at max star.
		mStarRight = transform.Find("Right/Normal/Equip/StarRight");

		UIEventListener.Get(transform.FindChild ("Sprite_Info").gameObject).onClick = OnClickInfo;
	}

	void OnClickInfo (GameObject go)
	{
		SOUND.PlaySound (SOUND_PATH.BtnClick6);
		
		Panel_Instruction panel = UI.GetPanel<Panel_Instruction> ();
		
		string title = TEXT.LABEL ("RaiseStarInstruction");
		string detail = TEXT.LABEL ("RaiseStarInstructionDetail");
		panel.SetVisible (true);
		panel.Init (title, detail);
	}

	/// <summary>
	/// Order matters: InitMaterial must run before the button setup below, because that setup reads
	/// mMaterialEnough.
	/// </summary>
	public void Init(Share.CardInfo cur, bool isCheckCondition = false)
	{
		mItems = cur;

		InitLeft();
		InitRight();
		mMaterialEnough = InitMaterial();

		// With material fetching off, buttons are grayed and unwired when materials are short;
		// otherwise both stay wired, and a click with short materials opens the source panel.
		if (false == PLAYER.IsGetMaterialEnable)
		{
			if (false == mMaterialEnough)
			{
				mSprites["Raise"].spriteName = "grayBtn";
				mSprites["SimpleRaise"].spriteName = "grayBtn";
				mLabels["Raise"].effectColor = COLOR.EffColor_Gray;
				mLabels["SimpleRaise"].effectColor = COLOR.EffColor_Gray;
				UIEventListener.Get(mSprites["Raise"].gameObject).onClick = null;
				UIEventListener.Get(mSprites["SimpleRaise"].gameObject).onClick = null;
			}
			else
			{
				mSprites["Raise"].spriteName = "greenBtn";
				mSprites["SimpleRaise"].spriteName = "greenBtn";
				mLabels["Raise"].effectColor = COLOR.EffColor_Green;
				mLabels["SimpleRaise"].effectColor = COLOR.EffColor_Green;
				UIEventListener.Get(mSprites["Raise"].gameObject).onClick = OnClickRaise;
				UIEventListener.Get(mSprites["SimpleRaise"].gameObject).onClick = OnClickSimpleRaise;
			}
		}
		else
		{
			mSprites["Raise"].spriteName = "greenBtn";
			mSprites["SimpleRaise"].spriteName = "orangeBtn";
			mLabels["Raise"].effectColor = COLOR.EffColor_Green;
			mLabels["SimpleRaise"].effectColor = COLOR.EffColor_Green;
			UIEventListener.Get(mSprites["Raise"].gameObject).onClick = OnClickRaise;
			UIEventListener.Get(mSprites["SimpleRaise"].gameObject).onClick = OnClickSimpleRaise;
		}

		// CheckMoneyEnough(false) returns true on a gold shortage without a message box, so the
		// panel is told when materials or gold are short.
		if (isCheckCondition)
		{
			if (mMaterialEnough == false || CheckMoneyEnough(false))
			{
				UI.GetPanel<Panel_EquipOperation>().GetEnoughEquip_RaiseStar();
			}
		}
	}

	/// <summary>
	/// False at max star; that hides the right side and the material row, and makes InitMaterial
	/// return false.
	/// </summary>
	private bool CheckShowNext()
	{
		return mItems.Star < mItems.MaxRaiseStarLevel;
	}

	/// <summary>
	/// Eight stars make one color tier. For Star 10: num 10, level 1, index 2, so the first two
	/// children get star_green and the rest star_white; with next true, 11 gives three green.
	/// </summary>
	private void UpdateStar(Transform starParent, bool next)
	{
		int i = 0;
		int num = 0;
		if (next)
		{
			num = mItems.Star + 1;
		}
		else
		{
			num = mItems.Star;
		}

		int level = num / 8;
		int index = num % 8;

		string lightColor = GetStarColor(level);
		// The previous tier colors the unlit stars; at tier 0 this asks for level -1, which falls
		// to star_black.
		string darkColor = GetStarColor(level - 1);

		for (; i < index; i++)
		{
			starParent.GetChild(i).GetComponent<UISprite>().spriteName = lightColor;
		}

		for (; i < starParent.childCount; i++)
		{
			starParent.GetChild(i).GetComponent<UISprite>().spriteName = darkColor;
		}
	}

	/// <summary>
	/// Tiers 0 to 7 have their own sprite; any other level, negative ones included, gives
	/// star_black.
	/// </summary>
	private string GetStarColor(int level)
	{
		string currentColor = "star_black";
		switch (level)
		{
			case 0: currentColor = "star_white"; break;
			case 1: currentColor = "star_green"; break;
			case 2: currentColor = "star_blue"; break;
			case 3: currentColor = "star_purple"; break;
			case 4: currentColor = "star_orange"; break;
			case 5: currentColor = "star_gold"; break;
			case 6: currentColor = "star_pink"; break;
			case 7: currentColor = "star_red"; break;
		}
		return currentColor;
	}
	
	private void InitLeft()
	{
		UI.UpdateItemIconSprite(mSprites["EquipLeft"], mItems.AtlasName, mItems.IconName);
		UpdateIconBg(mItems, mSprites["EquipLeftBG"]);

		mLabels["LeftName"].text = mItems.Name;
		string name = string.Empty;
		if (mItems.Name.Length > 7)
		{
			name = mItems.Name.Substring(0, 7) + "..";
		}
		mLabels["LeftName"].color = COLOR_CARD.GetQualityColor(mItems.Quality, false);

		// Three label slots; slots beyond the number of props are hidden by the loop after this
		// one.
		int count = 3;
		int idx = 0;
		foreach (Share.PropInfo prop in mItems.BaseProp.Values)
		{
			mLabels["LeftProp" + (idx + 1)].enabled = true;
			mLabels["LeftVal" + (idx + 1)].enabled = true;
			mLabels["LeftProp" + (idx + 1)].text = prop.CName + ":";

			// With a star bonus the value reads base plus percent, e.g. 120 and 5 give "120+5%".
			if (mItems.StarRatio > 0)
			{
				mLabels["LeftVal" + (idx + 1)].text = prop.Num + "+" + mItems.StarRatio + "%";
			}
			else
			{
				mLabels["LeftVal" + (idx + 1)].text = prop.Num.ToString();
			}

			idx++;
		}
		for (int i = idx; i < count; i++)
		{
			mLabels["LeftProp" + (i + 1)].enabled = false;
			mLabels["LeftVal" + (i + 1)].enabled = false;
		}
		
		mLabels["LeftScore"].text = mItems.PowerScore.ToString();
		
		UpdateStar(mStarLeft, false);
	}

	private void InitRight()
	{
		if (false == CheckShowNext())
		{
			mRightEnd.gameObject.SetActive(true);
			mRightNormal.gameObject.SetActive(false);
		}
		else
		{
			mRightEnd.gameObject.SetActive(false);
			mRightNormal.gameObject.SetActive(true);
			
			UI.UpdateItemIconSprite(mSprites["EquipRight"], mItems.AtlasName, mItems.IconName);
			UpdateIconBg(mItems, mSprites["EquipRightBG"]);


			mLabels["RightName"].text = mItems.Name;
			string name = mItems.Name;
			// Names over seven characters are cut, e.g. a ten-character name becomes its first
			// seven plus "..".
			if (mItems.Name.Length > 7)
			{
				name = mItems.Name.Substring(0, 7) + "..";
			}
			mLabels["RightName"].text = name;
			mLabels["RightName"].color = COLOR_CARD.GetQualityColor(mItems.Quality, false);

			int count = 3;
			int idx = 0;
			// The preview uses base props at the current refine level but the star ratio of Star +
			// 1.
			Dictionary<int, Share.PropInfo> basePropInfo = mItems.GetBaseProp(mItems.RefineLevel);
			int starRatio = mItems.GetStarRatio(mItems.Star + 1);
			foreach (Share.PropInfo prop in basePropInfo.Values)
			{
				mLabels["RightProp" + (idx + 1)].enabled = true;
				mLabels["RightVal" + (idx + 1)].enabled = true;
				mLabels["RightProp" + (idx + 1)].text = prop.CName + ":";
				if (starRatio > 0)
				{
					// NGUI color tags show the number in one color and "+ratio%" in green.
					mLabels["RightVal" + (idx + 1)].text = "[70513E]" + prop.Num + "+[-][49a445]" + starRatio + "%" + COLOR.NEnd;
				}
				else
				{
					mLabels["RightVal" + (idx + 1)].text = "[70513E]" + prop.Num + COLOR.NEnd;
				}

				// Sets NGUIText's shared size to 13 before measuring the plain text, then places
				// the value label's first child 6 units past the printed width.
				NGUIText.finalSize = 13;
				Vector2 vec = NGUIText.CalculatePrintedSize(prop.Num + "+" + starRatio + "%");
				Vector3 pos = mLabels["RightVal" + (idx + 1)].transform.GetChild(0).localPosition;
				pos = new Vector3(vec.x + 6, pos.y);
				mLabels["RightVal" + (idx + 1)].transform.GetChild(0).localPosition = pos;

				Debug.Log(mLabels["RightVal" + (idx + 1)].text);
				Debug.Log(mLabels["RightVal" + (idx + 1)].text.Length);

				idx++;
			}
			for (int i = idx; i < count; i++)
			{
				mLabels["RightProp" + (i + 1)].enabled = false;
				mLabels["RightVal" + (i + 1)].enabled = false;
			}

			// Power score is recomputed from the preview props, the next star ratio and the mount
			// props, and shown in green.
			mLabels["RightScore"].text = COLOR.NGreen + mItems.GetPowerScore(basePropInfo, starRatio, mItems.MountProp) + COLOR.NEnd;
			
			UpdateStar(mStarRight, true);
		}
	}

	private bool InitMaterial()
	{
		if (false == CheckShowNext())
		{
			mMaterialItem.gameObject.SetActive(false);
			return false;
		}
		else
		{
			mMaterialItem.gameObject.SetActive(true);

			// The config row is keyed by the current star and gives the gold cost, the material
			// item ID and the needed count.
			Data data = DataListManager.inst.GetData("EquipRaiseStar", mItems.Star);
			
			int needGold = data.GetInt("Cost");
			mNeedGold = needGold;

			bool isMaterialEnough = true;

			mLabels["Num1"].text = needGold.ToString();
			mLabels["Num1"].color = COLOR.CostYellowColor;
			
			// Only material stock goes into this flag; gold is checked separately when a button is
			// clicked.
			isMaterialEnough &= UpdateMaterialItem(data.GetInt("ItemID"), data.GetInt("Num"), mLabels["Name2"], mLabels["Num2"], mSprites["Item2"], mSprites["Boder2"], out mFirMat);

			return isMaterialEnough;
		}
	}
	
	/// <summary>
	/// Shows "have/need" in red when short and in green otherwise; e.g. 3 owned of 5 shows a red
	/// "3/5" and returns false. With no owned card it shows 0 and builds the card from config.
	/// </summary>
	private bool UpdateMaterialItem(int itemId, int needNum, UILabel labelName, UILabel labelNum, UISprite icon, UISprite boder, out Share.CardInfo matData)
	{
		string strItemName;
		Share.CardInfo info = null;

		strItemName = DataListManager.inst.GetData("Card", itemId).GetString("ItemName");
		info = PLAYER.GetCardByID(itemId);

		labelName.text = strItemName;

		bool isEnough = true;
		
		if (null != info)
		{
			if (info.pileNum < needNum)
			{
				labelNum.text = COLOR.NRed + info.pileNum + COLOR.NEnd + "/" + needNum;
				isEnough = false;
			}
			else
			{
				labelNum.text = COLOR.NGreen + info.pileNum + COLOR.NEnd + "/" + needNum; ;
			}
		}
		else
		{
			isEnough = false;
			labelNum.text = COLOR.NRed + "0" + COLOR.NEnd + "/" + needNum;
			info = new Share.CardInfo(DataListManager.inst.GetData("Card", itemId));
		}
		
		UI.UpdateItemIconSprite(icon, info.AtlasName, info.IconName);
		UpdateIconBg(info, boder);
		matData = info;
		// Tapping the material icon opens its detail popup.
		UIEventListener.Get(icon.gameObject).onClick = OnClickIcon;

		return isEnough;
	}

	/// <summary>
	/// Returns true when gold is NOT enough; when isMsgBox is true it also plays a sound and offers
	/// to buy gold.
	/// </summary>
	bool CheckMoneyEnough (bool isMsgBox = true)
	{
		bool isNotEnough = false;
		if (mNeedGold > PLAYER.CurrentActorInfo.currencies[CurrenciesType.GOLD])
		{
			if (isMsgBox)
			{
				SOUND.PlaySound(SOUND_PATH.BtnClick6);
				UI.MessageBox_YesNo(TEXT.LABEL("NOT_ENOUGH_GOLD"), "MESSAGE_YES", "MESSAGE_NO", MsgBoxCallback);
			}
			isNotEnough = true;
		}
		return isNotEnough;
	}

	/// <summary>
	/// The gold shortage check returns early. With materials it shows a wait indicator, stores the
	/// card in PLAYER.curCard and sends the request with false; otherwise it shows the max-star
	/// message or the material source panel.
	/// </summary>
	private void OnClickRaise(GameObject go)
	{
		if (CheckMoneyEnough ())
			return;

		if (null != GuideDoneList.Done)
		{
			GuideDoneList.Done();
		}
		
		if (mMaterialEnough == true)
		{
			UI.Wait(true);
 			PLAYER.curCard = mItems;
			NET.GAME_REQ.Request_EquipRaiseStar(mItems.uid, false);
		}
		else
		{
			if (!CheckShowNext())
			{
				UI.FloatingBox(TEXT.MESSAGE("NoEquipRaise"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
			}
			else
			{
				Panel_GetMaterialNew panel = UI.GetPanel<Panel_GetMaterialNew>();
				panel.prevPanel = NGUITools.FindInParents<IPanel>(gameObject);
				panel.Init(mFirMat.dropInfo);
				panel.SetVisible(true);
			}
		}
	}

	void MsgBoxCallback (bool isYes)
	{
		// Yes opens the buy-coin panel at z -400.
		if (isYes)
		{
			SOUND.PlaySound(SOUND_PATH.BtnClick6);
			Panel_BuyCoin panel = UI.GetPanel<Panel_BuyCoin>();
			panel.Init();
			panel.SetVisible(true);
			panel.transform.localPosition = Vector3.forward * (-400);
		}
	}

	/// <summary>
	/// Same flow as OnClickRaise, but it sends the request with true and does not call the guide
	/// callback.
	/// </summary>
	private void OnClickSimpleRaise(GameObject go)
	{
		if (CheckMoneyEnough())
			return;

		if (mMaterialEnough == true)
		{
			UI.Wait(true);
			PLAYER.curCard = mItems;
			NET.GAME_REQ.Request_EquipRaiseStar(mItems.uid,true);
		}
		else
		{
			if (!CheckShowNext())
			{
				UI.FloatingBox(TEXT.MESSAGE("NoEquipRaise"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
			}
			else
			{
				Panel_GetMaterialNew panel = UI.GetPanel<Panel_GetMaterialNew>();
				panel.prevPanel = NGUITools.FindInParents<IPanel>(gameObject);
				panel.Init(mFirMat.dropInfo);
				panel.SetVisible(true);
			}
		}
	}


	private void OnClickIcon(GameObject go)
	{
		SOUND.PlaySound(SOUND_PATH.BtnClick6);

		Share.CardInfo info = null;
		// Only the Sprite_Item2 icon is mapped to mFirMat; any other name passes null to the
		// detail panel.
		if (go.name == "Sprite_Item2")
		{
			info = mFirMat;
		}

		Panel_ItemSimpleDetail panel = UI.GetPanel<Panel_ItemSimpleDetail>();
		IPanel prev = NGUITools.FindInParents<IPanel>(gameObject);
		panel.Init(info, Panel_ItemSimpleDetail.Mode.Center, true, prev);
		panel.SetVisible(true);
	}

	private void UpdateIconBg(Share.CardInfo info, UISprite sprite)
	{
		// With no card the background falls back to the "white" sprite.
		if (null == info)
		{
			sprite.spriteName = "white";
		}
		else
		{
			PLAYER.UpdateItemEdge(sprite, info);
		}
	}
}
