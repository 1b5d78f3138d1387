using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using static NET;

/// <summary>
/// A job of the job tree, from its Job row: names and icons, its stage (JobStage, the row's Level),
/// the look of its preview, and the conditions to change into it (the Condition column,
/// "type:sp1:sp2|...", measured when read).
/// </summary>
public class JobChangingInfo
{
    public Data Info;

    public JobChangingInfo(Data data)
    {
        Info = data;
    }

    public int ID { get { return Info.ID; } }
    /// <summary>The row name, which the models and the job requests use.</summary>
    public string JobID { get { return Info.Name; } }
    public string JobName { get { return Info.GetString("JobName"); } }
    public string Icon { get { return Info.GetString("Icon"); } }
    public string Flag { get { return Info.GetString("Flag"); } }
    public string FlagBg { get { return Info.GetString("FlagBg"); } }
    public string Grade { get { return Info.GetString("Grade"); } }
    public string Detail { get { return Info.GetString("Desc"); } }
    public string Guide { get { return Info.GetString("Guide"); } }
    public int JobStage { get { return Info.GetInt("Level"); } }
    /// <summary>The character level the change needs.</summary>
    public int JobLevel { get { return Info.GetInt("JobLevel"); } }
    public int Gender { get { return Info.GetInt("Gender"); } }
    public int PreviewWeaponL { get { return Info.GetInt("WeaponL"); } }
    public int PreviewWeaponR { get { return Info.GetInt("WeaponR"); } }
    /// <summary>The first job every character starts with.</summary>
    public bool IsChuXinZ { get { return JobStage <= 1; } }
    public string LevelCondi { get { return string.Format(TEXT.LABEL("JobLevelCondition"), JobLevel); } }

    /// <summary>Names of the jobs this one changes into (NextJob, "a|b"; "0" for none).</summary>
    public List<string> NextJobs
    {
        get
        {
            List<string> list = new List<string>();
            string next = Info.GetString("NextJob");
            if (!string.IsNullOrEmpty(next) && next != "0")
                list.AddRange(next.Split('|'));
            return list;
        }
    }

    public bool IsFinal { get { return NextJobs.Count == 0; } }

    public bool IsPlayerCurJob
    {
        get { return PLAYER.CurrentActorInfo != null && PLAYER.CurrentActorInfo.jobID == JobID; }
    }

    public List<JobChangingCondition> condiList
    {
        get
        {
            List<JobChangingCondition> list = new List<JobChangingCondition>();
            string cond = Info.GetString("Condition");
            if (string.IsNullOrEmpty(cond))
                return list;
            foreach (string item in cond.Split('|'))
            {
                string[] parts = item.Split(':');
                if (parts.Length >= 3)
                    list.Add(new JobChangingCondition(parts));
            }
            return list;
        }
    }

    /// <summary>Every condition is met.</summary>
    public bool IsEnable
    {
        get { return condiList.TrueForAll(c => c.isPass); }
    }

    /// <summary>
    /// Asks to change into this job through the confirm window; false (nothing asked) while a
    /// condition is unmet. The callback gets the server's answer.
    /// </summary>
    public bool Change(Callback_Request<PKS_CC_CHANGEJOB> callback)
    {
        if (!IsEnable || PLAYER.CurrentActorInfo == null)
            return false;
        JobChangingManager.PendingChange = callback;
        Panel_JobChangingConfirm panel = UI.GetPanel<Panel_JobChangingConfirm>();
        panel.NextJobName = JobID;
        panel.Init(PLAYER.CurrentActorInfo.jobID, JobID);
        panel.SetVisible(true);
        return true;
    }
}
