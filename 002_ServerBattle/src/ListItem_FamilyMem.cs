/*
 * One row in a family member list. Init stores the member, and UpdateInfo fills in the level,
 * history contribution, name, online or last-login text and face. UpdateInfo then colors the job
 * label by rank and styles the whole row for the online state. Clicking a row other than the
 * current player's opens the member operation panel under that row.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;
using System;

public class ListItem_FamilyMem : MonoBehaviour 
{
    private Dictionary<string, UILabel> mLabels;

    private Dictionary<string, UISprite> mSprites;

    private UITexture mTexture;

    private FamilyMemberInfo mInfo;

    /// <summary>
    /// Job label colors for the four ranks, given as 0 to 255 channel values divided by 255.
    /// </summary>
    private Color TopJobColor = new Color(249f/255, 65f/255, 34f/255);

    private Color SecJobColor = new Color(116f/255, 173f/255, 232f/255);

    private Color EliteJobColor = new Color(252f/255, 140f/255, 88f/255);

    private Color NormalJobColor = new Color(141f/255, 118f/255, 106f/255);

    const string TopNameBg = "kuang_top";

    const string SecNameBg = "kuang_sec";

    const string EliteNameBg = "kuang_thd";

    const string NormalNameBg = "kuang_normal";

    private Vector3 customIconPos = new Vector3(0f, 1f, 0f);
    private Vector3 defaultIconPos = new Vector3(-2f, 14f, 0f);

    public FamilyMemberInfo Info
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
        UIEventListener.Get(mSprites["Bg"].gameObject).onClick = OnItemClick;
    }

    private void OnItemClick(GameObject obj)
    {
        // The player's own row does not open the operation panel.
        if (mInfo.Uid != PLAYER.CurrentActorInfo.uid)
        {
            Panel_FamilyMemOp tPanel = UI.GetPanel<Panel_FamilyMemOp>();
            tPanel.transform.parent = transform;
            tPanel.SetVisible(true);
            tPanel.Init(mInfo, new Vector3(42f, -153f, 0f));
        }
    }

    public void Init(FamilyMemberInfo info)
    {
        mInfo = info;
        UpdateInfo();
    }

    private void UpdateInfo()
    {

        bool tOnline = mInfo.Online;
        mLabels["Level"].text = "Lv" + mInfo.Level;
        // FamilyMemHistory is a format string, and the history contribution fills its placeholder.
        mLabels["History"].text = string.Format(TEXT.LABEL("FamilyMemHistory"), mInfo.HistoryContribution); 
        mLabels["Name"].text = mInfo.Name;
        string tTime = FamilyManager.Inst.LastLoginTime(mInfo.OfflineTime);        
        // An online member shows the FamilyOnline label; an offline member shows LastLoginTime of
        // the offline time.
        mLabels["Online"].text = tOnline == false ? tTime : TEXT.LABEL("FamilyOnline");
        Data tFile = DataListManager.inst.GetData("Job",mInfo.JobID);
        string localIcon = tFile.GetString("face_Icon");
        // Without a face URL the texture sits at (-2, 14) at 95x95; with one it sits at (0, 1) at
        // 81x81.
        if (string.IsNullOrEmpty(mInfo.faceUrl))        
        {
            mTexture.transform.localPosition = defaultIconPos;
            mTexture.SetDimensions(95, 95);
        }
        else
        {
            mTexture.transform.localPosition = customIconPos;
            mTexture.SetDimensions(81, 81);
        }
        
        Singleton<ChangeIconManager>.inst.UpdateFaceIcon(mTexture, mInfo.faceUrl, localIcon);
        UIWidget tWidget = mTexture.transform.GetComponent<UIWidget>();

        // Top rank formats FamilyJobTop with an empty argument. A rank outside the four listed
        // keeps whatever text and color the label already had.
        if (mInfo.JobType == FamilyMemberInfo.Type.Top)
        {
            mLabels["Job"].text = string.Format(TEXT.LABEL("FamilyJobTop"), string.Empty);
            mLabels["Job"].color = TopJobColor;
        }
        else if (mInfo.JobType == FamilyMemberInfo.Type.Second)
        {
            mLabels["Job"].text = TEXT.LABEL("FamilyJobSec");
            mLabels["Job"].color = SecJobColor;
        }
        else if (mInfo.JobType == FamilyMemberInfo.Type.Elite)
        {
            mLabels["Job"].text = TEXT.LABEL("FamilyJobElite");
            mLabels["Job"].color = EliteJobColor;
        }
        else if (mInfo.JobType == FamilyMemberInfo.Type.Normal)
        {
            mLabels["Job"].text = TEXT.LABEL("FamilyJobNormal");
            mLabels["Job"].color = NormalJobColor;
        }
        // Offline rows get grey text, a hidden online marker, the kuang sprite at alpha 150/255
        // (about 0.59) and a black face. Online rows get green text, a visible marker, a disabled
        // kuang sprite and a white face.
        if (tOnline == false)
        {
            mLabels["Online"].color = new Color(0.4f,0.4f,0.4f);
            mSprites["online"].enabled = false;
            mSprites["kuang"].alpha = 150.0f / 255;
            mTexture.color = Color.black;
        }
        else
        {
            mLabels["Online"].color = new Color(101f/255, 171f/255, 19f/255);
            mSprites["online"].enabled = true;
            mSprites["kuang"].enabled = false;
            mTexture.color = Color.white;
        }

    }
}
