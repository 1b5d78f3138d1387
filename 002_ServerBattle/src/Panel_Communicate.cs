/*
 * Popup of actions on another player, built from a PersonChat given to SetTargetInfo: private
 * chat, add or remove friend, join or invite to a team, view equipment, request a fight, and
 * block. SetTargetInfo must run before the panel opens, because OnOpen reads mChat and the copied
 * name, level and camp. Most actions send a request through Friend, TeamManager or ChatManager and
 * hide the panel at once. Server replies arrive later in AddFriendResult, RemoveResult and
 * DetailResult, which refresh whichever related panel is visible.
 */
using System.Collections.Generic;
using UnityEngine;
using static NET;

public class Panel_Communicate : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    PersonChat mChat = null;
    int mTargetUid;
    string mTargetName;
    int mTargetLevel;
    /// <summary>
    /// Only SetTargetInfo assigns this, and it always uses string.Empty, so OnOpen clears the camp
    /// sprite.
    /// </summary>
    string mTargetCamp;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_Communicate>(this);

        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);

        InitListener();
    }

    void InitListener()
    {
        UIEventListener.Get(mSprites["Chat"].gameObject).onClick = OnChatClick;
        UIEventListener.Get(mSprites["Friend"].gameObject).onClick = OnFriend;
        UIEventListener.Get(mSprites["JoinTeam"].gameObject).onClick = OnJoinTeamClick;
        UIEventListener.Get(mSprites["InviteTeam"].gameObject).onClick = OnInvitTeamClick;
        UIEventListener.Get(mSprites["ShowEquip"].gameObject).onClick = OnCheckEquipClick;
        UIEventListener.Get(mSprites["Fight"].gameObject).onClick = OnFightClick;
        UIEventListener.Get(mSprites["Forbid"].gameObject).onClick = OnForbidClick;
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnMaskClick;
    }

    protected override void OnOpen()
    {
        mLabels["TargetName"].text = mTargetName;
        mLabels["TargetLevel"].text = "Lv " + mTargetLevel.ToString();

        // 服务端没有传阵营信息，暂时屏蔽该功能
        if (mTargetCamp == string.Empty)
        {
            mSprites["Camp"].spriteName = string.Empty;
        }
        else if (mTargetCamp == "camp1")
        {
            mSprites["Camp"].spriteName = "camp1";
        }
        else if (mTargetCamp == "camp2")
        {
            mSprites["Camp"].spriteName = "camp2";
        }

        // The icon uses the same IsKnown flag that OnFriend uses to choose between removing and
        // adding.
        if (mChat.IsKnown)
        {
            mSprites["Friend"].spriteName = "friendDel";
        }
        else
        {
            mSprites["Friend"].spriteName = "friendAdd";
        }
    }

    /// <summary>
    /// Copies uid, name and level from the chat so later requests use them even after mChat
    /// changes.
    /// </summary>
    public void SetTargetInfo( PersonChat chat)
    {
        mChat = chat;
        mTargetUid = mChat.Uid;
        mTargetName = mChat.Name;
        mTargetLevel = mChat.Level;
        mTargetCamp = string.Empty;
    }

    void OnForbidClick(GameObject go)
    {
        UI.MessageBox_YesNo(TEXT.MESSAGE("ForbidConfirm"), ForbidConfirm);
    }

    void ForbidConfirm(bool isYes)
    {
        // 加入屏蔽名单，以后该玩家的聊天信息都不能看见
        if (isYes)
        {
            // The block list lives in PlayerPrefs, keyed by the uid string with an empty value;
            // uid 1234 becomes key "1234". If the key already exists, nothing happens and the
            // panel stays open.
            if (!PlayerPrefs.HasKey(mTargetUid.ToString()))
            {
                PlayerPrefs.SetString(mTargetUid.ToString(), string.Empty);
                PlayerPrefs.Save();

                // 显示屏蔽成功的提示
                UI.FloatingBox(TEXT.MESSAGE("ForbidPlayerSuccess"), 100, default(Color), 400);

                // 关闭面板
                SetVisible(false, false, false);
            }
        }
    }

    void OnMaskClick(GameObject obj)
    {
        SetVisible(false, false ,false);
    }

    void OnCloseClick(GameObject obj)
    {
        SetVisible(false, false, false);
    }

    void OnChatClick(GameObject obj)
    {
        // If the private chat panel is already showing, this popup only closes and the current
        // chatter is not switched.
        if (UI.GetPanel<Panel_ChatPerson>().IsVisible())
        {
            SetVisible(false, false, false);
            return;
        }

        Panel_ChatPerson pcp = UI.GetPanel<Panel_ChatPerson>();
        // The chat is registered with ChatManager before the chat panel shows, and becomes the
        // current chatter after it.
        ChatManager.Inst.UpdateChatter(mChat);

        pcp.SetVisible(true, false, false);
        ChatManager.Inst.ChangeChatter(mChat.Uid);

        SetVisible(false, false, false);
    }

    void OnFriend(GameObject go)
    {
        if (mChat.IsKnown)
        {
            string str = TEXT.MESSAGE("RemoveFriendConfirm");

            // Removal only asks for confirmation here; MsgBoxCallback sends the request later
            // using mChat, which stays set after the panel hides.
            UI.MessageBoxInfo1(str, "MESSAGE_YES", "MESSAGE_NO", false, "UI", MsgBoxCallback);

            SetVisible(false, false, false);
        }
        else
        {
            // The add request needs only a FRIEND_SIMPLE_INFO carrying the uid.
            Message.Server.Game.Protocol.ZC.FRIEND_SIMPLE_INFO info = new Message.Server.Game.Protocol.ZC.FRIEND_SIMPLE_INFO();
            info.uid = mChat.Uid;
            Friend friend = new Friend(info);
            friend.AddFriend(AddFriendResult);

            SetVisible(false, false, false);
        }   
    }

    void MsgBoxCallback(bool isYes)
    {
        if (isYes)
        {
            IFriend friend = new Friend(mChat.Uid);
            friend.Remove(RemoveResult);
        }
    }

    void RemoveResult(Message.Server.Game.Protocol.ZC.PKS_ZC_REMOVE_FRIEND msg)
    {
        if (msg.result == Message.Server.Game.Protocol.ZC.PKS_ZC_REMOVE_FRIEND.Result.SUCCESS)
        {
            UI.FloatingBox(TEXT.MESSAGE("RemoveFriendSuccess"), 100, default(Color), 400);

            // After a successful removal, only one view is refreshed, checked in order: the open
            // chat marks its person as not known, otherwise an open friends list is fetched again.
            if (UI.GetPanel<Panel_ChatPerson>().IsVisible())
            {
                ChatManager.Inst.CurPerson.IsKnown = false;
                ChatManager.Inst.UpdateChatter(ChatManager.Inst.CurPerson);
            }
            else if (UI.GetPanel<Panel_Friends>().IsVisible())
            {
                Friends.GetAllFriends(UI.GetPanel<Panel_Friends>().OnFriendListResult);
            }
        }    
    }

    public void AddFriendResult(Message.Server.Game.Protocol.ZC.PKS_ZC_ADD_FRIEND msg)
    {
        // Floating boxes in this handler are drawn two above the depth of the enclosing UIPanel.
        UIPanel panel = NGUITools.FindInParents<UIPanel>(this.gameObject);

        if (msg.result == Message.Server.Game.Protocol.ZC.PKS_ZC_ADD_FRIEND.Result.SUCCESS)
        {
            mChat.IsKnown = true;
            UI.FloatingBox(TEXT.MESSAGE("AddFriendSuccess"), panel.depth + 2, default(Color), 400);

            if (UI.GetPanel<Panel_ChatPerson>().IsVisible())
            {
                ChatManager.Inst.UpdateChatter(ChatManager.Inst.CurPerson);
            }
        }
        else if(msg.result == Message.Server.Game.Protocol.ZC.PKS_ZC_ADD_FRIEND.Result.FAILED)
        {
            // FAILED shows the "FriendFull" message only when more than 50 friends are stored, for
            // example 51; otherwise no message appears.
            if (Friends.allFriends.Count > 50)
            {
                UI.FloatingBox(TEXT.MESSAGE("FriendFull"), panel.depth + 2, default(Color), 400);
            }
        }
        else if (msg.result == Message.Server.Game.Protocol.ZC.PKS_ZC_ADD_FRIEND.Result.DELETED)
        {
            UI.FloatingBox(TEXT.MESSAGE("CantAddFriendImmed"), panel.depth + 2, default(Color), 400);
        }
    }

    void OnJoinTeamClick(GameObject obj)
    {
        TeamManager.AskJoinTeam(0, mTargetUid, false);
        SetVisible(false, false, false);

        UI.FloatingBox(TEXT.MESSAGE("TeamJoinWait"), 100, default(Color), 600);
    }

    void OnInvitTeamClick(GameObject obj)
    {
        TeamManager.InviteJoinTeam(mTargetUid, mTargetName);
        SetVisible(false, false, false);
    }

    void OnCheckEquipClick(GameObject obj)
    {
        Friends.GetDetail(mTargetUid, DetailResult);

        SetVisible(false, false, false);
    }

    void OnFightClick(GameObject obj)
    {
        Message.Server.Game.Protocol.ZC.FRIEND_SIMPLE_INFO info = new Message.Server.Game.Protocol.ZC.FRIEND_SIMPLE_INFO();
        info.uid = mTargetUid;
        // The fight request carries the target's uid and level.
        info.level = mTargetLevel;
        Friend friend = new Friend(info);
        friend.AskFight();

        SetVisible(false, false, false);
    }

    void DetailResult(Message.Server.Game.Protocol.ZC.PKS_ZC_PLAYER_DETAIL_INFO msg)
    {
        // Clears the wait indicator and then reuses the stored friend, updating its equipment from
        // the message; a player who is not a friend gets a new Friend built from the message. The
        // result goes to the player detail panel.
        UI.ReleaseWait();
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        IFriend target = Friends.GetFriend(msg.uid);
        if (target == null)
        {
            target = new Friend(msg);
        }
        else
        {
            target.SetEquipProp(msg);
        }

        Panel_PlayerDetailInfo perDetail = UI.GetPanel<Panel_PlayerDetailInfo>();
        perDetail.friend = target;
        perDetail.SetVisible(true, false, false);
    }
}
