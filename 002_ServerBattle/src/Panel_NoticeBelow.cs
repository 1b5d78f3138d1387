/*
 * Shows queued notices in a fixed bar near the top of the screen, one at a time, each for its own
 * duration. Update moves NoticeManager's BelowQue into a local list and acts on its head by
 * status: None runs InitPos, which sets the text, camp sprite and start time; Process runs
 * CheckHide, which sets Done once duration seconds have passed; Done hides the widget and removes
 * the notice. The panel hides when the list is empty and it is visible.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class Panel_NoticeBelow : IPanel
{
    private FrontCustomLabel mLabel;
    private Transform mWidget;
    private UISprite mCamp;
    private UISprite mBG;
    private Dictionary<string, Vector3> icoPosList = new Dictionary<string, Vector3>();
    private List<NoticeInfo> noticeList = new List<NoticeInfo>();
    private NoticeInfo curNotice;
    /// <summary>
    /// Set in InitPos when a notice is first shown; CheckHide measures the elapsed display time
    /// from it.
    /// </summary>
    private DateTime mLastTime;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_NoticeBelow>(this);
        mWidget = this.transform.FindChild("Widget");
        mLabel = mWidget.FindChild("Label_Content").GetComponent<FrontCustomLabel>();
        mCamp = mWidget.FindChild("Sprite_Camp").GetComponent<UISprite>();
        mBG = this.transform.FindChild("Sprite_BG").GetComponent<UISprite>();

        SetShowPosition(new Vector2(0, IPanel.GetTop(UI.GetRootPanel()).y - 140));
    }

    void Update()
    {
        while (NoticeManager.Inst.BelowQue.Count > 0)
        {
            NoticeInfo notice = NoticeManager.Inst.BelowQue.Dequeue();
            noticeList.Add(notice);
        }

        if (noticeList.Count > 0)
        {
            curNotice = noticeList[0];
            //播放完毕 删除
            if (curNotice.status == NoticeInfo.State.Done)
            {
                mWidget.gameObject.SetActive(false);
                noticeList.RemoveAt(0);
            }
            //未开始 初始化播放条
            else if (curNotice.status == NoticeInfo.State.None) 
                InitPos();
            //播放中 
            else if (curNotice.status == NoticeInfo.State.Process) 
                CheckHide();
        }
        else if (IsVisible())
        {
            SetVisible(false, false);
        }
    }

    void InitPos()
    {
        mWidget.gameObject.SetActive(true);
        mLastTime = DateTime.Now;
        string content = curNotice.text;
        string space = "       ";
        // Only the first marker found, checked in the order M00, M01, M02, is handled, and only
        // that marker is replaced. If none is present, the camp sprite keeps whatever name it had
        // before.
        if (curNotice.text.Contains("%M00"))
        {
            mCamp.spriteName = string.Empty;
            content = content.Replace("%M00", string.Empty);
            
        }
        else if (curNotice.text.Contains("%M01"))
        {
            mCamp.spriteName = "camp1";
            // Seven spaces leave room in the text for the camp sprite set just above.
            content = content.Replace("%M01", space);
        }
        else if (curNotice.text.Contains("%M02"))
        {
            mCamp.spriteName = "camp2";
            content = content.Replace("%M02", space);
        }
        mLabel.text = content;
        curNotice.status = NoticeInfo.State.Process;
    }

    void CheckHide()
    {
        // With a duration of 5, the notice is marked Done on the first Update after more than 5
        // seconds have passed.
        if ((DateTime.Now - mLastTime).TotalSeconds > curNotice.duration)
        {
            curNotice.status = NoticeInfo.State.Done;
        }
    }
}
