/*
 * Shows a locked item's details with a live countdown to its unlock time, offering UseBtn to use
 * it or UseImm to pay diamonds and use it early. OnAwake registers the panel and wires both click
 * handlers once. Init fills the widgets, plays a click sound and shifts the panel by an offset
 * built from the Bg size and half the UIRoot manual height. Every frame Update first closes on a
 * left click away from both buttons. It then recomputes the remaining time from the synced clock
 * and switches buttons, cost and time text. Update reads mCardInfo, so Init has to run before the
 * panel becomes active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Share;
using Message.Server.Game.Protocol.ZC;
using static NET;

public class Panel_ItemUnlock : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
	private CardInfo mCardInfo;

    private UIRoot uiroot;

    public void Init(CardInfo card, Vector2 dir)
    {
        mCardInfo = card;

        SOUND.PlaySound(SOUND_PATH.BtnClick6, false, null);
        uiroot = NGUITools.FindInParents<UIRoot>(gameObject);

        mLabels["Name"].text = mCardInfo.Name;
        mLabels["Type"].text = mCardInfo.TypeName;
        mLabels["Level"].text = "Lv" + mCardInfo.levelLimit;
        // The level text turns PaleRedColor when the player is below the requirement, e.g. level 9
        // against a limit of 10, otherwise white.
        mLabels["Level"].color = PLAYER.CurrentActorInfo.level < mCardInfo.levelLimit ? COLOR.PaleRedColor : Color.white;
        mLabels["SpecialDes"].text = mCardInfo.SpecDescribe;
        mLabels["Detail"].text = mCardInfo.ItemDescription;

        UI.UpdateItemIconSprite(mSprites["Icon"], mCardInfo.AtlasName, mCardInfo.IconName);

        UpdateBg(mCardInfo);
        NameColor(mCardInfo);

        Vector3 vec = mLabels["Detail"].transform.localPosition;
        Vector2 size = new Vector2(mSprites["Bg"].width, mSprites["Bg"].height);
        Vector3 offset = GetScrConstraintOffset(dir, uiroot.manualHeight * 0.5f, transform, size);

        // The offset is added to the current local position, so it moves the panel relative to
        // where it already sits rather than placing it absolutely.
        this.transform.localPosition += offset;
    }

    void UpdateBg(CardInfo info)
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

	protected override void OnAwake()
	{
		UI.AddPanel<Panel_ItemUnlock>(this);
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);
		UIEventListener.Get(mSprites["UseImm"].gameObject).onClick = OnImmClick;
		UIEventListener.Get(mSprites["UseBtn"].gameObject).onClick = OnUseClick;
	}

    void OnUseClick(GameObject obj)
    {
		mCardInfo.Use(1);
		SetVisible(false, false, false);
    }

    void OnImmClick(GameObject obj)
    {
		DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();
		DateTime finish = mCardInfo.TotalUnlockTime;
		TimeSpan ts = finish - now;

		// The cost is taken from the remaining seconds truncated to an int; with too few diamonds
		// a pay prompt is shown and the item is not used.
		if (PLAYER.Currrencise[CurrenciesType.Diamond] < mCardInfo.GetUnlockCost((int)ts.TotalSeconds))
		{
			UI.MessageBox_YesNo(TEXT.MESSAGE("NOTENOUGH_DIAMOND"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, "UI_Overstory");
			return;
		}

		// While time remains the panel stays open after the use request; once the unlock time has
		// passed it is hidden as well.
		if (ts.TotalSeconds > 0.0f)
		{
			mCardInfo.Use(1);
		}
		else
		{
		    mCardInfo.Use(1);
			SetVisible(false, false, false);
		}
    }

    void MsgBoxCallback(bool isYes)
    {
        if (isYes)
        {
            PLAYER.PackBuy(UI.GetPanel<Panel_PackageNew>().OnPackBuy);
        }
    }

    void MsgBoxCallback1(bool isYes)
    {
        if (isYes)
        {
            if (PLAYER.Currrencise[CurrenciesType.Diamond] < PLAYER.NeedDiamond)
                UI.MessageBox_YesNo(TEXT.MESSAGE("NOTENOUGH_DIAMOND"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, "UI_Overstory");
            else
            {
                PLAYER.PackBuy(UI.GetPanel<Panel_PackageNew>().OnPackBuy);
            }
        }
    }

	private void OnUse(PKS_ZC_ITEM_USE msg)
	{
		if (msg.Result == PKS_ZC_ITEM_USE.RESULT.SUCCESS)
		{
			Close();
			var panel = UI.GetPanel<Panel_PackageNew>();
			panel.Invalidate();
		}
		else if (msg.Result == PKS_ZC_ITEM_USE.RESULT.FAILED_LEVELLIMIT)
		{
		    string ss = string.Format(TEXT.MESSAGE("PackageItemUse"), mCardInfo.levelLimit);

			UI.FloatingBox(ss, GetComponent<UIPanel>().depth + 2, Color.white);
		}
	}

	private void NameColor(CardInfo info)
	{
		string tiptitle = COLOR_CARD.GetQualityTipTitle(info.Quality, info.IsJewel);
		mSprites["tiptitle"].spriteName = tiptitle;
	}

    void Close()
    {
        SetVisible(false, false, false);
    }

	void Update()
    {
        if (HoveredBtns() && Input.GetMouseButtonDown(0))
        {
            Close();
        } 

		DateTime now = Singleton<RefreshTimer>.inst.GetSyncTime();
		DateTime finish = mCardInfo.TotalUnlockTime;
		TimeSpan ts = finish - now;
        // These are TimeSpan components, not totals: 1 day 2h 3m 4s shows the day format with 1,
        // 2, 3, while 5h 6m 7s shows the hour format with 5, 6, 7.
        int _days = ts.Days;
        int _hours = ts.Hours;
        int _minutes = ts.Minutes;
        int _seconds = ts.Seconds;
        // With NeedCostDiamond, UseImm replaces UseBtn until the finish time; without it, UseBtn
        // stays visible but grey and unclickable until then.
        if (mCardInfo.NeedCostDiamond)
        {
            if (now >= finish)
            {
                _seconds = _minutes = _hours = 0;
                // Visibility is only changed when it differs, so after the switch the per-frame
                // check leaves the objects untouched.
                if (!mSprites["UseBtn"].gameObject.activeSelf)
                {
                    mSprites["UseBtn"].gameObject.SetActive(true);
                }
                if (mSprites["UseImm"].gameObject.activeSelf)
                {
                    mSprites["UseImm"].gameObject.SetActive(false);
                }
                mLabels["Time"].text = string.Empty;

                mSprites["UseBtn"].spriteName = "tip_btn_green";
                mSprites["UseBtn"].collider.enabled = true;
                mLabels["Use"].effectColor = new Color(0.45098039215f, 0.30980392156f, 0.15686274509f);
            }
            else
            {
                mSprites["UseImm"].gameObject.SetActive(true);
                mSprites["UseBtn"].gameObject.SetActive(false);

                // The cost label is rebuilt every frame from the remaining seconds, so it follows
                // the countdown.
                mLabels["UseImm"].text = string.Format(TEXT.LABEL("ItemUnlockCost"), mCardInfo.GetUnlockCost((int)ts.TotalSeconds));
                if (_days >= 1)
                {
					mLabels["Time"].text = string.Format(TEXT.LABEL("ItemUnlockDayTime"), _days, _hours, _minutes);
                }
                else
                {
					mLabels["Time"].text = string.Format(TEXT.LABEL("ItemUnlockTime"), _hours, _minutes, _seconds);
                }
            }
        }
        else
        {
            if (!mSprites["UseBtn"].gameObject.activeSelf)
            {
                mSprites["UseBtn"].gameObject.SetActive(true);
            }
            if (mSprites["UseImm"].gameObject.activeSelf)
            {
                mSprites["UseImm"].gameObject.SetActive(false);
            }
            if (now >= finish)
            {
				_seconds = _minutes = _hours = 0;
                mSprites["UseBtn"].spriteName = "tip_btn_green";
                mSprites["UseBtn"].collider.enabled = true;
                mLabels["Use"].effectColor = new Color(0.45098039215f, 0.30980392156f, 0.15686274509f);
                mLabels["Time"].text = string.Empty;
            }
            else
            {
                mSprites["UseBtn"].spriteName = "btn_new_gray";
                // Disabling the collider stops the grey button from receiving clicks until the
                // finish time is reached.
                mSprites["UseBtn"].collider.enabled = false;
                mLabels["Use"].effectColor = new Color(0.45098039215f, 0.30980392156f, 0.15686274509f);
                if (_days >= 1)
                {
					mLabels["Time"].text = string.Format(TEXT.LABEL("ItemUnlockDayTime"), _days, _hours, _minutes);
                }
                else
                {
					mLabels["Time"].text = string.Format(TEXT.LABEL("ItemUnlockTime"), _hours, _minutes, _seconds);
                }
            }
        }
    }

	private bool HoveredBtns()
	{
		// Returns true unless the pointer is over UseBtn or UseImm, including when nothing is
		// hovered, which is what lets Update close on an outside click.
		if (UICamera.hoveredObject == mSprites["UseBtn"].gameObject || UICamera.hoveredObject == mSprites["UseImm"].gameObject)
		{
			return false;
		}
		return true;
	}
}
