// Stands for NGUI's EventDelegate: a callback kept in a list (a toggle's onChange, a tween's
// onFinished...); Execute calls every callback of a list. One set in a prefab names its target
// script and method (copied with the prefab, the target pointing at the copy's script).
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [NonSerialized]
    private Callback mCallback;
    [SerializeField]
    private MonoBehaviour mTarget;
    [SerializeField]
    private string mMethodName;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public bool Execute()
    {
        if (mCallback == null && mTarget != null && mMethodName != null)
        {
            mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, mMethodName);
        }
        if (mCallback == null)
        {
            return false;
        }
        mCallback();
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate del in list.ToArray())
        {
            if (del != null)
            {
                del.Execute();
            }
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        foreach (EventDelegate del in list)
        {
            if (del != null && del.mCallback == callback)
            {
                return del;
            }
        }
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list != null && ev != null && !list.Contains(ev))
        {
            list.Add(ev);
        }
    }
}
