/*
 * Shows a card's name, type, level requirement, special and detail text, icon, quality title and
 * edge sprite in a popup placed by a Mode. Init must be called before the panel opens: it stores
 * the card, mode, material flag and previous panel, and records the Bg sprite's starting height.
 * OnOpen fills the widgets, then stacks Detail below SpecialDes and Line2 and grows Bg to fit both
 * texts. Close puts both heights back. A left click anywhere off the btns grid closes the panel,
 * and GetWay hands the card's drop info to the material panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Share;
using Message.Server.Game.Protocol.ZC;
using static NET;

/// <summary>
/// 装备道具的细节信息
/// </summary>
public class Panel_ItemSimpleDetail : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
	private int originHeight;

    private CardInfo mCardInfo;

	private UIGrid mBtns;
    private bool mEnableMaterial;
    private IPanel mPrevPanel;

	public enum Mode
	{
	    Up,
	    Down,
        Center
	}

	public Vector2 DownOffset;
	public Vector2 UpOffset;

	private Mode mMode = Mode.Down;

    public void Init(CardInfo card, Mode mode, bool showGetMaterial = false, IPanel prevPanel = null)
    {
		mMode = mode;
        mCardInfo = card;
		// Init reads mSprites, so it relies on OnAwake having filled the dictionary first; the
		// height saved here is what Close restores after OnOpen grows Bg.
		originHeight = mSprites["Bg"].height;
        mEnableMaterial = showGetMaterial;
        mPrevPanel = prevPanel;
    }

    protected override void OnAwake()
    {
		UI.AddPanel<Panel_ItemSimpleDetail>(this);
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);
		mBtns = transform.Find("btns").GetComponent<UIGrid>();
    }

	void SetPosOffset()
	{
		if (mMode == Mode.Down)
		{
			transform.localPosition = DownOffset;
		}
		else if (mMode == Mode.Up)
		{
			transform.localPosition = UpOffset;
		}
		else if (mMode == Mode.Center)
		{
			transform.localPosition = Vector3.zero;
		}
	}

    protected override void OnOpen()
    {
		SetPosOffset();
        mLabels["Name"].text = mCardInfo.Name;
		mLabels["Type"].text = mCardInfo.TypeName;
        mLabels["Level"].text = "Lv" + mCardInfo.levelLimit;
		mLabels["SpecialDes"].text = mCardInfo.SpecDescribe;
        // The backing sprite follows the label's height plus 17, e.g. a 40-high label gives a
        // 57-high sprite; Close sets it back to 20.
        int length=mLabels["SpecialDes"].height;
		mSprites["SpecialDesS"].height=length+17;
        mLabels["Detail"].text = mCardInfo.ItemDescription;

        UI.UpdateItemIconSprite(mSprites["Icon"], mCardInfo.AtlasName, mCardInfo.IconName);

        string tiptitle = COLOR_CARD.GetQualityTipTitle(mCardInfo.Quality, mCardInfo.IsJewel);
		mSprites["tiptitle"].spriteName = tiptitle;
        UpdateBg(mCardInfo);

        Vector3 vec = mLabels["Detail"].transform.localPosition;
        {
            Vector3 des = mLabels["SpecialDes"].transform.localPosition;            
            // Detail sits below the bottom of SpecialDes, the Line2 height and a 15 gap, e.g.
            // des.y -100, height 40, Line2 2 gives -157.
            vec.y = des.y - mLabels["SpecialDes"].height - mSprites["Line2"].height-15;
            mLabels["Detail"].transform.localPosition = vec;
            vec = mSprites["Line2"].transform.localPosition;
            // Line2 goes directly under SpecialDes without the 15 gap, so it lies between the two
            // texts.
            vec.y = mLabels["SpecialDes"].transform.localPosition.y - mLabels["SpecialDes"].height - mSprites["Line2"].height;
            mSprites["Line2"].transform.localPosition = vec;
			// Bg grows from its current height by both text heights plus 60, e.g. 30 + 40 + 60 =
			// 130 more; Close resets it to originHeight.
			mSprites["Bg"].height += (mLabels["Detail"].height + mLabels["SpecialDes"].height + 60);
            if (mEnableMaterial)
            {
                mSprites["GetWay"].gameObject.SetActive(true);
                UIEventListener.Get(mSprites["GetWay"].gameObject).onClick = ClickGetWay;
            }
            else
            {
                mSprites["GetWay"].gameObject.SetActive(false);
                // The handler is cleared as well as hidden, so a card opened without the material
                // option leaves no stale callback from an earlier open.
                UIEventListener.Get(mSprites["GetWay"].gameObject).onClick = null;
            }

            mBtns.Reposition();
        }
    }
    
    private void Close()
    {
		mSprites["Bg"].height = originHeight;
		mSprites["SpecialDesS"].height = 20;
        SetVisible(false, false, false);
    }

    private void ClickGetWay(GameObject go)
    {
        Panel_GetMaterialNew getMatPanel = UI.GetPanel<Panel_GetMaterialNew>();
        // The material panel receives the same previous panel this one was given in Init.
        getMatPanel.prevPanel = mPrevPanel;
        getMatPanel.Init(mCardInfo.dropInfo);
        getMatPanel.SetVisible(true, false, false);
        Close();
    }

    void UpdateBg(CardInfo info)
    {
        if (info == null)
        {
			mSprites["IconBg"].spriteName ="white";
        }
        else
        {
            PLAYER.UpdateItemEdge(mSprites["IconBg"], info);
        }
    }

	protected override void OnUpdate()
	{
		// HoveredBtns is true when the hovered object is not a child of mBtns, so a click outside
		// the buttons closes the panel and clicks on them are left to their own handlers.
		if (HoveredBtns() && Input.GetMouseButtonDown(0))
		{
			Close();
		}
	}

	private bool HoveredBtns()
	{
		foreach (Transform child in mBtns.transform)
		{
			if (child.gameObject == UICamera.hoveredObject)
			{
				return false;
			}
		}
		return true;
	}
}
