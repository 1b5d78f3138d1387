/*
 * Builds a list of notification entries from the "Push" data table and hands them to native
 * Android code. GetPushList should run before UpdatePush, which writes the entries into
 * PlayerPrefs under numbered keys and then invokes a static ShowNotification method on an Android
 * Java class.
 */
using UnityEngine;
using DataProperty;
using System.Collections.Generic;

public class PushInfo
{
    public string Title;
    public string Msg;
    public string Time;
}

public class PushManager{

    public List<PushInfo> List = new List<PushInfo>();

    private static PushManager mInst = null;

    public static PushManager Inst
    {
        get
        {
            if (mInst == null)
            {
                mInst = new PushManager();
            }
            return mInst;
        }
    }

    public void GetPushList()
    {
        List.Clear();
        DataList list = DataListManager.inst.GetDataList("Push");
        foreach (var data in list.AllData.Values)
        {
            PushInfo info = new PushInfo();
            info.Msg = data.GetString("msg");
            info.Title = data.GetString("title");
            info.Time = data.GetString("time");
            List.Add(info);
        }
    }

    public void UpdatePush()
    {
        int count = List.Count;
        // Keys are numbered from 1; three entries give NoticeMaxCnt 3 and NoticeTime1 to
        // NoticeTime3. Keys left from an earlier, longer list stay stored but lie beyond the
        // count.
        PlayerPrefs.SetInt("NoticeMaxCnt", count);
        for (int i = 0; i < count; ++i)
        {
            PlayerPrefs.SetString("NoticeTime" + (i + 1), List[i].Time);
            PlayerPrefs.SetString("NoticeTitle" + (i + 1), List[i].Title);
            PlayerPrefs.SetString("NoticeMsg" + (i + 1), List[i].Msg);
        }
        // Flushed to storage before the native call runs.
        PlayerPrefs.Save();

        AndroidJavaObject push = new AndroidJavaObject("com.ixlenor.zoo.pushserver.TimerNotification");
        push.CallStatic("ShowNotification");
    }
}
