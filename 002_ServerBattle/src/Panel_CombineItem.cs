/*
 * A quantity picker whose count runs from 1 up to the maximum passed to init, which also stores
 * the callback that receives the final choice. OnOpen resets the count to 1, and the reduce, add
 * and max buttons change it and refresh the "CombineNum" label. The confirm button hands the count
 * to the callback, then unregisters the panel from UI and destroys its GameObject. A mask click
 * only hides the panel.
 */
using System;
using System.Collections.Generic;
using Util;
using UnityEngine;
using static NET;


public class Panel_CombineItem : IPanel
{
    /// <summary>
    /// Filled in OnAwake; every key used below must be present, or the Dictionary indexer throws
    /// KeyNotFoundException.
    /// </summary>
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    public Action OnUseSuccess;
    public ConfirmNumDelegate ConfirmNum;

    protected override void OnAwake()
    {
        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);

        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnClickMask;
        UIEventListener.Get(mSprites["Reduce"].gameObject).onClick = OnClickReduce;
        UIEventListener.Get(mSprites["Add"].gameObject).onClick = OnClickAdd;
        UIEventListener.Get(mSprites["MaxBtn"].gameObject).onClick = OnClickMax;
        UIEventListener.Get(mSprites["CombineBtn"].gameObject).onClick = OnClickUseSure;
    }

    /// <summary>
    /// mUseNum is the count being chosen and starts at 1 on each open; mMaxNum is its upper bound,
    /// set by init.
    /// </summary>
    int mUseNum = 0;
    int mMaxNum = 0;
    /// <summary>
    /// Call this before the confirm button is pressed, because OnClickUseSure invokes ConfirmNum
    /// directly.
    /// </summary>
    public void init(int item,ConfirmNumDelegate callback)
    {
        mMaxNum = item;
        ConfirmNum = callback;
    }

    protected override void OnOpen()
    {
        mUseNum = 1;
        UpdateNum();
    }
    public void OnClickMask(GameObject go)
    {
        SetVisible(false, false, false);
    }

    void UpdateNum()
    {
        mLabels["CombineNum"].text = mUseNum.ToString();
    }

    void OnClickReduce(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1, false);
        // The count never drops below 1: at 1, Reduce leaves it at 1.
        if (mUseNum > 1)
            mUseNum--;
        UpdateNum();
    }

    void OnClickAdd(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1, false);
        // The count never passes mMaxNum: with a maximum of 5 and a count of 5, Add leaves it at
        // 5.
        if (mUseNum < mMaxNum)
            mUseNum++;
        UpdateNum();
    }

    void OnClickMax(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1, false);
        mUseNum = mMaxNum;
        UpdateNum();
    }

    void OnClickUseSure(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1, false);
        // The callback runs first, while the panel still exists; the panel is unregistered and
        // then destroyed.
        ConfirmNum(mUseNum);
        UI.RemovePanel<Panel_CombineItem>(this);
        UnityEngine.GameObject.Destroy(gameObject);
    }

    public delegate void ConfirmNumDelegate(int num);
}
