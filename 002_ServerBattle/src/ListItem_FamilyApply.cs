/*
 * One row in a list of applications to join a family. Init stores the application and the viewing
 * member, and UpdateInfo fills in the level, name, job name, power, application time and face.
 * UpdateInfo also shows the Accept button only to a viewer of Top or Second rank. Accept sends an
 * accept message for the applicant's uid. Clicking the background plays a sound and opens the
 * operation panel under this row.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;
using System;

public class ListItem_FamilyApply : MonoBehaviour 
{
    private Dictionary<string, UILabel> mLabels;

    private Dictionary<string, UISprite> mSprites;

    private UITexture mTexture;

    private ApplyInfo mInfo;

    private FamilyMemberInfo mViewer;


    /// <summary>
    /// With a custom face URL the texture sits at (1, 4) and is 80x80; without one it sits at (0,
    /// 12) and is 85x85.
    /// </summary>
    private Vector3 customIconPos = new Vector3(1f, 4f, 0f);
    private Vector3 defaultIconPos = new Vector3(0f, 12f, 0f);

    public ApplyInfo Info
    {
        get 
        {
            return mInfo;
        }
    }

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mTexture = transform.Find("Head/Texture").GetComponent<UITexture>();

        UIEventListener.Get(mSprites["Accept"].gameObject).onClick = OnAcceptClick;
        UIEventListener.Get(mSprites["Bg"].gameObject).onClick = OnDetailClick;
    }

    private void OnDetailClick(GameObject obj)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        Panel_FamilyApplyOp tPanel = UI.GetPanel<Panel_FamilyApplyOp>();
        // The panel is moved under this row before it is shown and given the offset (355, -195,
        // 0).
        tPanel.transform.parent = transform;
        tPanel.SetVisible(true);
        tPanel.Init(mInfo, new Vector3(355f, -195f, 0f));
    }

    private void OnAcceptClick(GameObject obj)
    {
        FamilyManager.Inst.SendAcceptMsg(mInfo.Uid);
    }

    public void Init(ApplyInfo info, FamilyMemberInfo viewer)
    {
        mInfo = info;
        mViewer = viewer;
        UpdateInfo();
    }

    private void UpdateInfo()
    {
        mLabels["Level"].text = mInfo.Level.ToString();
        mLabels["Name"].text = mInfo.Name;
        // The job name and the local face icon both come from the Job table row for the
        // applicant's job.
        Data tFile = DataListManager.inst.GetData("Job", mInfo.Job);
        mLabels["Job"].text = tFile.GetString("JobName");
        mLabels["Power"].text = mInfo.Power.ToString();
        string tTime = FamilyManager.Inst.LastLoginTime(mInfo.Time);               
        mLabels["ApplyTime"].text = tTime;

        if (string.IsNullOrEmpty(mInfo.faceUrl))
        {
            mTexture.transform.localPosition = defaultIconPos;
            mTexture.SetDimensions(85, 85);
        }
        else
        {
            mTexture.transform.localPosition = customIconPos;
            mTexture.SetDimensions(80, 80);
        }

        string localIcon = DataListManager.inst.GetData("Job", mInfo.Job).GetString("face_Icon");
        Singleton<ChangeIconManager>.inst.UpdateFaceIcon(mTexture, mInfo.faceUrl, localIcon);

        // Any other viewer rank hides the Accept button.
        if (mViewer.JobType == FamilyMemberInfo.Type.Top || mViewer.JobType == FamilyMemberInfo.Type.Second)
        {
            mSprites["Accept"].gameObject.SetActive(true);
        }
        else
        {
            mSprites["Accept"].gameObject.SetActive(false);
        }
    }
    
}
