/*
 * Shows one job in the skill preview list. Awake gathers the elements by name and hooks the flag
 * background click. Init stores the job and mode, then redraws. A click opens Panel_SkillPreview
 * for this job, asks Panel_JobSkillPreview to refresh the selection by this object's instance ID,
 * and plays a selection effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListItem_JobItem : MonoBehaviour 
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    JobChangingInfo mJobData;
    Panel_SkillPreview.Mode mMode;

    void Awake()
    {
        mLabels  = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(mSprites["JobFlagBg"].gameObject).onClick = OnItemBgClick;
    }
    public void Init(JobChangingInfo data, Panel_SkillPreview.Mode mode)
    {
        mJobData = data;
        mMode = mode;

        OnInvalidate();
    }

    void OnItemBgClick(GameObject go)
    {
        Panel_SkillPreview panel = UI.GetPanel<Panel_SkillPreview>();
        panel.Init(mJobData.Info, mMode);
        UI.GetPanel<Panel_JobSkillPreview>().ReflushSelect(gameObject.GetInstanceID());
        
        UI.AddEffect(transform, "Eff_UI_xuanjue_common");
    }
    void OnInvalidate()
    {
        #region Setting...
        string flag = mJobData.Flag;
        string flag_bg = mJobData.FlagBg;
        mSprites["JobFlag"].spriteName = flag;

        // The select sprite is the flag sprite name with _1 appended.
        mSprites["Select"].spriteName = string.Format(mSprites["JobFlag"].spriteName + "_1");

        mLabels["JobName"].text = mJobData.Grade + mJobData.JobName + COLOR.NEnd;

        // Mode Cur marks the item selected with a warm tint (255, 209, 149); other modes clear it
        // with white.
        if(mMode == Panel_SkillPreview.Mode.Cur)
            SetSelect(true, 255, 209, 149);
        else
            SetSelect(false, 255, 255, 255);
        #endregion
    }
    public void SetSelect(bool enable, int r, int g, int b)
    {
        // A click sound plays on every call, including the one made during Init.
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        mSprites["Select"].enabled = enable;
        mLabels["JobName"].color = new Color((float)r / 255.0f, (float)g / 255.0f, (float)b / 255.0f);
    }
}
