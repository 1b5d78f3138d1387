/*
 * Lets the player choose how many of one stacked item to use, from 1 up to its pile size, and
 * sends the use request. The caller sets Item, and optionally OnUseSuccess, before opening. On
 * success the package panel is refreshed, this panel hides and OnUseSuccess runs. On failure a
 * floating message appears and the panel stays open.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 通用面板使用道具面板
/// </summary>
public class Panel_UseItem : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    /// <summary>
    /// Runs after a successful use, once this panel is hidden; it may be left null.
    /// </summary>
    public Action OnUseSuccess;
    public Share.CardInfo Item;

    private int mMaxNum = 0;
    private int mUseNum = 1;

    protected override void OnAwake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnClickMask;
        UIEventListener.Get(mSprites["Reduce"].gameObject).onClick = OnClickReduce;
        UIEventListener.Get(mSprites["Add"].gameObject).onClick = OnClickAdd;
        UIEventListener.Get(mSprites["MaxBtn"].gameObject).onClick = OnClickMax;
        UIEventListener.Get(mSprites["UseBtn"].gameObject).onClick = OnClickUseSure;
    }

    /// <summary>
    /// The count starts at the full stack: a pile of 5 shows "5/5", and pressing Reduce twice then
    /// gives "3/5".
    /// </summary>
    protected override void OnOpen()
    {
        mUseNum = Item.pileNum;
        mMaxNum = Item.pileNum;
        mLabels["name"].text = Item.Name;
        UpdateNum();
    }

    public void OnClickMask(GameObject go)
    {
        SetVisible(false, false, false);
    }

    void UpdateNum()
    {
        mLabels["UseNum"].text = mUseNum + "/" + mMaxNum;
    }

    void OnClickReduce(GameObject go)
    {
        // The count never drops below 1.
        if (mUseNum > 1)
        {
            mUseNum -= 1;
        }
       
        UpdateNum();
    }

    void OnClickAdd(GameObject go)
    {
        if (mUseNum < Item.pileNum)
        {
            mUseNum += 1;
        }
        UpdateNum();
    }

    void OnClickMax(GameObject go)
    {
        mUseNum = Item.pileNum;
        UpdateNum();
    }

    /// <summary>
    /// Sends the chosen count; the panel stays open until OnUse reports the result.
    /// </summary>
    void OnClickUseSure(GameObject go)
    {
        //使用不只是消耗品
        Item.Use(mUseNum, OnUse);
    }

    void OnUse(Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_USE msg)
    {
        if (msg.Result == Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_USE.RESULT.SUCCESS)
        {
            Panel_PackageNew panel = UI.GetPanel<Panel_PackageNew>();
            panel.Invalidate();

            SetVisible(false, false, false);

            if (null != OnUseSuccess)
            {
                OnUseSuccess();
            }
        }
        else if (msg.Result == Message.Server.Game.Protocol.ZC.PKS_ZC_ITEM_USE.RESULT.FAILED_LEVELLIMIT)
        {
            string str = string.Format(TEXT.MESSAGE("PackageItemUse"), Item.levelLimit);
            UI.FloatingBox(str, this.GetComponent<UIPanel>().depth + 2, Color.white, 400, "UI_Overstroy");
        }
        else
        {
            UI.FloatingBox("Use Failed ");
        }
    }
}
