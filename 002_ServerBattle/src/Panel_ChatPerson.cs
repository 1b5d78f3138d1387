/*
 * Private chat window. It has a scrollable list of chat partners on one side and a message view,
 * and the partner being shown is held in ChatManager.Inst.CurPerson. OnOpen makes the newest
 * chatter current and registers this panel's InputModule as ChatManager's person input. It also
 * hides the partner list until it has been laid out. Friend add and remove responses update the
 * chatter's IsKnown flag, push the change back to ChatManager and swap the Add sprite.
 */
using UnityEngine;
using System.Collections;
using System;
using YunvaIM;
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;

public class Panel_ChatPerson : IPanel
{

    /// <summary>
    /// The switch button shows the icon of the mode you would switch to: the keyboard icon while in
    /// voice mode, the voice icon otherwise.
    /// </summary>
    const string VoiceIcon = "voice";
    const string KeyboardIcon = "keyboard";
    /// <summary>
    /// This is reassigned on every UpdateInputMode call, so it always holds the module found most
    /// recently.
    /// </summary>
    public InputModule inputModule;

    UIInput mInput;
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    bool mIsVoiceMode;
    Transform mTrans;

    // Chat hud
    UIScrollView mHudScroll;
    PersonHudTable mHudTable;

    // Chat view
    PersonMsgView mView;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_ChatPerson>(this);

        mTrans = transform;
        mLabels = UI.GetUIElement<UILabel>(mTrans);
        mSprites = UI.GetUIElement<UISprite>(mTrans);

        SetShowPosition(new Vector2(-49f, -161f));

        mInput = mSprites["Input"].transform.GetComponent<UIInput>();

        mHudScroll = mTrans.Find("ChatTable").GetComponent<UIScrollView>();
        mHudTable = mTrans.Find("ChatTable/Table").GetComponent<PersonHudTable>();
        // After each layout pass the scroll view resets, so the partner list starts at its top.
        mHudTable.onReposition = () => { mHudScroll.ResetPosition(); };

        mView = mTrans.Find("Table/Person").GetComponent<PersonMsgView>();

        InitChannel(mView);
        InitInput();
        InitListener();

    }

    protected override void OnOpen()
    {
        mLabels["Time"].text = DateTime.Now.ToString("yyyy-MM-dd hh:mm");

        ChatManager.Inst.CurPerson = ChatManager.Inst.GetNewestChatter();

        // The partner list stays transparent while it repositions. ShowTable sets alpha back to 1
        // after 0.1 s.
        mHudTable.transform.parent.GetComponent<UIPanel>().alpha = 0;

        if (ChatManager.Inst.CurPerson != null)
        {
            ChatManager.Inst.ChangeChatter(ChatManager.Inst.CurPerson.Uid);
        }
        
        // The input is wired again on every open. Sends go to PersonView, and the module is marked
        // as non-channel. Registering it as PersonInput lets the emoticon panel target it, and
        // pressing the text field hides the emoticons.
        inputModule.ActionSendOnClick = ChatManager.Inst.PersonView.OnSendMsg;
        inputModule.ChannelMode = false;
        ChatManager.Inst.PersonInput = inputModule;
        ChatManager.Inst.PersonInput.TextInput.OnPressEvent = ChatManager.Inst.HideEmoticon;

        mHudTable.Reposition();

        // Invoke looks the method up by its name string, so renaming ShowTable silently stops the
        // list from reappearing.
        Invoke("ShowTable", 0.1f);
    }

    public void ShowTable()
    {
        mHudTable.transform.parent.GetComponent<UIPanel>().alpha = 1;
    }

    /// <summary>
    /// This runs only when started with StartCoroutine. It repositions the partner list after 0.5
    /// s.
    /// </summary>
    IEnumerator DelayHudReposition()
    {
        yield return new WaitForSeconds(0.5f);

        mHudTable.Reposition();
    }

    protected override void OnInvalidate()
    {

    }

    void InitListener()
    {
        var tab = mTrans.FindChild("Tab");

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;

        UIEventListener.Get(mSprites["Menu"].gameObject).onClick = OnMenuClick;
    }

    void OnMenuClick(GameObject obj)
    {
        var chat = ChatManager.Inst.CurPerson;
        if (chat != null)
        {
            var panel = UI.GetPanel<Panel_Communicate>();
            // The menu gets a new PersonChat with copied fields, not the CurPerson object itself.
            var target = new PersonChat();
            target.Name = chat.Name;
            target.Uid = chat.Uid;
            target.Hud = chat.Hud;
            target.Level = chat.Level;
            target.IsKnown = chat.IsKnown;

            panel.SetTargetInfo(target);
            panel.SetVisible(true);
            panel.transform.localPosition = new Vector2(195f, -125f);
        }
    }

    void OnCheckEquip(GameObject obj)
    {
        Friends.GetDetail(ChatManager.Inst.CurPerson.Uid, DetailResult);
    }

    void DetailResult(PKS_ZC_PLAYER_DETAIL_INFO msg)
    {

        UI.ReleaseWait();
        SOUND.PlaySound(SOUND_PATH.BtnClick6);

        // An existing friend entry is reused and given the equipment data. Otherwise a new Friend
        // is built from the message.
        IFriend player = Friends.GetFriend(msg.uid);
        if (player == null)
            player = new Friend(msg);
        else
            player.SetEquipProp(msg);

        Panel_PlayerDetailInfo panel = UI.GetPanel<Panel_PlayerDetailInfo>();
        panel.friend = player;
        panel.SetVisible(true);
    }

    void OnInvitTeam(GameObject obj)
    {
        TeamManager.InviteJoinTeam(ChatManager.Inst.CurPerson.Uid, ChatManager.Inst.CurPerson.Name);
    }

    void OnApplyTeam(GameObject obj)
    {
        TeamManager.AskJoinTeam(0, ChatManager.Inst.CurPerson.Uid);
    }

    void OnAddClick(GameObject obj)
    {
        // For a stranger, a friend request is sent when there is room, or the list-full message is
        // shown. For a friend, a confirmation box is shown, and MsgBoxCallback sends the removal
        // only on yes.
        if (!ChatManager.Inst.CurPerson.IsKnown)
        {
            IFriend f = new Friend(ChatManager.Inst.CurPerson.Uid);
            if(Friends.CanAddFriend)
            {
                Friends.curFriend = f;
                f.AddFriend(AddFriendResult);
            }
            else
            {
                UI.FloatingBox(TEXT.MESSAGE("FriendFull"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
        }
        else
        {
            string content = TEXT.MESSAGE("RemoveFriendConfirm");
            UI.MessageBoxInfo1(content, "MESSAGE_YES", "MESSAGE_NO", false, "UI", MsgBoxCallback);
        }
    }

    void MsgBoxCallback(bool isYes)
    {
        if (isYes)
        {
            IFriend f = new Friend(ChatManager.Inst.CurPerson.Uid);
            f.Remove(RemoveResult);

        }
    }

    void RemoveResult(PKS_ZC_REMOVE_FRIEND msg)
    {
        // Results other than SUCCESS leave the state and sprite unchanged.
        if (msg.result == PKS_ZC_REMOVE_FRIEND.Result.SUCCESS)
        {
            ChatManager.Inst.CurPerson.IsKnown = false;
            ChatManager.Inst.UpdateChatter(ChatManager.Inst.CurPerson);
            mSprites["Add"].spriteName = "add";
        }
    }

    public void AddFriendResult(PKS_ZC_ADD_FRIEND msg)
    {
        // The enclosing panel's depth is used so the failure messages draw two layers above it.
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (msg.result == PKS_ZC_ADD_FRIEND.Result.SUCCESS)
        {
            UI.FloatingBox(TEXT.MESSAGE("AddFriendSuccess"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");

            ChatManager.Inst.CurPerson.IsKnown = true;
            ChatManager.Inst.UpdateChatter(ChatManager.Inst.CurPerson);
            mSprites["Add"].spriteName = "remove";
        }
        else if (msg.result == PKS_ZC_ADD_FRIEND.Result.FAILED)
        {
            // A FAILED result shows the full-list message only when the local list holds more than
            // 50 friends. Otherwise nothing is shown.
            if (Friends.allFriends.Count > 50)
            {
                UI.FloatingBox(TEXT.MESSAGE("FriendFull"), panel.depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
        }
        else if (msg.result == PKS_ZC_ADD_FRIEND.Result.DELETED)
        {
            UI.FloatingBox(TEXT.MESSAGE("CantAddFriendImmed"), panel.depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
    }

    public IEnumerator ReflushTableDelay(PersonChatTable table)
    {
        yield return new WaitForSeconds(0.01f);
        table.Reposition();

        // At this point mTable still holds the previous table, so the old table is hidden before
        // the new one is stored and shown one frame later.
        HideTableItems();

        mTable = table;
        Invoke("ShowTableItems", Time.deltaTime);
    }

    PersonChatTable mTable;
    void HideTableItems()
    {
        if (mTable)
        {
            mTable.SetEnable(false);
        }
    }

    void ShowTableItems()
    {
        if (mTable)
        {
            mTable.gameObject.SetActive(true);

            // Every child of the table gets alpha 1, which reveals the items of the table that was
            // just stored.
            for (int i = 0, imax = mTable.transform.childCount; i < imax; ++i)
            {
                var widget = mTable.transform.GetChild(i).GetComponent<UIWidget>();
                widget.alpha = 1;
            }
        }
    }

    void InitChannel(PersonMsgView view)
    {
        view.Init();
        view.Open();
    }


    void InitInput()
    {
        UpdateInputMode(false);
    }

    void UpdateInputMode(bool voiceMode)
    {
        // Exactly one of the text and voice inputs is active. The InputModule is then fetched
        // again and reopened with null.
        var entry = mTrans.FindChild("Input");

        var textInput = entry.FindChild("TextInput");
        var voiceInput = entry.FindChild("VoiceInput");

        textInput.gameObject.SetActive(!voiceMode);
        voiceInput.gameObject.SetActive(voiceMode);

        entry.gameObject.SetActive(true);

        inputModule = this.transform.FindChild("Input").GetComponent<InputModule>();
        inputModule.Open(null);
    }

    #region Handlers

    void OnCloseClick(GameObject go)
    {
        ChatManager.Inst.HideEmoticon();
        SetVisible(false);
    }

    void OnModeClick(GameObject go)
    {
        // Switching modes swaps the active input child and sets the switch icon to the other mode.
        mIsVoiceMode = !mIsVoiceMode;

        UpdateInputMode(mIsVoiceMode);

        if (mIsVoiceMode)
        {
            mSprites["Switch"].spriteName = KeyboardIcon;
        }
        else
        {
            mSprites["Switch"].spriteName = VoiceIcon;
        }
    }
    #endregion

    // The person chatter
    public void SetChatter()
    {
        // The header uses the friend format or the stranger format depending on IsKnown, or is
        // empty when there is no current chatter. UpdateChatter runs in every case, including when
        // chat is null.
        var chat = ChatManager.Inst.CurPerson;
        if (chat != null)
        {
            if (chat.IsKnown)
            {
                mLabels["Name"].text = string.Format(TEXT.LABEL("ChatWithFriend"), chat.Name);
            }
            else
            {
                mLabels["Name"].text = string.Format(TEXT.LABEL("ChatWith"), chat.Name);
            }
        }
        else
        {
            mLabels["Name"].text = string.Empty;
        }

        ChatManager.Inst.UpdateChatter(chat);
    }

    public void AddChatter(PersonChat chat)
    {
        AddHud(chat);
        mView.AddTable(chat);
        // The hud entry and the message table are always added. The list refresh and focus check
        // run only when the panel is visible, 0.1 s later through the method name.
        if (IsVisible())
            Invoke("ResetHudList", 0.1f);
    }

    public void RemoveHud(PersonChat chat)
    {
        // Destroy takes effect at the end of the frame. Clearing ChatItem right away keeps later
        // code from using the old item.
        Destroy(chat.ChatItem.gameObject);
        chat.ChatItem = null;
    }

    public void AddHud(PersonChat chat)
    {
        ListItem_Chater table = UI.CreateListItem<ListItem_Chater>(mHudTable.transform, Vector3.zero, null, "UI/ListItem/Chat/");
        table.Init(chat);
        mHudTable.Reposition();
    }

    public void ResetHudList()
    {
        // Layout runs first, then each partner item checks its focus, and finally the header label
        // is refreshed.
        mHudTable.Reposition();
        ListItem_Chater[] itemList = mHudTable.GetComponentsInChildren<ListItem_Chater>();
        foreach (ListItem_Chater item in itemList)
        {
            item.CheckFocus();
        }

        SetChatter();
    }
}
