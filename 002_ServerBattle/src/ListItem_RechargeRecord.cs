/*
 * Shows one recharge record as a list row. Awake collects the child labels and sprites by name and
 * hooks the click on the "Btn" sprite. InitWidget fills the status, cost, ID and time labels from
 * a record and stores an optional remove callback. A click then hands the stored record back to
 * that callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ListItem_RechargeRecord : MonoBehaviour
{

    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    RechargeRecord mRecord;
    Action<RechargeRecord> mRemoveEvent;

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnRemoveClick;
    }

    public void InitWidget(RechargeRecord record, Action<RechargeRecord> remove = null)
    {
        mRecord = record;
        // If the state is not one of these three, the Status label keeps whatever text it already
        // had.
        if (mRecord.StateInfo == RechargeRecord.State.PROCESSING)
        {
            mLabels["Status"].text = string.Format(TEXT.LABEL("RecordStatus"), TEXT.LABEL("RecordProcess"));
        }
        else if (mRecord.StateInfo == RechargeRecord.State.SUCCESS)
        {
            mLabels["Status"].text = string.Format(TEXT.LABEL("RecordStatus"), TEXT.LABEL("RecordSuccess"));
        }
        else if (mRecord.StateInfo == RechargeRecord.State.FAILED)
        {
            mLabels["Status"].text = string.Format(TEXT.LABEL("RecordStatus"), TEXT.LABEL("RecordFailed"));
        }
        mLabels["Cost"].text = string.Format(TEXT.LABEL("RechargeValue"), mRecord.Cost);
        mLabels["Id"].text = string.Format(TEXT.LABEL("RechargeID"), mRecord.ID);
        // The time is shown with a 24-hour clock, in year-month-day order.
        mLabels["Time"].text = string.Format(TEXT.LABEL("RechargeTime"), mRecord.Time.ToString("yyyy-MM-dd HH:mm:ss"));

        mRemoveEvent = remove;
    }

    void OnRemoveClick(GameObject obj)
    {

        // When no callback was passed, or InitWidget has not run yet, the click does nothing.
        if (mRemoveEvent != null)
        {
            mRemoveEvent(mRecord);
        }
    }
}
