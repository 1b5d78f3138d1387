/*
 * Shows a popup of actions for one applicant. Init stores the ApplyInfo, moves the popup to the
 * given position, and shows the Accept button and the taller background only for members whose job
 * is Top or Second. Chat opens a private chat with the applicant, Equip asks for the player's
 * details and shows them in DetailResult, and Accept sends the acceptance. Every button uses
 * mInfo, so Init must run before any button is used. Update closes the popup on a left mouse press
 * made outside it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_FamilyApplyOp:IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    ApplyInfo mInfo;
    UIGrid mGrid;
    /// <summary>
    /// Background heights with and without the Accept button; being public, they can be set per
    /// instance in the inspector.
    /// </summary>
    public int FullHeight = 235;
    public int NormalHeight = 170;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_FamilyApplyOp>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mGrid = transform.FindChild("Grid").GetComponent<UIGrid>();

        UIEventListener.Get(mSprites["Chat"].gameObject).onClick = OnChatClick;
        UIEventListener.Get(mSprites["Equip"].gameObject).onClick = OnEquipClick;
        UIEventListener.Get(mSprites["Accept"].gameObject).onClick = OnAcceptClick;
    }

    void OnChatClick(UnityEngine.GameObject obj)
    {
        Panel_ChatPerson panel = UI.GetPanel<Panel_ChatPerson>();
        // Builds a chat entry from the applicant's info. The face icon comes from the Job table
        // row for mInfo.Job.
        PersonChat chat = new PersonChat();
        chat.IsOnline = true;
        chat.IsKnown = false;
        chat.EventNum=0;
        chat.Name=mInfo.Name;
        chat.Level=mInfo.Level;
        chat.Uid=mInfo.Uid;
        chat.Hud=DataProperty.DataListManager.inst.GetData("Job", mInfo.Job).GetString("face_Icon");
        chat.TimeStamp=System.DateTime.Now;
        ChatManager.Inst.UpdateChatter(chat);
        panel.SetVisible(true);
        SetVisible(false);
    }

    void OnEquipClick(UnityEngine.GameObject obj)
    {
        // The details arrive later through DetailResult; the popup hides at once, without waiting
        // for them.
        Friends.GetDetail(mInfo.Uid, DetailResult);        
        SetVisible(false);
    }

    void DetailResult(Message.Server.Game.Protocol.ZC.PKS_ZC_PLAYER_DETAIL_INFO msg)
    {
        // The UI wait state is released first, before the detail panel opens.
        UI.ReleaseWait();
        
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        IFriend nearF = Friends.GetFriend(msg.uid);
        //调用构造函数
        nearF = new Friend(msg);

        // Hands the Friend built from the reply to the detail panel before showing it.
        Panel_PlayerDetailInfo panel = UI.GetPanel<Panel_PlayerDetailInfo>();
        panel.friend = nearF;
        panel.SetVisible(true);
    }

    void OnAcceptClick(UnityEngine.GameObject obj)
    {
        // The popup hides before the acceptance is sent for mInfo.Uid.
        SetVisible(false);
        FamilyManager.Inst.SendAcceptMsg(mInfo.Uid);
    }

    public void Init(ApplyInfo info, Vector3 pos)
    {
        mInfo = info;
        transform.localPosition = pos;
        FamilyMemberInfo curMemInfo = FamilyManager.Inst.CurMemInfo;
        if (curMemInfo.JobType == FamilyMemberInfo.Type.Top ||
            curMemInfo.JobType == FamilyMemberInfo.Type.Second)
        {
            mSprites["BG"].height = FullHeight;
            mSprites["Accept"].gameObject.SetActive(true);
        }
        else
        {
            mSprites["BG"].height = NormalHeight;
            mSprites["Accept"].gameObject.SetActive(false);
        }
        // Re-lays out the buttons, since Accept may have just been shown or hidden.
        mGrid.Reposition();
    }

    void Update()
    {
        // A left mouse press while the pointer is over none of the background or the three buttons
        // closes the popup.
        if (UICamera.hoveredObject != mSprites["BG"].gameObject
            && UICamera.hoveredObject != mSprites["Chat"].gameObject
            && UICamera.hoveredObject != mSprites["Equip"].gameObject
            && UICamera.hoveredObject != mSprites["Accept"].gameObject)
        {
            if (Input.GetMouseButtonDown(0))
                SetVisible(false);
        }
    }
}
