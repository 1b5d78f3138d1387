// Stands for NGUI's UIToggle: an on/off control. Setting value to a new state turns the other
// toggles of the same group (group != 0) off when it turns on, then calls onChange with
// UIToggle.current set to the toggle; a click flips it (a grouped toggle that can't be left
// with none on stays on). Until code sets value, Start takes startsActive.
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
    private bool mSetByCode;

    public bool value
    {
        get { return mIsActive; }
        set
        {
            mSetByCode = true;
            Set(value);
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
        if (!mSetByCode)
        {
            mIsActive = startsActive;
        }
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
        if (mIsActive && group != 0 && !optionCanBeNone)
        {
            return;
        }
        value = !mIsActive;
    }

    private void Set(bool state)
    {
        if (mIsActive == state)
        {
            return;
        }
        if (state && group != 0)
        {
            foreach (UIToggle other in list.ToArray())
            {
                if (other != this && other.group == group && other.mIsActive)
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
