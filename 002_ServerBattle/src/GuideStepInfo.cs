/*
 * Holds the data and runtime state for one guide step. The constructor parses the '|'-separated
 * key strings and the ':'-separated operation paths, then calls Reset so the step starts with
 * nothing spawned. SetEventListener turns paired event and type strings into EventListener entries
 * and registers some of them with GuideManager. The SetOPItems variants resolve each operation
 * path from the first UIRoot into OperationItem. Reset destroys spawned objects and clears per-run
 * flags but keeps the listeners, so the operation items must be resolved again after each Reset.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GuideStepInfo
{
	public int XmlID;
	public int Index;
	public string Key;
	public List<string> Keys;
	public string Effect1;
	public float Delay1;
	public string Effect2;
	public float Delay2;
	public bool NeedMask;
	public int MaskMode;
	public bool MaskCreated;
	public bool BackToBegin;
	public float DelayTip;
	public float OperationDelay;
	public float MaskDelay;
	public string TipID;
	public TriggerInfo Trigger;
	public bool Eff1Created;
	public bool Eff2Created;
	public bool TipCreated;
	public float During;
	/// <summary>
	/// Starts at (-1,-1,-1), and Reset leaves it unchanged.
	/// </summary>
	public Vector3 StablePos = new Vector3(-1, -1, -1);
    public float OperationStableTime;
	/// <summary>
	/// Reset keeps these entries and only clears their PassChecked flags, even though it sets
	/// EventAdded back to false.
	/// </summary>
	public List<EventListener> Listener = new List<EventListener>();
	public List<GameObject> OperationItem = new List<GameObject>();
	public List<Transform> SavedParent = new List<Transform>();
	public List<List<string>> OperationKeys;
	public List<string> TipKey;
	public float Start;

	public GameObject Eff1;
	public GameObject Eff2;
	public GameObject Tip;
	public string EventKey;
	public string EventType;
    public bool EventAdded;
    public bool OpItemSet;

    public AudioClip Sound;
    public bool SoundCreated;
    public float SoundDelay;
    public string SoundPath;

    public float SoundDelayEnd;
    public string SoundPathEnd;

	public GuideStepInfo(int xmlID, int index, string eventKey, string eventType, string key, string effect1, float delay1, string effect2,
						float delay2, bool mask, bool backToBegin, float tipDelay, string tipID, string operationKey, string tipKey, int maskMode,
                        float operationDelay, float soundDelay, string soundPath, float soundDelay_end, string soundPath_end, float maskDelay)
	{
		XmlID = xmlID;
		Index = index;

        Key = key;
		Effect1 = effect1;
		Effect2 = effect2;
		Delay1 = delay1;
		Delay2 = delay2;
		NeedMask = mask;
		BackToBegin = backToBegin;
		DelayTip = tipDelay;
        OperationDelay = operationDelay;
		TipID = tipID;
		Keys = ParseKeys(Key);
		EventKey = eventKey;
		EventType = eventType;
        SoundDelay = soundDelay;
        SoundPath = soundPath;

        SoundDelayEnd = soundDelay_end;
        SoundPathEnd = soundPath_end;

        MaskDelay = maskDelay;

		OperationKeys = ParseOperationKeys(operationKey);
		TipKey = ParseKeys(tipKey);
		
		MaskMode = maskMode;

		// Runs last so the runtime fields start out cleared and no spawned object is referenced.
		Reset();
	}

	public void Reset()
	{
		During = 0;
		Eff1Created = false;
		Eff2Created = false;
		TipCreated = false;
        SoundCreated = false;

		if (Eff1 != null)
		{
			GameObject.Destroy(Eff1);
		}

		if (Eff2 != null)
		{
			GameObject.Destroy(Eff2);
		}

		if (Tip != null)
		{
			GameObject.Destroy(Tip);
		}

		Eff1 = null;
		Eff2 = null;
		Tip = null;
        Sound = null;

		// OperationItem is emptied, so SetOPItems has to run again before the step can use its
		// targets.
		OperationItem.Clear();
		EventListener listener;
		for (int index = 0; index < Listener.Count; index++)
		{
			listener = Listener[index];
			listener.PassChecked = false;
		}
		EventAdded = false;
        OpItemSet = false;

        Start = 0;
        OperationStableTime = 0;
        SavedParent.Clear();
	}

	public void SetTrigger(TriggerInfo trigger)
	{
		Trigger = trigger;
	}

	/// <summary>
	/// A type containing "close" has its last character passed to ZALVEROUtil.ToInt to get
	/// BackStep, and is then stored as plain "close". For example, "close2" passes '2'. Only "next"
	/// and "close" touch GuideManager, which looks up the events key in TotalGuideDone or
	/// TotalGuideBack.
	/// </summary>
	void GetListener(string type, string events, EventListener listener)
	{
		if (type.Contains("close"))
		{
            listener.BackStep = ZALVEROUtil.ToInt(type.Last());
			listener.EventType = "close";
		}
		else
		{
			listener.EventType = type;
		}

		if (listener.EventType == "next")
		{
			listener.DoneKey = events;
            Singleton<GuideManager>.inst.TotalGuideDone[events].Done = Singleton<GuideManager>.inst.GuideDone;
		}
		else if (listener.EventType == "close")
		{
			listener.BackKey = events;
            Singleton<GuideManager>.inst.TotalGuideBack[events].Back = Singleton<GuideManager>.inst.GuideBack;
            Singleton<GuideManager>.inst.TotalGuideBack[events].BackStep = listener.BackStep;
		}
		else if (listener.EventType == "start")
		{
			listener.StartKey = events;
		}
		else if (listener.EventType == "pass")
		{
			listener.PassKey = events;
		}
	}

	/// <summary>
	/// Stops at the first path that fails to resolve and returns false, but any items resolved
	/// before that stay in OperationItem. With no operation keys it returns true.
	/// </summary>
	public bool SetOPItems()
	{
		if(OperationKeys == null)return true;
		foreach (var operationKeys in OperationKeys)
		{
			GameObject obj = SetOperationItem(operationKeys);
			if (obj == null)
			{
				return false;
			}
			OperationItem.Add(obj);
		}
		return true;
	}

    /// <summary>
    /// Uses the same loop, but each target is resolved through SetOperationItem_1042.
    /// </summary>
    public bool SetOPItems_1042()
    {
        if (OperationKeys == null) return true;
        foreach (var operationKeys in OperationKeys)
        {
            GameObject obj = SetOperationItem_1042(operationKeys);
            if (obj == null)
            {
                return false;
            }
            OperationItem.Add(obj);
        }
        return true;
    }

    /// <summary>
    /// Matches SetOPItems_1042 in every step, including its use of SetOperationItem_1042.
    /// </summary>
    public bool SetOPItems_1056()
    {
        if (OperationKeys == null) return true;
        foreach (var operationKeys in OperationKeys)
        {
            GameObject obj = SetOperationItem_1042(operationKeys);
            if (obj == null)
            {
                return false;
            }
            OperationItem.Add(obj);
        }
        return true;
    }

    public GameObject SetOperationItem(List<string> operationKey)
	{
        // Each name is looked up under the transform found for the previous name, starting from
        // the first UIRoot. For example, ["A","B"] resolves A, then B under A. A missing name
        // returns null.
        Transform find = UIRoot.list[0].transform;

        foreach (string key in operationKey)
        {
            find = find.FindChild(key);
            if (find == null)
            {
                return null;
            }

        }

		return find.gameObject;
	}

    public GameObject SetOperationItem_1042(List<string> operationKey)
    {
        Transform find = UIRoot.list[0].transform;

        foreach (string key in operationKey)
        {
            find = find.FindChild(key);
            if (find == null)
            {
                return null;
            }

        }

        // Returns the found transform's sibling at child index 1 under its parent, not the found
        // transform itself.
        return find.parent.GetChild(1).gameObject;
    }

	public void SetEventListener(List<string> events, List<string> eventTypeInfo)
	{
		// Events and types are paired by index, so eventTypeInfo needs at least events.Count
		// entries.
		for (int i = 0; i < events.Count; i++)
		{
			EventListener listenerInfo = new EventListener();
			GetListener(eventTypeInfo[i], events[i], listenerInfo);
			Listener.Add(listenerInfo);
		}
        EventAdded = true;
	}

	/// <summary>
	/// 解析Key
	/// </summary>
	/// <param name="str">资源名列表，以'|'分隔</param>
	public List<string> ParseKeys(string str)
	{
		// Empty segments are dropped, so "a||b" gives ["a","b"]. An empty string gives null, not
		// an empty list.
		string[] strings = str.Split(new string[1] { "|" }, System.StringSplitOptions.RemoveEmptyEntries);
		if (strings == null || strings.Length == 0)
		{
			return null;
		}

		List<string> ss = new List<string>();
		foreach (string s in strings)
		{
			ss.Add(s);
		}
		return ss;
	}

	public List<List<string>> ParseOperationKeys(string str)
	{
		// Colons separate the paths and '|' separates the names within a path, so "A|B:C" gives
		// [[A,B],[C]]. A path made only of bars, as in "A:|", makes the whole result null.
		string[] strs = str.Split(new string[1] { ":" }, System.StringSplitOptions.RemoveEmptyEntries);
		if (strs == null || strs.Length == 0)
		{
			return null;
		}
		List<List<string>> ssss = new List<List<string>>();
		foreach (string eachStr in strs)
		{
			string[] strings = eachStr.Split(new string[1] { "|" }, System.StringSplitOptions.RemoveEmptyEntries);
			if (strings == null || strings.Length == 0)
			{
				return null;
			}

			List<string> ss = new List<string>();
			foreach (string s in strings)
			{
				ss.Add(s);
			}

			ssss.Add(ss);
		}


		return ssss;
	}

}
