/*
 * Lets the player change a family member's job: top, second, elite or normal. Init stores the
 * target member and position, and each job button sends an assign request through FamilyManager.
 * Handing over the top job needs a yes/no confirmation and an online target. Other jobs are
 * refused with a message when the member already holds that job.
 */
using System.Collections.Generic;
using UnityEngine;

public class Panel_FamilyJobOp : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private FamilyMemberInfo mInfo;
    private UIGrid mGrid;
    private FamilyManager mManager;
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_FamilyJobOp>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mGrid = transform.FindChild("Grid").GetComponent<UIGrid>();
        UIEventListener.Get(mSprites["Top"].gameObject).onClick = OnTopClick;
        UIEventListener.Get(mSprites["Second"].gameObject).onClick = OnSecondClick;
        UIEventListener.Get(mSprites["Elite"].gameObject).onClick = OnEliteClick;
        UIEventListener.Get(mSprites["Normal"].gameObject).onClick = OnNormalClick;
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnMaskClick;
        // The text table stores line breaks as a literal backslash-n, and this turns them into
        // real newlines.
        mLabels["Content"].text = TEXT.LABEL("FamilyJobOpContent").Replace("\\n","\n");
        mManager = FamilyManager.Inst;
    }
    private void OnMaskClick(GameObject obj)
    {
        SetVisible(false, false, false);
    }
    private void OnTopClick(GameObject obj)
    {
        string content = TEXT.MESSAGE("FamilyTopChangeConfirm");
        UI.MessageBox_YesNo(content, TopChangeConfirmCB, "UI");
    }
    /// <summary>
    /// The online check runs only after the player confirms, so an offline target is reported after
    /// the dialog closes.
    /// </summary>
    private void TopChangeConfirmCB(bool isYes)
    {
        if (isYes)
        {
            if (!mInfo.Online)
            {
                UI.FloatingBox(TEXT.MESSAGE("FamilyNumberNotOnline"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
                return;
            }
            mManager.SendAssign(mInfo.Uid, FamilyMemberInfo.Type.Top);
        }
    }
    private void OnSecondClick(GameObject obj)
    {
        // The same pattern is used for each job below: if the member already has this job, a
        // message is shown and nothing is sent.
        if (mInfo.JobType == FamilyMemberInfo.Type.Second)
        {
            UI.FloatingBox(TEXT.MESSAGE("FamilyAreadySec"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }
        mManager.SendAssign(mInfo.Uid, FamilyMemberInfo.Type.Second);
    }
    private void OnEliteClick(GameObject obj)
    {
        if (mInfo.JobType == FamilyMemberInfo.Type.Elite)
        {
            UI.FloatingBox(TEXT.MESSAGE("FamilyAreadyElite"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }
        mManager.SendAssign(mInfo.Uid, FamilyMemberInfo.Type.Elite);
    }
    private void OnNormalClick(GameObject obj)
    {
        if (mInfo.JobType == FamilyMemberInfo.Type.Normal)
        {
            UI.FloatingBox(TEXT.MESSAGE("FamilyAreadyNormal"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }
        mManager.SendAssign(mInfo.Uid, FamilyMemberInfo.Type.Normal);
    }
    /// <summary>
    /// Repositions the grid every time because the panel is reused for different members.
    /// </summary>
    public void Init(FamilyMemberInfo info, Vector3 pos)
    {
        mInfo = info;
        transform.localPosition = pos;
        mGrid.Reposition();
    }
}
