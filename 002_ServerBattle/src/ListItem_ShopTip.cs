/*
 * A tip about timed-out goods that hides itself after During seconds, 5 by default. Showing it,
 * through SetParam or on enable, formats the GoodsTimeoutTip message with Param and restarts the
 * timer. Update hides the tip once more than During seconds have passed. Clicking it hides the tip
 * and opens the shop on the time-limit tab.
 */
using UnityEngine;
using System;

public class ListItem_ShopTip : MonoBehaviour {

    public string Param;

    public float During = 5f;

    private UISprite mBG;

    private UILabel mLabel;

    private DateTime mStartTime;

    void Awake()
    {
        mBG = transform.FindChild("BG").GetComponent<UISprite>();
        mLabel = transform.FindChild("Label").GetComponent<UILabel>();
        UIEventListener.Get(mBG.gameObject).onClick = OnBGClick;
    }

    void OnEnable()
    {
        mLabel.text = string.Format(TEXT.MESSAGE("GoodsTimeoutTip"), Param);
        mStartTime = DateTime.Now;
    }

    void Update()
    {
        // The check uses strict greater-than on wall-clock time, so with During = 5 the tip hides
        // on the first frame more than 5 seconds after the start.
        if ((DateTime.Now - mStartTime).TotalSeconds > During)
        {
            this.gameObject.SetActive(false);
        }
    }

    public void SetParam(string param)
    {
        Param = param;
        // The label may still be null if Awake has not run, because the object was never active.
        if (mLabel == null)
        {
            mLabel = transform.FindChild("Label").GetComponent<UILabel>();
        }
        mLabel.text = string.Format(TEXT.MESSAGE("GoodsTimeoutTip"), param);
        mStartTime = DateTime.Now;
        // If the object was inactive, activating it runs Awake first when needed and then
        // OnEnable. OnEnable writes the same text again and restarts the timer.
        this.gameObject.SetActive(true);
    }

    public void OnBGClick(GameObject obj)
    {
        this.gameObject.SetActive(false);
        Panel_ShopSystem tPanel = UI.GetPanel<Panel_ShopSystem>();
        tPanel.Init((int)SHOP_TYPE.TIME_LIMIT);
        tPanel.SetVisible(true);
    }
}
