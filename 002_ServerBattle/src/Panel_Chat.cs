using System.Collections.Generic;
using UnityEngine;
using YunvaIM;

/// <summary>
/// The chat bar of the main screen: the latest chat lines, and the buttons that open the chat
/// window, the private chat, the family channel (with its unread count) and the chat with the
/// player's spouse.
/// </summary>
public class Panel_Chat : IPanel
{
    // Lines kept on the bar.
    private const int LineMax = 3;

    /// <summary>Family messages since the family channel was last shown.</summary>
    public static int FamilyUnread;

    // The player's own messages whose sending is followed by the chat rows.
    public List<MsgBase> sendMsgList = new List<MsgBase>();

    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private ChatTable mTable;
    private UITexture mLoverIcon;
    private Queue<ListItem_FrontChatMsg> mLines = new Queue<ListItem_FrontChatMsg>();

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_Chat>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mTable = transform.Find("ChatTable").GetComponent<ChatTable>();
        mLoverIcon = transform.Find("Lover/Texture_Icon").GetComponent<UITexture>();
        UIEventListener.Get(mSprites["Open"].gameObject).onClick = OnOpenClick;
        UIEventListener.Get(mSprites["Person"].gameObject).onClick = OnPersonClick;
        UIEventListener.Get(mSprites["Family"].gameObject).onClick = OnFamilyClick;
        UIEventListener.Get(mSprites["Lover"].gameObject).onClick = OnLoverClick;
    }

    protected override void OnOpen()
    {
        UpdateFamilyWidget();
        UpdateLoverIcon();
    }

    /// <summary>Puts a new chat line on the bar; a family message counts as unread until its channel is shown.</summary>
    public void AddFrontMsg(MsgBase msg)
    {
        ListItem_FrontChatMsg line = UI.CreateListItem<ListItem_FrontChatMsg>(mTable.transform, Vector3.zero, null, "UI/ListItem/Chat/");
        line.Init(msg);
        mLines.Enqueue(line);
        while (mLines.Count > LineMax)
            DestroyImmediate(mLines.Dequeue().gameObject);
        mTable.Reposition();

        Panel_ChatAbove above = UI.GetPanelExist<Panel_ChatAbove>();
        bool familyShown = above != null && above.IsVisible() && ChatManager.Inst.CurType == DEF_CHAT.Type.Family;
        if (msg.ChatType == DEF_CHAT.Type.Family && msg.isLeft && !familyShown)
        {
            FamilyUnread++;
            UpdateFamilyWidget();
        }
    }

    /// <summary>The family button shows for a family member, with the unread count.</summary>
    public void UpdateFamilyWidget()
    {
        bool inFamily = FamilyManager.Inst.RealTimeFamilyId != -1;
        mSprites["Family"].gameObject.SetActive(inFamily);
        mLabels["FamilyUnread"].text = FamilyUnread > 0 ? FamilyUnread.ToString() : string.Empty;
    }

    /// <summary>The spouse's portrait shows for a married player.</summary>
    public void UpdateLoverIcon()
    {
        WeddingManager.LoverInfo lover = WeddingManager.inst.GetLoverInfo();
        mSprites["Lover"].gameObject.SetActive(lover != null);
        if (lover != null)
        {
            string hudIcon = DataProperty.DataListManager.inst.GetData("Job", lover.jobId).GetString("face_Icon");
            Singleton<ChangeIconManager>.inst.UpdateFaceIcon(mLoverIcon, lover.faceUrl, hudIcon);
        }
    }

    private void OnOpenClick(GameObject go)
    {
        UI.GetPanel<Panel_ChatAbove>().Show(true);
    }

    private void OnPersonClick(GameObject go)
    {
        UI.GetPanel<Panel_ChatPerson>().SetVisible(true);
    }

    private void OnFamilyClick(GameObject go)
    {
        UI.GetPanel<Panel_ChatAbove>().Show(true, DEF_CHAT.Type.Family);
    }

    /// <summary>Opens the private chat with the spouse.</summary>
    private void OnLoverClick(GameObject go)
    {
        WeddingManager.LoverInfo lover = WeddingManager.inst.GetLoverInfo();
        if (lover == null)
            return;
        PersonChat chat = new PersonChat();
        chat.Uid = lover.loverUid;
        chat.Name = lover.loverName;
        chat.Level = lover.level;
        chat.FaceUrl = lover.faceUrl;
        chat.Hud = DataProperty.DataListManager.inst.GetData("Job", lover.jobId).GetString("face_Icon");
        chat.IsOnline = lover.isOnline;
        chat.IsKnown = Friends.GetFriend(lover.loverUid) != null;
        chat.TimeStamp = System.DateTime.Now;
        ChatManager.Inst.UpdateChatter(chat);
        UI.GetPanel<Panel_ChatPerson>().SetVisible(true);
        ChatManager.Inst.ChangeChatter(lover.loverUid);
    }
}
