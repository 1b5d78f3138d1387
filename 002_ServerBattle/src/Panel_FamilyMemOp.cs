/*
 * Shows a context menu for one family member with chat, team-invite, job and remove actions. Init
 * places the menu and shows the job and remove actions only to the family's top player, setting
 * the background height to match. Job opens Panel_FamilyJobOp for the same member. Remove asks for
 * confirmation before sending a kick. Update closes the menu on any left click that is not over
 * the menu's own sprites.
 */
using System.Collections.Generic;
using DataProperty;
using UnityEngine;

public class Panel_FamilyMemOp : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private FamilyMemberInfo mInfo;
    private UIGrid mGrid;
    private FamilyManager mManager;
    /// <summary>
    /// Background height when Job and MoveAway are shown (288). NormalHeight (169) is used when
    /// they are hidden.
    /// </summary>
    public int FullHeight = 288;
    public int NormalHeight = 169;
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_FamilyMemOp>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mGrid = transform.FindChild("Grid").GetComponent<UIGrid>();
        UIEventListener.Get(mSprites["Chat"].gameObject).onClick = OnChatClick;
        UIEventListener.Get(mSprites["Invent"].gameObject).onClick = OnInventClick;
        UIEventListener.Get(mSprites["Job"].gameObject).onClick = OnJobClick;
        UIEventListener.Get(mSprites["MoveAway"].gameObject).onClick = OnMoveAwayClick;
        mManager = FamilyManager.Inst;
    }
    private void OnChatClick(GameObject obj)
    {
        Panel_ChatPerson personPanel = UI.GetPanel<Panel_ChatPerson>();
        var person = new PersonChat();
        // Unlike the family info card, this chat entry takes its online state from the member data
        // and sets no FaceUrl.
        person.IsOnline = mInfo.Online;
        person.IsKnown = false;
        person.EventNum = 0;
        person.Name = mInfo.Name;
        person.Level = mInfo.Level;
        person.Uid = mInfo.Uid;
        person.Hud = DataListManager.inst.GetData("Job", mInfo.JobID).GetString("face_Icon");
        person.TimeStamp = System.DateTime.Now;
        ChatManager.Inst.UpdateChatter(person);

        personPanel.SetVisible(true, false, false);
        SetVisible(false, false, false);
    }
    private void OnInventClick(GameObject obj)
    {
        TeamManager.InviteJoinTeam(mInfo.Uid, mInfo.Name);
        SetVisible(false, false, false);
    }
    private void OnJobClick(GameObject obj)
    {
        // Hands the same member to the job panel at a fixed position. This menu is hidden first.
        SetVisible(false, false, false);
        var panel = UI.GetPanel<Panel_FamilyJobOp>();
        panel.SetVisible(true, false, false);
        panel.Init(mInfo, new Vector3(-260, -32, 0));
    }
    private void OnMoveAwayClick(GameObject obj)
    {
        string content = TEXT.MESSAGE("FamilyMoveAwayConfirm");
        UI.MessageBox_YesNo(content, MoveAwayConfirmCB, "UI");
    }
    private void MoveAwayConfirmCB(bool isYes)
    {
        if (isYes)
        {
            mManager.SendKick(mInfo.Uid);
        }
    }
    public void Init(FamilyMemberInfo info, Vector3 pos)
    {
        mInfo = info;
        transform.localPosition = pos;

        // Only the family's top player gets the job and remove actions. The grid is then
        // repositioned to close the gap left by hidden buttons.
        if (FamilyManager.Inst.PlayerIsTop())
        {
            mSprites["BG"].height = FullHeight;
            mSprites["Job"].gameObject.SetActive(true);
            mSprites["MoveAway"].gameObject.SetActive(true);
        }
        else
        {
            mSprites["BG"].height = NormalHeight;
            mSprites["Job"].gameObject.SetActive(false);
            mSprites["MoveAway"].gameObject.SetActive(false);
        }
        mGrid.Reposition();
    }
    private void Update()
    {
        // Closes the menu on a left click unless the pointer is over the background or one of the
        // four action sprites, so a click outside dismisses it.
        if (UICamera.hoveredObject != mSprites["BG"].gameObject
            && UICamera.hoveredObject != mSprites["Chat"].gameObject
            && UICamera.hoveredObject != mSprites["Invent"].gameObject
            && UICamera.hoveredObject != mSprites["Job"].gameObject
            && UICamera.hoveredObject != mSprites["MoveAway"].gameObject
            && Input.GetMouseButtonDown(0))
        {
            SetVisible(false, false, false);
        }
    }
}
