/*
 * One row in the family list. Init stores the family and fills in its level, its member count as
 * current over maximum, its name, and the leader's name and face. Clicking either the Detail or
 * the Bg sprite opens Panel_FamilyInfo for this family at offset (400, 0, 0).
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;

public class ListItem_FamilyItem : MonoBehaviour 
{
    private Dictionary<string, UILabel> mLabels;

    private Dictionary<string, UISprite> mSprites;

    private UITexture mTexture;

    private FamilyInfo mInfo;

    /// <summary>
    /// The leader's face texture sits at (-15, -4) at 96x96 when the leader has a face URL, and
    /// otherwise at (-13, -1) at 105x105.
    /// </summary>
    private Vector3 customIconPos = new Vector3(-15f, -4f, 0f);
    private Vector3 defaultIconPos = new Vector3(-13f, -1f, 0f);

    public FamilyInfo Info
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
        UIEventListener.Get(mSprites["Detail"].gameObject).onClick = OnDetailClick;
        UIEventListener.Get(mSprites["Bg"].gameObject).onClick = OnDetailClick;
    }

    public void Init(FamilyInfo info)
    {
        mInfo = info;
        UpdateInfo();
    }

    private void OnDetailClick(GameObject obj)
    {
        Panel_FamilyInfo tPanel = UI.GetPanel<Panel_FamilyInfo>();
        tPanel.SetVisible(true);
        tPanel.Init(mInfo, new Vector3(400, 0f, 0f),false);
    }

    private void UpdateInfo()
    {
        mLabels["Level"].text = "Lv" + mInfo.Level;
        // Member count as "current/max", for example "12/30".
        mLabels["Num"].text = mInfo.TotalMemCnt + "/" + mInfo.MaxMem;
        mLabels["FamilyName"].text = mInfo.Name;
        mLabels["Name"].text = mInfo.TopOne.Name;
        Data tFile = DataListManager.inst.GetData("Job", mInfo.TopOne.JobID);
        if (string.IsNullOrEmpty(mInfo.TopOne.faceUrl))
        {
            mTexture.transform.localPosition = defaultIconPos;
            mTexture.SetDimensions(105, 105);
        }
        else
        {
            mTexture.transform.localPosition = customIconPos;
            mTexture.SetDimensions(96, 96);
        }
        // The local fallback icon comes from the Job table row for the leader's job.
        Singleton<ChangeIconManager>.inst.UpdateFaceIcon(mTexture, mInfo.TopOne.faceUrl, tFile.GetString("face_Icon"));
    }
}
