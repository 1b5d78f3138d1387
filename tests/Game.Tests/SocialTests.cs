// Chat, friends, family, camp and wedding in town: the zone's replies fed to NET's own handlers
// (there is no game server here), the panels' own buttons and inputs, then frames of the loop.
using System;
using Engine.Foundation;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the client's social features end to end. Most facts run inside InTown and feed zone (ZC)
/// messages through GameHost.Reply, then step frames so panels catch up. The two facts built on
/// GameHost.OnServer instead act on a GameServer world, where the server side answers. Facts that
/// build a team clear TeamManager themselves, because InTown's cleanup only clears the save info
/// and changes the scene.
/// </summary>
public class SocialTests
{
    // Runs the job and gives back what it logged; a job ends with no exception in the log.
    static string Logged(Action job)
    {
        // GameHost.Logged runs the job and gives back the text logged while it ran.
        string log = GameHost.Logged(job);
        // Exceptions that the game's handlers catch and log still fail the fact here. The whole
        // log is the assertion message, so a failure shows the trace.
        Assert.False(log.Contains("Exception"), log);
        return log;
    }

    // Clicks the sprite that the panel's script knows by the key.
    static void Click(Component panel, string key)
    {
        // The panel's element table is looked up by key, and the sprite's GameObject is what the
        // click listener is attached to.
        GameObject go = UI.GetUIElement<UISprite>(panel.transform)[key].gameObject;
        // Invokes the registered onClick delegate directly with the sprite as its argument, as
        // NGUI would. If nothing is registered, the delegate is null and this throws.
        UIEventListener.Get(go).onClick(go);
    }

    // Runs the job in town, entered as a new character as the barrack and the zone answer, and
    // goes back to the login after it, as the disconnect box does; the job logs no exception.
    static void InTown(Action job)
    {
        // The character enters the town through GameHost's barrack and zone replies; the arguments
        // are passed as they stand.
        GameHost.NewCharacterEntersTheTown(6, 31, "Mia", 30);
        PKS_ZC_Currencies gold = new PKS_ZC_Currencies();
        // 50000 gold is on the player before any job runs, so the gold-priced steps in the facts
        // start from a known balance.
        gold.list.Add(new PKS_ZC_Coin { type = (int)CurrenciesType.GOLD, value = 50000 });
        GameHost.Reply(gold);
        // Sixty frames let the town scene and its HUD panels finish loading before more replies
        // come.
        GameHost.Frames(60);
        PKS_ZC_QUEST_LIST quests = new PKS_ZC_QUEST_LIST();
        // A single main quest entry, id 1 with count 1, is given.
        quests.MainList.Add(new PKS_ZC_QUEST { quest_id = 1, count = 1 });
        GameHost.Reply(quests);
        // Checked before the job, so a failed town entry fails here and not as a confusing error
        // inside a fact.
        Assert.Equal("Town", Singleton<GameManager>.inst.CurrentScene());
        // The try/finally returns the client to the login even when the job throws, so the next
        // fact starts from the same place.
        try
        {
            Logged(job);
        }
        finally
        {
            // The save info is cleared before the scene change, so the next fact's new character
            // enters without this one's state.
            Singleton<GameManager>.inst.ClearSaveInfo();
            Singleton<GameManager>.inst.ChangeScene("Login");
            // Thirty frames let the Login scene load before the fact ends.
            GameHost.Frames(30);
        }
    }

    // The chat window opened on the map channel, with its input.
    static InputModule OpenChat()
    {
        // The chat bar's Open sprite opens the larger chat window, which takes a few frames to
        // appear.
        Click(UI.GetPanel<Panel_Chat>(), "Open");
        GameHost.Frames(10);
        Panel_ChatAbove above = UI.GetPanel<Panel_ChatAbove>();
        // The Map tab's listener is called with null, so its handler does not rely on the sender
        // argument.
        UIEventListener.Get(above.transform.Find("Tab/Map").gameObject).onClick(null);
        // Confirms that the tab click switched ChatManager's current channel before any line is
        // typed.
        Assert.Equal(DEF_CHAT.Type.Map, ChatManager.Inst.CurType);
        // The input module belongs to the chat window opened above it, and Type writes into it.
        return above.inputModule;
    }

    /// <summary>
    /// Gives every component of type T in the map channel's view, inactive ones included, in
    /// hierarchy order, so [^1] is the newest row.
    /// </summary>
    static T[] Rows<T>() where T : Component
    {
        return ChatManager.Inst.Dic[DEF_CHAT.Type.Map].View.GetComponentsInChildren<T>(true);
    }

    static void Type(InputModule input, string text)
    {
        // Setting UIInput.value stands in for typing. The Send button's listener then reads it as
        // a real send would.
        input.TextInput.value = text;
        UIEventListener.Get(input.transform.Find("TextInput/Send").gameObject).onClick(null);
    }

    /// <summary>
    /// A blank line must be refused with a toast. A real line shows at once as a pending row, and
    /// the server's echo settles that row.
    /// </summary>
    [Fact]
    public void ATypedLineGoesOutAndComesBackIntoItsChannelAsARow()
    {
        InTown(() =>
        {
            InputModule input = OpenChat();
            // The row count before the blank send. An unchanged count afterwards shows that
            // nothing was added.
            int rows = Rows<MsgBaseItem>().Length;
            // Two spaces only: whitespace counts as no input, which gives the InputIsNone toast
            // instead of a row.
            Type(input, "  ");
            GameHost.Frames(2);
            Assert.Equal(rows, Rows<MsgBaseItem>().Length);
            // Toasts are searched inactive ones included, since one may already have faded by the
            // time of the check.
            Assert.Contains(UI.GetRoot().GetComponentsInChildren<Panel_DungeonToast>(true), t => t.transform.Find("Label_Description").GetComponent<UILabel>().text == TEXT.MESSAGE("InputIsNone"));

            Type(input, "hello map");
            // The row exists before any server reply, so the client adds the player's own line
            // locally while it is in flight.
            MsgTextItem row = Rows<MsgTextItem>()[^1];
            Assert.Equal("hello map", row.transform.Find("Text").GetComponent<UILabel>().text);
            // A line of the player's own shows the "Me" label in its name, not the character name.
            Assert.Contains(TEXT.LABEL("Me"), row.transform.Find("Name").GetComponent<UILabel>().text);
            Assert.True(row.isSending);

            // The server hands the line back to the channel: the row is sent, no second row comes.
            PKS_ZC_CHAT_LIST echo = new PKS_ZC_CHAT_LIST();
            // The echo carries the player's own uid and the same content, which is what lets the
            // client match it to the pending row.
            echo.list.Add(new PKS_ZC_CHAT_INFO { uid = PLAYER.current_character_uid, name = "Mia", content = "hello map", chatChannel = (int)DEF_CHAT.Type.Map, level = 30 });
            GameHost.Reply(echo);
            GameHost.Frames(2);
            // Assert.Same checks that the echo updated the existing row object rather than
            // appending a duplicate.
            Assert.Same(row, Rows<MsgTextItem>()[^1]);
            Assert.False(row.isSending);
            // The time stamp is filled in only once the server has echoed the line.
            Assert.NotEqual(string.Empty, row.TimeStamp);
        });
    }

    // Cora's line as the server hands it on; the channel's tab is picked, so its view shows it.
    static void LineFromCora(DEF_CHAT.Type channel, string text)
    {
        PKS_ZC_CHAT_LIST lines = new PKS_ZC_CHAT_LIST();
        // Uid 77 differs from the player's, so this line is handled as another player's.
        lines.list.Add(new PKS_ZC_CHAT_INFO { uid = 77, name = "Cora", content = text, chatChannel = (int)channel, level = 12 });
        GameHost.Reply(lines);
        // The tab's path is built from the enum name, so each DEF_CHAT.Type used here needs a
        // child named like "Tab/Camp" under the panel.
        UIEventListener.Get(UI.GetPanel<Panel_ChatAbove>().transform.Find("Tab/" + channel).gameObject).onClick(null);
        GameHost.Frames(2);
    }

    /// <summary>
    /// Gives the newest text row of the given channel, inactive ones included. With no rows, [^1]
    /// throws IndexOutOfRangeException.
    /// </summary>
    static MsgTextItem LastRow(DEF_CHAT.Type channel)
    {
        return ChatManager.Inst.Dic[channel].View.GetComponentsInChildren<MsgTextItem>(true)[^1];
    }

    [Fact]
    public void AnotherPlayersLinesComeIntoTheirChannelsWithTheirSenderAndTime()
    {
        InTown(() =>
        {
            // The chat bar stands in town, and opens the chat window.
            Assert.True(UI.IsPanelVisible<Panel_Chat>());
            OpenChat();
            // Both lines arrive before either is checked, so a line filed into the wrong channel's
            // view would show up as a wrong last row.
            LineFromCora(DEF_CHAT.Type.Camp, "hi camp");
            LineFromCora(DEF_CHAT.Type.Team, "hi team");
            foreach (DEF_CHAT.Type channel in new[] { DEF_CHAT.Type.Camp, DEF_CHAT.Type.Team })
            {
                MsgTextItem row = LastRow(channel);
                // Each channel's last row must hold its own text, so the Team line must not land
                // in the Camp view or the reverse.
                Assert.Equal(channel == DEF_CHAT.Type.Camp ? "hi camp" : "hi team", row.transform.Find("Text").GetComponent<UILabel>().text);
                Assert.Contains("Cora", row.transform.Find("Name").GetComponent<UILabel>().text);
                Assert.False(row.isSending);
                Assert.NotEqual(string.Empty, row.TimeStamp);
            }
        });
    }

    [Fact]
    public void AnEmoticonPickedFromTheChatGoesIntoTheLine()
    {
        InTown(() =>
        {
            InputModule input = OpenChat();
            Click(UI.GetPanel<Panel_ChatAbove>(), "Emoticon");
            Panel_ChatEmoticon picker = UI.GetPanel<Panel_ChatEmoticon>();
            Assert.True(picker.IsVisible());
            // The second child of the emoticon group is picked; its Sprite_icon carries the click
            // listener.
            GameObject face = picker.transform.Find("_Group_Emoticon").GetChild(1).Find("Sprite_icon").gameObject;
            UIEventListener.Get(face).onClick(face);
            // Picking the face writes its code into the text input and does not send it.
            Assert.Equal("#02", input.TextInput.value);
            Assert.False(picker.IsVisible());
            // The input is emptied so no typed text is left behind when the fact ends.
            input.TextInput.value = string.Empty;
        });
    }

    [Fact]
    public void AVoiceClipIsSentItsFailureShownAndItPlaysAgainAfterEachEnd()
    {
        InTown(() =>
        {
            InputModule input = OpenChat();
            // Switch turns the input from text to voice, which shows the VoiceInput/Voice button.
            Click(UI.GetPanel<Panel_ChatAbove>(), "Switch");
            GameObject voice = input.transform.Find("VoiceInput/Voice").gameObject;
            // Press, hold for 15 frames, and release: this is the press-and-hold gesture that
            // records and then sends a clip.
            UIEventListener.Get(voice).onPress(voice, true);
            GameHost.Frames(15);
            UIEventListener.Get(voice).onPress(voice, false);
            GameHost.Frames(3);

            // The voice service can't be reached: the clip's row shows it undelivered.
            MsgVoiceItem row = Rows<MsgVoiceItem>()[^1];
            // The exclamation mark and the cleared sending flag together show the send failed and
            // is no longer pending.
            Assert.True(row.showExclamation);
            Assert.False(row.isSending);

            // A click plays the clip here, which fails; the next click plays it again instead of stopping it.
            GameObject bubble = row.transform.Find("Voice").gameObject;
            // The first click starts playback, and the frames let the failed play finish.
            UIEventListener.Get(bubble).onClick(bubble);
            GameHost.Frames(2);
            // The second click comes after that failure, so it starts the clip again instead of
            // acting as a stop.
            UIEventListener.Get(bubble).onClick(bubble);
            GameHost.Frames(2);
            // The channel's newest history entry is the clip. The cast throws InvalidCastException
            // if the last entry is not voice data.
            YunvaIM.VoiceMsgData clip = (YunvaIM.VoiceMsgData)ChatManager.Inst.Dic[DEF_CHAT.Type.Map].History[^1];
            // hasPlayed is set by playing, and waitForStop stays false because no stop was ever
            // pending.
            Assert.True(clip.hasPlayed);
            Assert.False(clip.waitForStop);
        });
    }

    // Answers the question box showing the text with yes.
    static void Yes(string text)
    {
        // Boxes are searched inactive ones included, but only a visible box whose message label
        // equals the text counts. Array.Find gives null when none matches, hence the NotNull
        // check.
        Panel_MessageBox box = Array.Find(UI.GetRoot().GetComponentsInChildren<Panel_MessageBox>(true), b => b.IsVisible() && b.transform.Find("Label_Message").GetComponent<UILabel>().text == text);
        Assert.NotNull(box);
        // OnYes is called on the panel directly, not through its button.
        box.OnYes();
    }

    /// <summary>
    /// Gives the friend rows under ScrollView/grid, inactive ones included, in the order the grid
    /// holds them.
    /// </summary>
    static ListItem_Friends[] FriendRows(Panel_Friends panel)
    {
        return panel.transform.Find("ScrollView/grid").GetComponentsInChildren<ListItem_Friends>(true);
    }

    [Fact]
    public void TwoFriendsAreListedOneIsAddedBySearchAndOneDeleted()
    {
        InTown(() =>
        {
            Panel_Friends panel = UI.GetPanel<Panel_Friends>();
            panel.SetVisible(true);
            PKS_ZC_FRIEND_LIST list = new PKS_ZC_FRIEND_LIST();
            // Ann is sent as logged in, while Bob's isLogin is left at its default.
            list.list.Add(new FRIEND_SIMPLE_INFO { uid = 41, name = "Ann", jobId = "JianShi", level = 12, isLogin = true });
            list.list.Add(new FRIEND_SIMPLE_INFO { uid = 42, name = "Bob", jobId = "JianShi", level = 20 });
            GameHost.Reply(list);
            // The rows are expected in the order the server listed the friends.
            Assert.Equal(new[] { "Ann", "Bob" }, Array.ConvertAll(FriendRows(panel), row => row.transform.Find("Label_Name").GetComponent<UILabel>().text));

            // A name with a word of the word check is not searched; a plain one is, and the player found is added.
            Click(panel, "Find");
            UIInput input = panel.transform.Find("FindFriend").GetComponentInChildren<UIInput>();
            input.value = "shitty";
            // The check refuses the name before any search goes out, so the input keeps the text
            // as typed.
            Click(panel, "FindOK");
            Assert.Equal("shitty", input.value);
            input.value = "Zed";
            Click(panel, "FindOK");
            // The search result fills the FindResult area with a friend row for the player found.
            GameHost.Reply(new PKS_ZC_SEARCH_FRIEND_INFO { info = new FRIEND_SIMPLE_INFO { uid = 43, name = "Zed", jobId = "JianShi", level = 15 } });
            // The result row's Func sprite is the add button while it is shown as a search result.
            ListItem_Friends found = panel.transform.Find("FindFriend/FindResult").GetComponentInChildren<ListItem_Friends>(true);
            Assert.Equal("Zed", found.transform.Find("Label_Name").GetComponent<UILabel>().text);
            Click(found, "Func");
            GameHost.Reply(new PKS_ZC_ADD_FRIEND { result = PKS_ZC_ADD_FRIEND.Result.SUCCESS });
            // After the server reports SUCCESS, the added player is the last entry of
            // Friends.allFriends.
            Assert.Equal(43, Friends.allFriends[^1].Uid);

            // The list as the server now sends it; a heart goes to Ann from her row; in delete mode Bob's row removes him once the question is answered and the server agrees.
            Click(panel, "MyFriends");
            // The same message object is extended, so list.list now holds uids 41, 42 and 43 in
            // that order; the indexes used at the end rely on this.
            list.list.Add(new FRIEND_SIMPLE_INFO { uid = 43, name = "Zed", jobId = "JianShi", level = 15 });
            GameHost.Reply(list);
            int hearts = Friends.SendHeartCnt;
            // Row 0 is Ann, the first in the list sent. Outside delete mode, her Func button sends
            // a heart.
            Click(FriendRows(panel)[0], "Func");
            GameHost.Reply(new PKS_ZC_SEND_HEART { result = PKS_ZC_SEND_HEART.RESULT.SUCCESS });
            // The heart counter goes up by one only once the server answers SUCCESS.
            Assert.Equal(hearts + 1, Friends.SendHeartCnt);
            // Delete mode turns each row's Func button into a remove button, which asks its
            // question first.
            Click(panel, "Delete");
            ListItem_Friends bob = Array.Find(FriendRows(panel), row => row.transform.Find("Label_Name").GetComponent<UILabel>().text == "Bob");
            Click(bob, "Func");
            Yes(TEXT.MESSAGE("DoRemoveFriend"));
            GameHost.Reply(new PKS_ZC_REMOVE_FRIEND { result = PKS_ZC_REMOVE_FRIEND.Result.SUCCESS });
            // Bob is gone from allFriends as soon as the server agrees, before any new list
            // arrives. The remaining order is kept: 41 then 43.
            Assert.Equal(new[] { 41, 43 }, Friends.allFriends.ConvertAll(f => f.Uid));
            // The panel asks for the list again and shows it without him.
            GameHost.Frames(2);
            PKS_ZC_FRIEND_LIST after = new PKS_ZC_FRIEND_LIST();
            // Entries 0 and 2 of the extended list are Ann and Zed, the list without Bob.
            after.list.Add(list.list[0]);
            after.list.Add(list.list[2]);
            GameHost.Reply(after);
            Assert.Equal(new[] { "Ann", "Zed" }, Array.ConvertAll(FriendRows(panel), row => row.transform.Find("Label_Name").GetComponent<UILabel>().text));
        });
    }

    // The families to join as the server lists them on the family page's request, and the
    // page's own apply panel.
    static Panel_FamilyApply FamilyPage()
    {
        // Emptied first, so families left from an earlier request cannot mix with the two sent
        // here.
        FamilyManager.Inst.FamilyList.Clear();
        // The page request comes first; the reply after it is the answer the request expects.
        FamilyManager.Inst.RequestFamliyPage();
        PKS_ZC_FAMILY_LIST list = new PKS_ZC_FAMILY_LIST { familyCnt = 2 };
        list.familyList.Add(new PKS_ZC_FAMILY_SIMPLE_INFO { fid = 1, familyName = "Oaks", level = 1, mamberCount = 5, chiefUid = 51, chiefName = "Ann", chiefJob = "JianShi" });
        list.familyList.Add(new PKS_ZC_FAMILY_SIMPLE_INFO { fid = 2, familyName = "Pines", level = 2, mamberCount = 9, chiefUid = 52, chiefName = "Bob", chiefJob = "JianShi" });
        GameHost.Reply(list);
        Panel_FamilyApply apply = UI.GetPanel<Panel_FamilyApply>();
        apply.SetVisible(true);
        // The apply panel is filled from the manager's list, so the panel shows what the reply
        // stored.
        apply.Init(FamilyManager.Inst.GetFamilyList());
        GameHost.Frames(10);
        return apply;
    }

    /// <summary>
    /// Builds a family detail whose only member is the player, with the given title. memberCnt 1
    /// matches that single entry.
    /// </summary>
    static PKS_ZC_FAMILY_DETAIL_INFO FamilyOf(int fid, string name, int title)
    {
        PKS_ZC_FAMILY_DETAIL_INFO detail = new PKS_ZC_FAMILY_DETAIL_INFO { fid = fid, familyName = name, familyLevel = 1, memberCnt = 1, onlineCnt = 1 };
        detail.memberList.Add(new PKS_ZC_FAMILY_MEMBER_INFO { uid = PLAYER.current_character_uid, name = "Mia", job = "JianShi", title = title, level = 30, lastLoginTime = "2026-01-01 10:00:00", isOnline = true });
        return detail;
    }

    [Fact]
    public void AFamilyIsCreatedFromTheFamilyPage()
    {
        InTown(() =>
        {
            Panel_FamilyApply apply = FamilyPage();
            // The family entry at 1 is expected to have a MaxMem of 20.
            Assert.Equal(20, FamilyManager.Inst.FamilyList[1].MaxMem);
            Click(apply, "Create");
            Panel_FamilyCreate create = UI.GetPanel<Panel_FamilyCreate>();
            Assert.True(create.IsVisible());
            Click(create, "Create");
            // Create with the name left empty is refused with the FamilyNameLenError toast, so no
            // request goes out and the panel stays open.
            Assert.Contains(UI.GetRoot().GetComponentsInChildren<Panel_DungeonToast>(true), t => t.transform.Find("Label_Description").GetComponent<UILabel>().text == TEXT.MESSAGE("FamilyNameLenError"));
            create.transform.Find("Title/Input").GetComponent<UIInput>().value = "Willows";
            create.transform.Find("Word").GetComponent<UIInput>().value = "All welcome";
            Click(create, "Create");
            // Result 1 is the success answer that closes the create panel.
            GameHost.Reply(new PKS_ZC_CREATE_FAMILY { result = 1 });
            Assert.False(create.IsVisible());
            // The creator is sent with the Top title, and that title is what makes PlayerIsTop
            // true.
            GameHost.Reply(FamilyOf(3, "Willows", (int)FamilyMemberInfo.Type.Top));
            GameHost.Frames(10);
            Assert.Equal("Willows", FamilyManager.Inst.CurInfo.Name);
            Assert.True(FamilyManager.Inst.PlayerIsTop());
        });
    }

    [Fact]
    public void AFamilyAppliedToIsJoinedWhenItAccepts()
    {
        InTown(() =>
        {
            Panel_FamilyApply apply = FamilyPage();
            Click(apply, "Apply");
            PKS_ZC_JOIN_FAMILY join = new PKS_ZC_JOIN_FAMILY { result = 1 };
            // The reply lists the fids applied to. Fid 2 makes FamilyList[2].Applied true.
            join.list.Add(2);
            GameHost.Reply(join);
            Assert.True(FamilyManager.Inst.FamilyList[2].Applied);
            // The notify gives the family id the player now belongs to; RealTimeFamilyId is
            // checked against it below.
            GameHost.Reply(new PKS_ZC_FAMILY_NOTIFY { fild = 2, level = 2 });
            // Only after the detail arrives do CurInfo and CurMemInfo describe the family that was
            // joined.
            GameHost.Reply(FamilyOf(2, "Pines", (int)FamilyMemberInfo.Type.Normal));
            GameHost.Frames(10);
            Assert.Equal(2, FamilyManager.Inst.RealTimeFamilyId);
            Assert.Equal("Pines", FamilyManager.Inst.CurInfo.Name);
            Assert.NotNull(FamilyManager.Inst.CurMemInfo);
        });
    }

    [Fact]
    public void TheChiefAcceptsWhoAppliedFromTheApplyListAndItBecomesAMember()
    {
        InTown(() =>
        {
            // Called only to bring the family manager and panels to the state the page leaves them
            // in; the returned panel is not used.
            FamilyPage();
            // The player is given the Top title of a family before opening its apply list.
            GameHost.Reply(FamilyOf(3, "Willows", (int)FamilyMemberInfo.Type.Top));
            Panel_FamilyDetail detail = UI.GetPanel<Panel_FamilyDetail>();
            Click(detail, "ApplyList");
            PKS_ZC_FAMILY_APPLY_LIST applied = new PKS_ZC_FAMILY_APPLY_LIST { applyCount = 1 };
            applied.list.Add(new PKS_ZC_FAMILY_APPLICATION_INFO { uid = 77, name = "Cora", job = "JianShi", level = 12, applyTime = "2026-01-01 10:00:00" });
            GameHost.Reply(applied);
            Panel_FamilyApplyList list = UI.GetPanel<Panel_FamilyApplyList>();
            Assert.True(list.IsVisible());
            // Without includeInactive, only the visible rows are searched, and the one with uid 77
            // is the applicant.
            ListItem_FamilyApply row = Array.Find(list.GetComponentsInChildren<ListItem_FamilyApply>(), r => r.Info.Uid == 77);
            Assert.Contains(row.GetComponentsInChildren<UILabel>(), label => label.text == "Cora");

            // The chief's accept on her row; the server takes her in: her row goes, she is a member.
            Click(row, "Accept");
            PKS_ZC_FAMILY_APPLICATION_AGREE agreed = new PKS_ZC_FAMILY_APPLICATION_AGREE { result = 1 };
            // removeApplyList names the applications to drop, and newMemberList gives the member
            // to add; this one answer does both.
            agreed.removeApplyList.Add(77);
            agreed.newMemberList.Add(new PKS_ZC_FAMILY_MEMBER_INFO { uid = 77, name = "Cora", job = "JianShi", title = (int)FamilyMemberInfo.Type.Normal, level = 12, lastLoginTime = "2026-01-01 10:00:00", isOnline = true });
            GameHost.Reply(agreed);
            GameHost.Frames(5);
            // The row is hidden rather than destroyed, so the reference from before the answer is
            // still usable here.
            Assert.False(row.gameObject.activeSelf);
            Assert.Empty(FamilyManager.Inst.CurInfo.ApplyList);
            Assert.False(FamilyManager.Inst.HasApplyEvent);
            // Two members: the player from FamilyOf plus the accepted applicant.
            Assert.Equal(2, FamilyManager.Inst.CurInfo.TotalMemCnt);
            list.SetVisible(false);
        });
    }

    /// <summary>
    /// Sends one currency message holding each (type, value) pair in order.
    /// </summary>
    static void Currencies(params (CurrenciesType type, int value)[] coins)
    {
        PKS_ZC_Currencies msg = new PKS_ZC_Currencies();
        // Only the types listed are sent; a check below relies on a type left out keeping its
        // earlier value.
        foreach ((CurrenciesType type, int value) in coins)
            msg.list.Add(new PKS_ZC_Coin { type = (int)type, value = value });
        GameHost.Reply(msg);
    }

    static string Text(Component panel, string key)
    {
        // Reads the text of the panel's label known by the key in its element table.
        return UI.GetUIElement<UILabel>(panel.transform)[key].text;
    }

    [Fact]
    public void TheBlessingPanelShowsTheCountsAfterABlessingAndRefusesOneBeyondTheGold()
    {
        InTown(() =>
        {
            // The family page of the camp screen, as the member's family comes.
            Panel_Camp camp = UI.GetPanel<Panel_Camp>();
            // The camp screen is set up with the argument as it stands before it is shown.
            camp.Init(2);
            camp.SetVisible(true);
            GameHost.Frames(5);
            // Unity's SendMessage calls OnClick on the tab's components, which is how NGUI buttons
            // are clicked here.
            camp.transform.Find("TabGroup/Tab2").gameObject.SendMessage("OnClick");
            GameHost.Reply(FamilyOf(3, "Willows", (int)FamilyMemberInfo.Type.Normal));
            GameHost.Frames(5);
            // The balances are set directly: 1500 gold, 10 gold blessings left, 5 diamond
            // blessings left, no contribution.
            Currencies((CurrenciesType.GOLD, 1500), (CurrenciesType.FamilyBlessGold, 10), (CurrenciesType.FamilyBlessDiamond, 5), (CurrenciesType.FamilyContribution, 0));
            Click(camp.GetComponentInChildren<Panel_FamilyDetail>(), "Bless");
            Panel_FamilyBless bless = UI.GetPanel<Panel_FamilyBless>();
            Assert.True(bless.IsVisible());
            // The first blessing's price shows as 1000, within the 1500 gold held.
            Assert.Equal("1000", Text(bless, "GoldCost"));

            // The server takes FamilyBlessRest's first price and counts the blessing; the open panel follows.
            Click(bless, "DailyBless");
            GameHost.Reply(new PKS_ZC_FAMILY_BLESS { result = 1, contribution = 10 });
            // The balances after the blessing, as the server would send them: 1500 - 1000 = 500
            // gold, blessings 10 - 1 = 9, contribution 0 + 10 = 10. The diamond count is left out.
            Currencies((CurrenciesType.GOLD, 500), (CurrenciesType.FamilyBlessGold, 9), (CurrenciesType.FamilyContribution, 10));
            // The [-] after each number is NGUI's end-of-colour tag, so the counts are matched as
            // coloured text ending there.
            Assert.Contains("9[-]", Text(bless, "DailyRest"));
            // The next price is 2000, which is more than the 500 gold left.
            Assert.Equal("2000", Text(bless, "GoldCost"));
            Assert.Contains("10[-]", Text(bless, "ContributionValue"));
            // The diamond count was not in the last currency message, so the panel still shows the
            // 5 from before.
            Assert.Contains("5[-]", Text(bless, "DiamondRest"));

            // The second costs more gold than is left: refused with the question to buy gold.
            Click(bless, "DailyBless");
            // Without includeInactive, only active boxes are searched, and the one asking about
            // gold must also be visible.
            Panel_MessageBox box = Array.Find(UI.GetRoot().GetComponentsInChildren<Panel_MessageBox>(), b => b.IsVisible() && b.transform.Find("Label_Message").GetComponent<UILabel>().text == TEXT.LABEL("NOT_ENOUGH_GOLD"));
            Assert.NotNull(box);
            // Declining the gold question leaves the blessing unbought.
            box.OnNo();
            bless.SetVisible(false);
            camp.SetVisible(false);
        });
    }

    [Fact]
    public void AnUnlockOfTheFrozenContributionIsToldAsDoneOnlyWhenTheServerDidIt()
    {
        InTown(() =>
        {
            // Counts the success toasts, inactive ones included. The count is compared before and
            // after, so toasts from earlier in the fact do not matter.
            Func<int> unlocked = () => Array.FindAll(UI.GetRoot().GetComponentsInChildren<Panel_DungeonToast>(true), t => t.transform.Find("Label_Description").GetComponent<UILabel>().text == TEXT.MESSAGE("FamilyUnlockSuccess")).Length;
            int before = unlocked();
            // Result 2 must add no success toast.
            GameHost.Reply(new PKS_ZC_UNFREEZE_FAMILY_CONTRIBUTION { result = 2 });
            Assert.Equal(before, unlocked());
            // Result 1 adds exactly one.
            GameHost.Reply(new PKS_ZC_UNFREEZE_FAMILY_CONTRIBUTION { result = 1 });
            Assert.Equal(before + 1, unlocked());
        });
    }

    [Fact]
    public void ACampChosenOnTheCampSelectionIsJoinedWhenTheServerAgrees()
    {
        InTown(() =>
        {
            Panel_CampSelect select = UI.GetPanel<Panel_CampSelect>();
            select.Init();
            select.SetVisible(true);
            // The panel's first description label is expected to hold the text given for the first
            // camp.
            Assert.Equal("The Freedom alliance", select.transform.Find("Label_Detail1").GetComponent<UILabel>().text);
            Click(select, "selectL");
            // Every info box, hidden ones included, gets its Yes button clicked; the one opened by
            // selectL confirms the choice.
            foreach (Panel_MessageBoxInfo1 box in UI.GetRoot().GetComponentsInChildren<Panel_MessageBoxInfo1>(true))
                box.transform.Find("Button_Yes").gameObject.SendMessage("OnClick");
            // The join takes effect only on this reply, not on the click.
            GameHost.Reply(new PKS_ZC_JOININ_CAMP { CampId = 1, Result = true });
            GameHost.Frames(10);
            Assert.Equal(Util.CampType.camp1, PLAYER.CurrentActorInfo.Camp);
            // The joined camp's totems must be loaded as well: four of them.
            Assert.Equal(4, CampManager.CurCamp.totemList.Count);
            Assert.False(select.IsVisible());
        });
    }

    [Fact]
    public void TheWeddingPanelOpensAndSendsItsRequest()
    {
        InTown(() =>
        {
            Panel_Wedding wedding = UI.GetPanel<Panel_Wedding>();
            wedding.SetVisible(true);
            GameHost.Frames(5);
            Assert.True(wedding.IsVisible());

            // A barrage line goes out and the input empties; the same line again is refused.
            UIInput input = UI.GetUIElement<UILabel>(wedding.transform)["Input"].GetComponent<UIInput>();
            input.value = "Congratulations";
            Click(wedding, "SendBtn");
            // An empty input after the click shows the barrage line was accepted and sent.
            Assert.Equal(string.Empty, input.value);
            input.value = "Congratulations";
            // The same text sent a second time in a row is refused with the BarrageRepeat toast.
            Click(wedding, "SendBtn");
            Assert.Contains(UI.GetRoot().GetComponentsInChildren<Panel_DungeonToast>(true), t => t.transform.Find("Label_Description").GetComponent<UILabel>().text == TEXT.MESSAGE("BarrageRepeat"));
        });
    }

    [Fact]
    public void APlayerInvitedFromItsChatLineJoinsTheTeamAndIsListed()
    {
        InTown(() =>
        {
            // TeamManager is cleared in this finally because InTown's own cleanup does not reset
            // team state, and a team left behind would break later team facts.
            try
            {
                OpenChat();
                LineFromCora(DEF_CHAT.Type.Team, "hi");
                // Clicking the sender's head icon on a chat row opens the communicate menu for
                // that player.
                GameObject head = LastRow(DEF_CHAT.Type.Team).transform.Find("HeadIcon").gameObject;
                UIEventListener.Get(head).onClick(head);
                Panel_Communicate menu = UI.GetPanel<Panel_Communicate>();
                Assert.True(menu.IsVisible());
                Click(menu, "InviteTeam");
                // The menu closes as soon as the invite goes out.
                Assert.False(menu.IsVisible());

                // The server makes the team with the captain in it, then Cora agrees and joins.
                int me = PLAYER.current_character_uid;
                // The team must exist before members are added, so CREATE_TEAM comes before any
                // TEAM_MEMBER.
                GameHost.Reply(new PKS_ZC_CREATE_TEAM { teamID = 5, captainUid = me });
                GameHost.Reply(new PKS_ZC_TEAM_MEMBER { uid = me, charName = "Mia", level = 30, job = "JianShi", isOnline = true });
                // The invitee's agreement arrives before its member entry, as in the reply order
                // the game receives.
                GameHost.Reply(new PKS_ZC_ANSWER_INVITE_JOIN_TEAM { agree = true, inviterName = "Cora", inviterLevel = 12 });
                GameHost.Reply(new PKS_ZC_TEAM_MEMBER { uid = 77, charName = "Cora", level = 12, job = "JianShi", isOnline = true });
                GameHost.Frames(5);
                CaptainListsMember(77);
            }
            finally
            {
                TeamManager.Clear();
            }
        });
    }

    // The captain's team of two, the other shown in the HUD's team slot.
    static void CaptainListsMember(int uid)
    {
        // The checks need the captain's uid to be the player's and the team to hold exactly the
        // captain plus one.
        Assert.True(TeamManager.IsCaptain);
        Assert.Equal(2, TeamManager.myTeam.memberList.Count);
        // GetComponentInChildren without includeInactive only finds an active team slot, so a
        // hidden slot fails on the uid check.
        Widget_TeamItem slot = UI.GetPanel<Panel_PlayerInfoSimple>().GetComponentInChildren<Widget_TeamItem>();
        Assert.Equal(uid, slot.member.uid);
        Assert.True(slot.gameObject.activeInHierarchy);
    }

    // The server's team of the captain and the other as it sends them to the captain.
    static void TeamWith(int uid, string name, string job)
    {
        // Sends the messages that form a two-member team led by the player, then waits five frames
        // for the HUD to follow.
        int me = PLAYER.current_character_uid;
        GameHost.Reply(new PKS_ZC_CREATE_TEAM { teamID = 5, captainUid = me });
        GameHost.Reply(new PKS_ZC_TEAM_MEMBER { uid = me, charName = "Mia", level = 30, job = "JianShi", isOnline = true });
        GameHost.Reply(new PKS_ZC_TEAM_MEMBER { uid = uid, charName = name, level = 12, job = job, isOnline = true });
        GameHost.Frames(5);
    }

    // Against the stand-in: the captain of a team it made is asked about Cora, who asked to join
    // it; the captain's yes goes out as the agreement for Cora's uid, which makes her a member.
    [Fact]
    public void APlayerWhoAsksToJoinIsAskedAboutAndJoinsWhenTheCaptainSaysYes()
    {
        // Runs on GameHost's server as account "asked" with character "Mia". The body starts once
        // the actor exists and no map transform is going on.
        Logged(() => GameHost.OnServer("asked", "Mia", () => PLAYER.CurrentActor != null && !PLAYER.MapTransforming, () =>
        {
            try
            {
                GameServer.World world = GameHost.Server.World;
                // A second character is made on the server's world with a fresh uid, so it is told
                // apart from the player.
                GameServer.Character cora = new GameServer.Character { Info = new Message.Server.Barrack.Protocol.Client.PKS_BC_CHARACTER_INFO { uid = world.NextUid(), charName = "Cora" } };
                world.Login("cora").Characters.Add(cora);
                // The client asks the server for a team, and FramesUntil waits until the server's
                // answer makes the player captain.
                TeamManager.CreateTeam(0, 0);
                Assert.True(GameHost.FramesUntil(() => TeamManager.IsCaptain));
                GameServer.Team team = world.Find(0, "Mia").Team;
                // The world is locked while the team's Asks list is changed, and the other
                // character's ask to join is put there directly.
                lock (world)
                    team.Asks.Add(cora);
                // The captain's link is sent the ask, carrying the other character's uid, which is
                // the uid the client's yes goes back with.
                world.LinkOf(team.Captain).Send(new PKS_ZC_ASK_JOIN_TEAM { applyUid = cora.Info.uid });
                Assert.True(GameHost.FramesUntil(() => ShopTests.MessageBoxShows(TEXT.MESSAGE("TeamAskJoin"))));
                Yes(TEXT.MESSAGE("TeamAskJoin"));
                // Membership is checked on the server's team, so it is the server that took the
                // other character in after the yes.
                Assert.True(GameHost.FramesUntil(() => team.Members.Contains(cora)));
            }
            finally
            {
                TeamManager.Clear();
            }
        }));
    }

    [Fact]
    public void AWeddingDatePickedAtThePriestGoesWithTheProposalToThePartnerOfTheTeam()
    {
        InTown(() =>
        {
            try
            {
                TeamWith(77, "Cora", "JianShi");
                // An engagement SUCCESS from the server opens the priest panel.
                GameHost.Reply(new PKS_ZC_LOVER_GET_ENGAGEMENT { Result = PKS_ZC_LOVER_GET_ENGAGEMENT.RESULT.SUCCESS });
                Panel_WeddingPriestCheck priest = UI.GetPanel<Panel_WeddingPriestCheck>();
                Assert.True(priest.IsVisible());

                // The times offered; the second is picked on its toggle and made sure.
                Click(priest, "ChooseDate");
                // The times come as one string whose entries are separated by '|'; three are
                // offered here.
                GameHost.Reply(new PKS_ZC_LOVER_GET_WEDDINGTIMES { weddingTimes = "2026.12.14:1|2026.12.14:2|2026.12.15:1" });
                Panel_ChooseWeddingDate choose = UI.GetPanel<Panel_ChooseWeddingDate>();
                GameHost.Frames(2);
                // Toggle2 selects the second entry, and Sure takes it as the chosen time.
                choose.transform.Find("Sprite_bg/Toggle2").gameObject.SendMessage("OnClick");
                Click(choose, "Sure");
                // The manager holds the chosen entry exactly as it appeared in the list.
                Assert.Equal("2026.12.14:2", WeddingManager.inst.weddingTime);
                GameHost.Reply(new PKS_ZC_LOVER_CHOOSE_WEDDINGTIME { Result = PKS_ZC_LOVER_CHOOSE_WEDDINGTIME.RESULT.SUCCESS });
                GameHost.Frames(2);
                Assert.Equal("Cora", Text(priest, "PartnerName"));
                // The chosen entry is split at ':': the part before it fills the format's first
                // slot and "2" the second.
                Assert.Equal(string.Format(TEXT.LABEL("WeddingTimeListEntity"), "2026.12.14", "2"), Text(priest, "Time"));

                // The proposal goes out; the partner's yes comes back with the time.
                Click(priest, "Registry");
                GameHost.Frames(1);
                // Unity overloads == for destroyed objects, so this shows the priest panel was
                // destroyed once the proposal went out.
                Assert.True(priest == null);
                // The manager's chosen time is cleared when the proposal is sent.
                Assert.Equal(string.Empty, WeddingManager.inst.weddingTime);
                // The partner's yes opens the invitation confirmation panel.
                GameHost.Reply(new PKS_ZC_LOVER_GET_MARRIED_ANSWER { Result = PKS_ZC_LOVER_GET_MARRIED_ANSWER.RESULT.SUCCESS, name = "Cora", weddingTime = "2026.12.14:2" });
                Panel_ConfirmWeddingInvite confirm = UI.GetPanel<Panel_ConfirmWeddingInvite>();
                Assert.True(confirm.IsVisible());
                confirm.SetVisible(false);
            }
            finally
            {
                TeamManager.Clear();
            }
        });
    }

    [Fact]
    public void TheWeddingPageShowsTheLoverCardOrThatThereIsNone()
    {
        InTown(() =>
        {
            Panel_Camp camp = UI.GetPanel<Panel_Camp>();
            camp.Init(2);
            camp.SetVisible(true);
            GameHost.Frames(5);
            // An empty card id means there is no certificate. The reply comes before the click, so
            // the page's check reads it.
            GameHost.Reply(new PKS_ZC_LOVER_GET_LOVER_CARDINFO { loverCardId = string.Empty });
            Click(camp, "LoversGift");
            // With no card, the LoversGift click gives the NoMarriedCertificate toast instead of a
            // panel.
            Assert.Contains(UI.GetRoot().GetComponentsInChildren<Panel_DungeonToast>(true), t => t.transform.Find("Label_Description").GetComponent<UILabel>().text == TEXT.MESSAGE("NoMarriedCertificate"));

            // With a card id, the same click opens the certificate panel.
            GameHost.Reply(new PKS_ZC_LOVER_GET_LOVER_CARDINFO { loverCardId = "101", loverName = "Cora", jobID = "JianShi", weddingTime = "2026-01-01 10:00:00", happinessValue = 3 });
            Click(camp, "LoversGift");
            Panel_MarriageCertificate card = UI.GetPanel<Panel_MarriageCertificate>();
            Assert.True(card.IsVisible());
            card.SetVisible(false);
            camp.SetVisible(false);
        });
    }

    [Fact]
    public void AWhisperThatCameBeforeThePrivateChatOpenedShowsInIt()
    {
        InTown(() =>
        {
            PKS_ZC_CHAT_LIST whisper = new PKS_ZC_CHAT_LIST();
            whisper.list.Add(new PKS_ZC_CHAT_INFO { uid = 78, name = "Bram", content = "psst", chatChannel = (int)DEF_CHAT.Type.Personal, level = 5 });
            // The whisper arrives while the private chat panel is still closed.
            GameHost.Reply(whisper);
            Click(UI.GetPanel<Panel_Chat>(), "Person");
            GameHost.Frames(5);
            Panel_ChatPerson person = UI.GetPanel<Panel_ChatPerson>();
            Assert.True(person.IsVisible());
            // The sender of the whisper appears exactly once in the list of chat partners.
            Assert.Single(person.GetComponentsInChildren<ListItem_Chater>(true), hud => hud.Uid == 78);
            // The earlier line is in the private view once the panel opens, so lines that come
            // before the panel exists are kept for it.
            Assert.Contains(person.transform.Find("Table/Person").GetComponentsInChildren<MsgTextItem>(true), row => row.transform.Find("Text").GetComponent<UILabel>().text == "psst");
            person.SetVisible(false);
        });
    }

    [Fact]
    public void AnInvitationTheServerRefusesShowsItsReason()
    {
        InTown(() =>
        {
            // A refusal with result 4 must show the text asserted below as a toast.
            GameHost.Reply(new PKS_ZC_INVITE_JOIN_TEAM { inviteUid = 78, result = 4 });
            Assert.Contains(UI.GetRoot().GetComponentsInChildren<Panel_DungeonToast>(true), t => t.transform.Find("Label_Description").GetComponent<UILabel>().text == "That player is in a team already");
        });
    }

    static void YesToTheBox()
    {
        // Clicks Yes on every info box, inactive ones included, by sending OnClick to each
        // Button_Yes.
        foreach (Panel_MessageBoxInfo1 box in UI.GetRoot().GetComponentsInChildren<Panel_MessageBoxInfo1>(true))
            box.transform.Find("Button_Yes").gameObject.SendMessage("OnClick");
    }

    [Fact]
    public void ACampLeftToChanceGivesItsRewardAndTheChangeIsRefusedWithoutItsPrice()
    {
        // Runs on GameHost's server as account "camper". The body starts once the actor exists and
        // no map transform is going on.
        Logged(() => GameHost.OnServer("camper", "Camper",
            () => PLAYER.CurrentActor != null && !PLAYER.MapTransforming,
            () =>
            {
                Panel_CampSelect select = UI.GetPanel<Panel_CampSelect>();
                select.Init();
                select.SetVisible(true);
                Click(select, "Random");
                YesToTheBox();
                // The diamond balance must equal the random-camp reward exactly, and the reward
                // must be above zero, so the reward alone makes up the balance.
                Assert.True(GameHost.FramesUntil(() => PLAYER.Currrencise[CurrenciesType.Diamond] == CampManager.RandomReward && CampManager.RandomReward > 0));

                // The change costs CampConfig's 20 diamonds, more than the reward.
                select = UI.GetPanel<Panel_CampSelect>();
                select.Init();
                select.SetVisible(true);
                Click(select, "Change");
                YesToTheBox();
                // The change is refused on price with the NOTENOUGH_DIAMOND box.
                Assert.True(GameHost.FramesUntil(() => Array.Exists(UI.GetRoot().GetComponentsInChildren<Panel_MessageBox>(), b => b.IsVisible() && b.transform.Find("Label_Message").GetComponent<UILabel>().text == TEXT.MESSAGE("NOTENOUGH_DIAMOND"))));
                // The balance is still just the reward, so the refused change took nothing.
                Assert.Equal(CampManager.RandomReward, PLAYER.Currrencise[CurrenciesType.Diamond]);
                select.SetVisible(false);
            }));
    }
}
