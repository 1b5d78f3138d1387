// Stands for NGUI's UIToggle: an on/off control. Until the toggle has started, setting value only
// sets the state it starts in (startsActive), with no event; Start applies that state and calls
// onChange. Once started, setting value to a new state turns the other toggles of the same group
// (group != 0) off when it turns on, then calls onChange with UIToggle.current set to the toggle;
// a click flips it (a grouped toggle that can't be left with none on stays on).
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    public static UIToggle current;

    private static readonly List<UIToggle> list = new List<UIToggle>();

    public int group;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool mIsActive;
    private bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted)
            {
                startsActive = value;
            }
            else
            {
                Set(value);
            }
        }
    }

    private void Awake()
    {
        if (!list.Contains(this))
        {
            list.Add(this);
        }
    }

    private void Start()
    {
        if (mStarted)
        {
            return;
        }
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    private void OnDestroy()
    {
        list.Remove(this);
    }

    private void OnClick()
    {
        if (!enabled)
        {
            return;
        }
        if (value && group != 0 && !optionCanBeNone)
        {
            return;
        }
        value = !value;
    }

    private void Set(bool state)
    {
        if (!mStarted)
        {
            startsActive = state;
            return;
        }
        if (mIsActive == state)
        {
            return;
        }
        if (state && group != 0)
        {
            foreach (UIToggle other in list.ToArray())
            {
                if (other != this && other.group == group && other.value)
                {
                    other.Set(false);
                }
            }
        }
        mIsActive = state;
        UIToggle before = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = before;
    }
}
