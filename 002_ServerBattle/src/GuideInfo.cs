/*
 * Holds the parsed form of one guide: its trigger rules, read from a condition string, and the
 * ordered list of steps that GuideManager walks through. TriggerInfo uses -1 to mean "no
 * requirement". GuideInfo fills it in its constructor, and GuideManager hands that same object to
 * every step of the guide. EventListener records which callback key a step listens on and whether
 * its pass check has already run.
 */
using System.Collections.Generic;
using DataProperty;
using System;
using UnityEngine;

public class TriggerInfo
{
    public GuideManager.TriggerType Type;

    public int LevelReq;
    public int TaskReq;
    public int StartType;

    /// <summary>
    /// Every requirement starts at -1, which CheckGuideTrigger treats as "no requirement";
    /// StartType 0 means the start condition has been met.
    /// </summary>
    public TriggerInfo()
    {
        LevelReq = -1;
        TaskReq = -1;
        StartType = -1;
    }
}

public class GuideInfo
{
    public int CurStepIndex;
    public GuideStepInfo CurStep;
    public string Type;
    public int ID;
    public int NextID;
    public int XmlID;
    public Data DataInfo;

    public TriggerInfo Trigger = new TriggerInfo();

    List<GuideStepInfo> mStepList = new List<GuideStepInfo>();

    public GuideInfo(int id, string type,int nextID, Data info)
    {
        ID = id;

        Type = type;

        NextID = nextID;

        DataInfo = info;

        ParseTriggerCondition(type);
    }

    /// <summary>
    /// Reads pipe-separated key:value pairs, e.g. "level:10|quest:2001" gives LevelReq 10 and
    /// TaskReq 2001, with StartType left at -1. Unknown keys are ignored, and each pair needs a
    /// value after the colon, since data[1] is read unconditionally.
    /// </summary>
    void ParseTriggerCondition(string str)
    {
        string[] temp = str.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

        Trigger = new TriggerInfo();

        foreach (string item in temp)
        {
            string[] data = item.Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);

            if (data[0] == "level")
            {
                Trigger.LevelReq = ZALVEROUtil.ToInt(data[1]);
            }
            else if (data[0] == "quest")
            {
                Trigger.TaskReq = ZALVEROUtil.ToInt(data[1]);
            }
            else if (data[0] == "starttype")
            {
                Trigger.StartType = ZALVEROUtil.ToInt(data[1]);
            }
        }
    }

    /// <summary>
    /// Out-of-range indexes are ignored. Otherwise the step is reset before use and its XmlID is
    /// published as GuideManager.CurGuideID.
    /// </summary>
    public void UpdateStepInfo(int index)
    {
        if (index < 0 || index >= mStepList.Count) return;

        CurStep = mStepList[index];
        CurStep.Reset();
        CurStepIndex = index;
        Singleton<GuideManager>.inst.CurGuideID = CurStep.XmlID;
    }

    public int GetSetpCount()
    {
        return mStepList.Count;
    }

    public GuideStepInfo GetGuideStep(int index)
    {
        if (index < 0 || index >= mStepList.Count) return null;

        return mStepList[index];
    }

    public void AddStep(GuideStepInfo info)
    {
        mStepList.Add(info);
    }
}

public class EventListener
{
    public string EventType = string.Empty;
    public string PassKey = string.Empty;
    public string StartKey = string.Empty;
    public string DoneKey = string.Empty;
    public string BackKey = string.Empty;
    public int BackStep;
    /// <summary>
    /// Set once a pass listener's callback has run, so CheckGuidePass calls it at most once per
    /// listener.
    /// </summary>
    public bool PassChecked = false;
}
