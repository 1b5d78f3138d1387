using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using static NET;

/// <summary>
/// The job tree (Job table, linked by NextJob) seen from the character's job: the first jobs of
/// each gender, and CurList, the line of jobs from the character's first job through its current
/// job to a final job. Where a job branches, the line follows the branch the character took, and
/// ahead of the current job the branch chosen with SwitchList.
/// </summary>
public static class JobChangingManager
{
    static Dictionary<string, JobChangingInfo> mJobs = new Dictionary<string, JobChangingInfo>();
    static int mBranch;

    public static List<JobChangingInfo> BaseJobMList = new List<JobChangingInfo>();
    public static List<JobChangingInfo> BaseJobFList = new List<JobChangingInfo>();
    public static List<JobChangingInfo> CurList = new List<JobChangingInfo>();
    public static int CurJobIdx;
    /// <summary>Waits for the answer to a job change asked through JobChangingInfo.Change.</summary>
    public static Callback_Request<PKS_CC_CHANGEJOB> PendingChange;

    public static void Init()
    {
        mJobs.Clear();
        BaseJobMList.Clear();
        BaseJobFList.Clear();
        DataList list = DataListManager.inst.GetDataList("Job");
        if (list != null)
        {
            foreach (KeyValuePair<uint, Data> row in list)
            {
                JobChangingInfo info = new JobChangingInfo(row.Value);
                mJobs[info.JobID] = info;
            }
        }
        foreach (JobChangingInfo info in mJobs.Values)
        {
            if (GetPrevJob(info) != null)
                continue;
            if (info.Gender == 2)
                BaseJobFList.Add(info);
            else
                BaseJobMList.Add(info);
        }
        BuildCurList();
    }

    public static void Reset()
    {
        mJobs.Clear();
        BaseJobMList.Clear();
        BaseJobFList.Clear();
        CurList.Clear();
        CurJobIdx = 0;
        mBranch = 0;
        PendingChange = null;
    }

    static JobChangingInfo CurJob
    {
        get
        {
            JobChangingInfo info = null;
            if (PLAYER.CurrentActorInfo != null)
                mJobs.TryGetValue(PLAYER.CurrentActorInfo.jobID, out info);
            return info;
        }
    }

    static JobChangingInfo GetPrevJob(JobChangingInfo info)
    {
        foreach (JobChangingInfo job in mJobs.Values)
        {
            if (job.NextJobs.Contains(info.JobID))
                return job;
        }
        return null;
    }

    static void BuildCurList()
    {
        CurList.Clear();
        CurJobIdx = 0;
        JobChangingInfo cur = CurJob;
        if (cur == null)
            return;
        for (JobChangingInfo job = cur; job != null; job = GetPrevJob(job))
        {
            CurList.Insert(0, job);
        }
        CurJobIdx = CurList.Count - 1;
        JobChangingInfo last = cur;
        while (!last.IsFinal)
        {
            List<JobChangingInfo> nexts = GetNextJobs(last);
            if (nexts.Count == 0)
                break;
            last = nexts[mBranch % nexts.Count];
            CurList.Add(last);
        }
    }

    /// <summary>True when a job ahead of the current one branches, so the other line can be shown.</summary>
    public static bool CanSwitchJob
    {
        get
        {
            for (int i = CurJobIdx; i < CurList.Count; i++)
            {
                if (CurList[i].NextJobs.Count > 1)
                    return true;
            }
            return false;
        }
    }

    public static void SwitchList()
    {
        mBranch++;
        BuildCurList();
    }

    /// <summary>The first job of the character's line.</summary>
    public static JobChangingInfo GetBasicJob()
    {
        if (mJobs.Count == 0)
            Init();
        JobChangingInfo job = CurJob;
        while (job != null && GetPrevJob(job) != null)
        {
            job = GetPrevJob(job);
        }
        return job;
    }

    public static List<JobChangingInfo> GetNextJobs(JobChangingInfo info)
    {
        List<JobChangingInfo> list = new List<JobChangingInfo>();
        foreach (string name in info.NextJobs)
        {
            JobChangingInfo next;
            if (mJobs.TryGetValue(name, out next))
                list.Add(next);
        }
        return list;
    }

    public static JobChangingInfo GetNextJob(JobChangingInfo info)
    {
        List<JobChangingInfo> list = GetNextJobs(info);
        return list.Count > 0 ? list[0] : null;
    }

    /// <summary>The final jobs reachable from a job.</summary>
    public static List<JobChangingInfo> GetFinalJobs(JobChangingInfo info)
    {
        List<JobChangingInfo> list = new List<JobChangingInfo>();
        foreach (JobChangingInfo next in GetNextJobs(info))
        {
            if (next.IsFinal)
                list.Add(next);
            else
                list.AddRange(GetFinalJobs(next));
        }
        return list;
    }

    /// <summary>The character has this job or had it on its way.</summary>
    public static bool IsJobUnlock(int id)
    {
        for (JobChangingInfo job = CurJob; job != null; job = GetPrevJob(job))
        {
            if (job.ID == id)
                return true;
        }
        return false;
    }

    public static bool IsMyNextJob(int id)
    {
        JobChangingInfo cur = CurJob;
        return cur != null && GetNextJobs(cur).Exists(j => j.ID == id);
    }

    /// <summary>A next job of the character's job whose conditions are all met.</summary>
    public static bool HasEnabledNextJob()
    {
        JobChangingInfo cur = CurJob;
        return cur != null && GetNextJobs(cur).Exists(j => j.IsEnable);
    }

    /// <summary>The job change went through: the waiting window is told and the line rebuilt.</summary>
    public static void OnJobChange(PKS_CC_CHANGEJOB msg)
    {
        if (PendingChange != null)
        {
            Callback_Request<PKS_CC_CHANGEJOB> callback = PendingChange;
            PendingChange = null;
            callback(msg);
        }
        if (mJobs.Count > 0)
            BuildCurList();
    }
}
