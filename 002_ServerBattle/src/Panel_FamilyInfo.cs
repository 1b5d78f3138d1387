/*
 * Shows a popup card for a family, placed at a given position. The card lets the player apply to
 * join, start a private chat with the family's TopOne, or open that member's detail view. Init
 * must run before any button is used, because every handler reads mInfo. Clicking the mask hides
 * the card, and so does choosing contact or check.
 */
using System;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using static NET;
using UnityEngine;

public class Panel_FamilyInfo : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private FamilyInfo mInfo;
    private FamilyManager mManager;
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_FamilyInfo>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(mSprites["Apply"].gameObject).onClick = OnApplyClick;
        UIEventListener.Get(mSprites["Contact"].gameObject).onClick = OnContactClick;
        UIEventListener.Get(mSprites["Check"].gameObject).onClick = OnCheckClick;
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnMaskClick;
        mManager = FamilyManager.Inst;

    }
    private void OnApplyClick(GameObject obj)
    {
        mManager.RequsetApplyFamily(mInfo.ID);
    }
    private void OnContactClick(GameObject obj)
    {
        // Builds a chat entry for the family's TopOne. Online is always set to true here, and the
        // portrait comes from the "face_Icon" column of the "Job" table row for the member's
        // JobID.
        var elder = mInfo.TopOne;

        Panel_ChatPerson personPanel = UI.GetPanel<Panel_ChatPerson>();
        var person = new PersonChat();
        person.IsOnline = true;
        person.IsKnown = false;
        person.FaceUrl = elder.faceUrl;
        person.EventNum = 0;
        person.Name = elder.Name;
        person.Level = elder.Level;
        person.Uid = elder.Uid;
        person.Hud = DataListManager.inst.GetData("Job", elder.JobID).GetString("face_Icon");
        person.TimeStamp = DateTime.Now;

        ChatManager.Inst.UpdateChatter(person);

        personPanel.SetVisible(true, false, false);
        SetVisible(false, false, false);
    }
    private void OnCheckClick(GameObject obj)
    {
        var elder = mInfo.TopOne;
        // The card hides at once. The detail panel opens later, in DetailResult, when the server
        // replies.
        Friends.GetDetail(elder.Uid, DetailResult);
        SetVisible(false, false, false);
    }
    private void DetailResult(PKS_ZC_PLAYER_DETAIL_INFO msg)
    {
        // Clears the UI wait state, then reuses a known friend entry by refreshing its equipment
        // data, or builds a new Friend from the message.
        UI.ReleaseWait();
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        IFriend friend = Friends.GetFriend(msg.uid);
        if (friend == null)
            friend = new Friend(msg);
        else
            friend.SetEquipProp(msg);

        var panel = UI.GetPanel<Panel_PlayerDetailInfo>();
        panel.friend = friend;
        panel.SetVisible(true, false, false);
    }
    private void OnMaskClick(GameObject obj)
    {
        SetVisible(false, false, false);
    }
    public void Init(FamilyInfo info, Vector3 pos, bool hideJoin = false)
    {
        mInfo = info;
        mLabels["Name"].text = string.Format(TEXT.LABEL("FamilyName"), info.Name);
        mLabels["Top"].text = string.Format(TEXT.LABEL("FamilyTop"), info.TopOne.Name);
        mLabels["Rank"].text = string.Format(TEXT.LABEL("FamilyRank"), info.Rank);
        mLabels["ID"].text = string.Format(TEXT.LABEL("FamilyID"), info.ID);
        mLabels["Level"].text = string.Format(TEXT.LABEL("FamilyLevel"), info.Level);
        mLabels["Member"].text = string.Format(TEXT.LABEL("FamilyMember"), info.TotalMemCnt, info.MaxMem);
        mLabels["Word"].text = info.Declaration;
        transform.localPosition = pos;
        // A family already applied to gets a grey, click-disabled Apply button, so the player
        // cannot apply twice.
        if (info.Applied)
        {
            mSprites["Apply"].spriteName = "btn_new_gray";
            mLabels["join"].effectColor = COLOR.EffColor_Gray;
            mSprites["Apply"].GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            mSprites["Apply"].spriteName = "tip_btn_green";
            mLabels["join"].effectColor = COLOR.EffColor_Green;
            mSprites["Apply"].GetComponent<BoxCollider>().enabled = true;
        }
        // Hiding the join button also shrinks the background from 571 to 498 so that no empty
        // space is left.
        if (hideJoin)
        {
            mSprites["Apply"].gameObject.SetActive(false);
            mSprites["BG"].height = 498;
        }
        else
        {
            mSprites["Apply"].gameObject.SetActive(true);
            mSprites["BG"].height = 571;
        }
    }
}
