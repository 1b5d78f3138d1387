/*
 * Draws one card row in the bag, combine and equipment lists, and reports selection to the panel
 * that owns that screen. Awake gathers the row's labels and sprites into name-keyed dictionaries.
 * Each InitFor* method first calls Rest to restore defaults and hide optional fields, then shows
 * the fields its screen needs. InitFor* methods other than InitForForge also record a Mode. When
 * the row's UIToggle changes, OnTogValueChanged uses that Mode to pass the card to
 * Panel_ItemOperation or to Panel_EquipOperation. The Update* and Play* methods refresh single
 * fields or play an icon effect after the card changes, without a full re-init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ListItem_ItemDetail : MonoBehaviour
{
	/// <summary>
	/// Filled in Awake by UI.GetUIElement and indexed throughout by fixed keys such as "Name",
	/// "Gold" and "Event"; the Dictionary indexer throws if a key is absent.
	/// </summary>
	private Dictionary<string, UILabel> mLabels;
	private Dictionary<string, UISprite> mSprites;
	private Share.CardInfo mCardInfo;
	/// <summary>
	/// Set by each InitFor* method except InitForForge, and read by OnTogValueChanged to choose
	/// which panel gets the selected card.
	/// </summary>
	enum Mode
	{
	    BagCombine,   //在合成界面的版：仅有部分文字
	    BagSell,      //在背包界面的版：合成，出售
	    Refine,       //装备界面Tap2的版：强化
	    RaiseStar,           //装备界面Tap3的版：充星
        Inlay,           //装备界面Tap4的版：镶嵌
		Baptize,
	}

	/// <summary>
	/// Toggle group used when the row is not in sell mode; see SetSellMode and IsSellMode.
	/// </summary>
	private const int NormalGroupID = 2;
	private UIToggle myTog;
	private Mode mMode;

	public Share.CardInfo Card
	{
		get
		{
			return mCardInfo;
		}
	}

    /// <summary>
    /// With the default argument this clears the row's selection.
    /// </summary>
    public void ResetHighlight(bool enable = false)
    {
        myTog.value = enable;
    }

    /// <summary>
    /// Shared reset run at the start of every InitFor* method. It sets the icon, name and default
    /// positions, then hides every optional label and sprite and blanks the detail, count and inlay
    /// texts, so each mode only has to enable its own fields. The name gets its quality colour only
    /// while the toggle is off, so a selected row keeps its white name.
    /// </summary>
    private void Rest(Share.CardInfo cardInfo)
    {
        mCardInfo = cardInfo;
        UI.UpdateItemIconSprite(mSprites["Icon"], cardInfo.AtlasName, cardInfo.IconName);
        mLabels["Name"].text = cardInfo.Name;
        mLabels["Name"].transform.localPosition = new Vector3(-54.1f, 17.3f, 0);
        mLabels["Name"].color = new Color(1, 1, 1);
        mLabels["Detail"].transform.localPosition = new Vector3(-54.8f, -22, 0);
		mLabels["Level"].transform.localPosition = new Vector3(177.96f, 17.3f, 0);
        if (!myTog.value) 
            NameColor();

        UpdateBg(mCardInfo);
        mLabels["Gold"].enabled = false;
        mSprites["Gold"].enabled = false;
        mLabels["Level"].enabled = false;
        mLabels["Type"].enabled = false;
        mLabels["Refine"].enabled = false;
        mLabels["Cnt"].enabled = false;
        mLabels["RaiseStar"].enabled = false;
        mLabels["Score"].enabled = false;
        mSprites["nameHighlight"].enabled = false;
        mSprites["itemBg"].enabled = false;
        mLabels["Detail"].text = string.Empty;
        mLabels["Count"].text = string.Empty;
        mLabels["Inlay"].text = String.Empty;
        mSprites["StarBg"].enabled = false;

		if (mCardInfo.ItemType == 10 || mCardInfo.ItemType == 11 || mCardInfo.ItemType == 12)
			mSprites["Icon"].SetDimensions (76,78);
		else
			mSprites["Icon"].SetDimensions(76, 78);
    }

    /// <summary>
    /// Bag layout: name at the top, type below, and a gold price whose coin icon is placed after a
    /// short delay.
    /// </summary>
    public void InitForSell(Share.CardInfo cardInfo)
    {
        Rest(cardInfo);


        // Cards with Type 4 show a coloured "Lv" level limit; other cards show their stack count,
        // except when pileMaxNum is 1.
        if (cardInfo.Type == 4)
        {
            mLabels["Level"].enabled = true;
            mLabels["Level"].text = "Lv" + cardInfo.levelLimit;
            mLabels["Level"].color = COLOR_CARD.GetQualityColor(cardInfo.Quality);
			mLabels["Level"].transform.localPosition = new Vector3(177f, 33, 0);
        }
        else
        {
            if (mCardInfo.pileMaxNum == 1)
            {
                mLabels["Count"].text = string.Empty;
            }
            else
            {
                mLabels["Count"].text = mCardInfo.CurrentCount.ToString();
            }
        }
        mLabels["Name"].transform.localPosition = new Vector3(-59.8f, 33, 0);
        mLabels["Type"].enabled = true;
        mLabels["Type"].text = cardInfo.TypeName;
        mLabels["Type"].transform.localPosition = new Vector3(-59.8f, -35, 0);
        mLabels["Type"].color = new Color(0.828f, 0.702f, 0.596f);

        mLabels["Score"].enabled = true;
        // Only Type 4 cards get a score text; others get an empty string.
        mLabels["Score"].text = cardInfo.Type != 4 ? string.Empty : TEXT.LABEL("Score") + cardInfo.PowerScore;
		mLabels["Score"].transform.localPosition = new Vector3(135.77f,-3,0);
        mLabels["Score"].color = new Color(0.828f, 0.702f, 0.596f);

        // Price for the whole stack, e.g. SellPrice 12 with CurrentCount 5 gives 60.
        int price = (int)(cardInfo.SellPrice * mCardInfo.CurrentCount);
        mLabels["Gold"].enabled = true;
        mSprites["Gold"].enabled = true;
        mSprites["nameHighlight"].enabled = true;

        NameColor();
        mLabels["Name"].color = COLOR_CARD.GetQualityColor(mCardInfo.Quality, mCardInfo.IsJewel);
        mLabels["Detail"].color = new Color(1, 0.90588236f, 0.8156863f);
        mSprites["itemBg"].enabled = true;
        mLabels["Gold"].text = price.ToString();
        // Deferred so that the width read in DelaySetPos is taken after the gold text set above,
        // not within the same call.
        Invoke("DelaySetPos", 0.01f);

        mMode = Mode.BagSell;
    }
    /// <summary>
    /// Puts the coin sprite 5 units left of the gold label's width, e.g. width 40 puts it at x =
    /// -45.
    /// </summary>
    public void DelaySetPos()
    {
        float goldDis = -mLabels["Gold"].width - 5;
        mSprites["Gold"].transform.localPosition = new Vector3(goldDis, 2, 0);
    }
    /// <summary>
    /// Combine layout: Type 4 cards show only their type name, and other cards show their count and
    /// specDescription. The level and score texts are filled in but left hidden.
    /// </summary>
    public void InitForCombine(Share.CardInfo cardInfo)
    {
        Rest(cardInfo);

        if (cardInfo.Type == 4)
        {
            mLabels["Level"].enabled = false;
            mLabels["Level"].text = "Lv" + cardInfo.levelLimit;
            mLabels["Level"].color = COLOR_CARD.GetQualityColor(cardInfo.Quality);
        }
        else
        {

			if (mCardInfo.pileMaxNum == 1)
			{
				mLabels["Count"].text = string.Empty;
			}
			else
			{
				mLabels["Count"].text = mCardInfo.CurrentCount.ToString();
			}
        }
        mLabels["Type"].enabled = true;
        mLabels["Type"].text = (cardInfo.Type == 4) ?cardInfo.TypeName : string.Empty;

        mLabels["Score"].enabled = false;
        mLabels["Score"].text = (cardInfo.Type == 4) ? TEXT.LABEL("Score") + cardInfo.PowerScore : string.Empty;
        mLabels["Type"].transform.localPosition = new Vector3(-54.8f, -20, 0);
		mLabels["Score"].transform.localPosition = new Vector3(135.77f, -25, 0);
        mLabels["Detail"].text = cardInfo.Type != 4? cardInfo.specDescription: string.Empty;
        mMode = Mode.BagCombine;
    }
    /// <summary>
    /// The red dot follows cardInfo.RaiseStarPass.
    /// </summary>
    public void InitForEquipRaiseStar(Share.CardInfo cardInfo, bool redEvent = false)
    {
        Rest(cardInfo);
        mLabels["Name"].transform.localPosition = new Vector3(-59.8f, 18, 0);
        mLabels["Detail"].transform.localPosition = new Vector3(-54.8f, -22, 0);
        mSprites["StarBg"].enabled = true;
        mSprites["StarBg"].width = 110;
        RaiseStarColor();
        mMode = Mode.RaiseStar;
        if (cardInfo.RaiseStarPass)
        {
            SetEvent(true);
        }
        else
        {
            SetEvent(false);
        }

    }

    public void SetEvent(bool enable)
    {
        mSprites["Event"].enabled = enable;
    }

    /// <summary>
    /// The type label carries the type name followed by the score. The refine label reads "+N" and
    /// stays blank at level 0. The red dot follows cardInfo.RefinePass.
    /// </summary>
    public void InitForEquipRefine(Share.CardInfo cardInfo, bool redEvent = false)
    {

        Rest(cardInfo);
        mLabels["Type"].enabled = true;
        mLabels["Type"].text = cardInfo.TypeName + TEXT.LABEL("Score") + cardInfo.PowerScore;
        mLabels["Type"].transform.localPosition = new Vector3(-59.8f, -20, 0);
        mLabels["Name"].transform.localPosition = new Vector3(-59.8f, 18, 0);

        mLabels["Refine"].enabled = true;
        mLabels["Refine"].text = "+" + cardInfo.RefineLevel;

        if (cardInfo.RefineLevel == 0)
        {
            mLabels["Refine"].text = String.Empty;
        }
        mMode = Mode.Refine;
        if (cardInfo.RefinePass)
        {
            SetEvent(true);
        }
        else
        {
            SetEvent(false);
        }
    }
    /// <summary>
    /// The effect is parented under the icon and destroyed one second later; PlayStarEff works the
    /// same way with another effect.
    /// </summary>
    public void PlayRefineEff()
    {
		GameObject RefineEff = UI.AddEffect (mSprites["Icon"].transform, "Eff_UI_ZhuangBei_JingLian_xiaohao");
        UIAdapterUtil.SetParticleEffectAdapter(RefineEff);
        Destroy(RefineEff, 1);
    }

    public void PlayStarEff()
    {
		GameObject RefineEff = UI.AddEffect (mSprites["Icon"].transform, "Eff_UI_ZhuangBei_ChongXing_xiaohao");
        UIAdapterUtil.SetParticleEffectAdapter(RefineEff);
        Destroy(RefineEff, 1);
    }

    /// <summary>
    /// With jewelMaxLevel 0 the row shows the not-inlaid text on a 122-wide black star background.
    /// Otherwise it shows the jewel level on a 150-wide background whose sprite name comes from
    /// COLOR_CARD.GetJewelTipTitle plus "_star". The red dot needs both cardInfo.CanEquipJewels and
    /// PLAYER.CheckInlayUnlock().
    /// </summary>
    public void InitForInlay(Share.CardInfo cardInfo, bool redEvent = false)
    {
        Rest(cardInfo);
        mLabels["Inlay"].enabled = true;
        mSprites["StarBg"].enabled = true;
        mLabels["Name"].transform.localPosition = new Vector3(-59.8f, 18, 0);
        mLabels["Inlay"].fontSize = 21;
        mLabels["Inlay"].transform.localPosition = new Vector3(-38, -21, 0);
        if (mCardInfo.jewelMaxLevel == 0)
        {
            mSprites["StarBg"].width = 122;
            mLabels["Inlay"].text = TEXT.LABEL("NotInlay");
            mSprites["StarBg"].spriteName = "tip_black_star";
        }
        else
        {
            mSprites["StarBg"].width = 150;
            mLabels["Inlay"].text = mCardInfo.JewelMaxLevel.ToString();
            mSprites["StarBg"].spriteName = COLOR_CARD.GetJewelTipTitle(mCardInfo.jewelMaxLevel) + "_star";
        }
        mMode = Mode.Inlay;
        if (cardInfo.CanEquipJewels && PLAYER.CheckInlayUnlock())
            SetEvent(true);
        else
            SetEvent(false);
    }

    /// <summary>
    /// Refreshes only the number; the background width and sprite set in InitForInlay are not
    /// changed.
    /// </summary>
    public void UpdateJewelLevel()
    {
        mLabels["Inlay"].text = mCardInfo.JewelMaxLevel.ToString();
    }

    public void UpdateRedEvent(bool enable)
    {
        mSprites["Event"].enabled = enable;
    }

    /// <summary>
    /// Uses the same rule as InitForEquipRefine: a positive level shows "+level" and 0 or less
    /// shows nothing.
    /// </summary>
    public void UpdateRefineLevel(int level)
    {
        mLabels["Refine"].enabled = true;
        if (level > 0)
        {
            mLabels["Refine"].text = "+" + level;
        }
        else
        {
            mLabels["Refine"].text = string.Empty;
        }
    }

    /// <summary>
    /// Rewrites the type label in the InitForEquipRefine format, and only while that label is
    /// shown.
    /// </summary>
    public void UpdatePower()
    {
        if (mLabels["Type"].enabled)
        {
            mLabels["Type"].text = mCardInfo.TypeName + TEXT.LABEL("Score") + mCardInfo.PowerScore;
        }
    }

    /// <summary>
    /// Shows the count as a quantity text and hides the type label; mMode keeps its previous value.
    /// </summary>
    public void InitForForge(Share.CardInfo cardInfo, bool redEvent = false)
    {
        Rest(cardInfo);
        mLabels["Cnt"].enabled = true;
        mLabels["Cnt"].text = "数量 x " + cardInfo.CurrentCount;
        mLabels["Type"].enabled = false;
    }

    private void NameColor()
    {
        mLabels["Name"].color = COLOR_CARD.GetQualityColor(mCardInfo.Quality, mCardInfo.IsJewel);
    }

    /// <summary>
    /// Splits Star into a colour tier of 8 stars each. A remainder of 0 counts as 8 in the tier
    /// below. For example, Star 16 gives index 2 and remainder 0, which becomes index 1 and star 8:
    /// green with 8, using the tip title for 2. Star 17 gives blue with 1. Star 0 stays white with
    /// 0. From Star 65, index is 8 or more and msg stays empty.
    /// </summary>
    private void RaiseStarColor()
    {
        int index = mCardInfo.Star / 8;
        int star = mCardInfo.Star % 8;
        string msg = string.Empty;
        if (star == 0 && index > 0)
        {
            index--;
            star = 8;
        }
        switch (index)
        {
            case 0: msg = string.Format(TEXT.LABEL("RaiseStarWhite"), star); break;
            case 1: msg = string.Format(TEXT.LABEL("RaiseStarGreen"), star); break;
            case 2: msg = string.Format(TEXT.LABEL("RaiseStarBlue"), star); break;
            case 3: msg = string.Format(TEXT.LABEL("RaiseStarPurple"), star); break;
            case 4: msg = string.Format(TEXT.LABEL("RaiseStarOrange"), star); break;
            case 5: msg = string.Format(TEXT.LABEL("RaiseStarGold"), star); break;
            case 6: msg = string.Format(TEXT.LABEL("RaiseStarPink"), star); break;
            case 7: msg = string.Format(TEXT.LABEL("RaiseStarRed"), star); break;
        }
        mLabels["RaiseStar"].enabled = true;
        mLabels["RaiseStar"].color = Color.white;
        mLabels["RaiseStar"].text = msg;
        mSprites["StarBg"].spriteName = COLOR_CARD.GetQualityTipTitle(index + 1) + "_star";

    }

    /// <summary>
    /// True when the toggle is in NormalGroupID, which is the state SetSellMode(false) leaves it
    /// in.
    /// </summary>
    private bool IsSellMode()
    {
        return myTog.group == NormalGroupID;
    }


    /// <summary>
    /// The red dot starts hidden, and the InitFor* and Update methods turn it on.
    /// </summary>
    void Awake()
    {

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        myTog = GetComponent<UIToggle>();

        mSprites["Event"].enabled = false;
    }

    /// <summary>
    /// A null card gets the plain "white" edge; otherwise PLAYER.UpdateItemEdge chooses the edge
    /// from the card.
    /// </summary>
    void UpdateBg(Share.CardInfo info)
    {
        if (info == null)
        {
            mSprites["IconBg"].spriteName = "white";
        }
        else
        {
            PLAYER.UpdateItemEdge(mSprites["IconBg"], info);
        }
    }

    /// <summary>
    /// The UIToggle.current check ignores change events raised by other toggles. Selecting the row
    /// applies highlight colours and sends the card on. In the bag modes it goes to
    /// Panel_ItemOperation.ChangeCur; otherwise Panel_EquipOperation is re-initialised first and
    /// then told of the card. Deselecting restores the quality colours. When the toggle is not in
    /// NormalGroupID, deselecting also asks Panel_ItemOperation to drop the card from its sell
    /// selection.
    /// </summary>
    public void OnTogValueChanged()
    {

        if (UIToggle.current == myTog)
        {
            if (myTog.value)
            {
                mSprites["Highlight"].enabled = true;
                mLabels["Name"].color = new Color(1, 1, 1);
                mLabels["Detail"].color = new Color(1, 0.90588236f, 0.8156863f);
                mLabels["Level"].color = COLOR.EquipHighlight;
                mLabels["Score"].color = COLOR.EquipHighlight;
                mLabels["Type"].color = new Color(1, 0.90588236f, 0.8156863f);
                if (mCardInfo != null)
                {

                    if (mMode == Mode.BagCombine || mMode == Mode.BagSell)
                    {
                        var panel = UI.GetPanel<Panel_ItemOperation>();
                        panel.ChangeCur(mCardInfo);
                    }
                    else
                    {
                        Panel_EquipOperation panel = UI.GetPanel<Panel_EquipOperation>();
                        panel.Init();
                        panel.OnEquipChanged(mCardInfo);
                    }
                }
            }
            else
            {
                mSprites["Highlight"].enabled = false;
                mLabels["Name"].color = COLOR_CARD.GetQualityColor(mCardInfo.Quality, mCardInfo.IsJewel);
                mLabels["Level"].color = COLOR_CARD.GetQualityColor(mCardInfo.Quality, mCardInfo.IsJewel);
                mLabels["Score"].color = new Color(0.828f, 0.702f, 0.596f);
                mLabels["Type"].color = new Color(0.828f, 0.702f, 0.596f);
                if (!IsSellMode()) 
                {
                    Panel_ItemOperation panelOp = UI.GetPanel<Panel_ItemOperation>();
                    panelOp.DeleteSellItem(mCardInfo);
                }
            }
        }
    }

    /// <summary>
    /// Same as assigning enable to the toggle value.
    /// </summary>
    public void OnSetHighLight(bool enable)
    {
        if (enable)
        {
            myTog.value = true;
        }
        else
        {
            myTog.value = false;
        }
    }


    /// <summary>
    /// In NGUI, group 0 means the toggle belongs to no radio group, so several rows can be checked
    /// at once. Passing false puts the row back into group 2, where only one row in the group stays
    /// checked.
    /// </summary>
    public void SetSellMode(bool enable)
    {
        if (enable)
        {
            myTog.group = 0;
        }
        else
        {
            myTog.group = NormalGroupID;
        }
    }
    /// <summary>
    /// The type label shows the baptize text followed by the number of entries in baptizeList.
    /// </summary>
    public void InitForEquipBaptize(Share.CardInfo cardInfo, bool redEvent = false)
    {
        Rest(cardInfo);
        mLabels["Type"].enabled = true;
        mLabels["Type"].text = TEXT.LABEL("BaptizeScore") + cardInfo.baptizeList.Count;
        mLabels["Type"].transform.localPosition = new Vector3(-59.8f, -20, 0);
        mLabels["Name"].transform.localPosition = new Vector3(-59.8f, 18, 0);
        mMode = Mode.Baptize;
    }
}
