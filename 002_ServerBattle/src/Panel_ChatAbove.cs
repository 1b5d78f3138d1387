/*
 * Drives the chat window that slides between HidePosition and ShowPosition. On awake it binds each
 * chat channel's view into ChatManager's per-type table, sets up the input area in text mode,
 * wires the header buttons and places the panel at its hidden position. Show(true) tweens the
 * panel in and selects a tab. Show(false) tweens it out and uses the Display coroutine to switch
 * tabs and make it invisible only after the tween time has passed. The switch button toggles
 * between voice and text input and hands the current InputModule to ChatManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DataProperty;

public class Panel_ChatAbove : IPanel
{
    public delegate void ChangeSettingCallBack(bool enable);
    public ChangeSettingCallBack AutoPlayCB;
    public InputModule inputModule;

    private UIInput mInput;
    /// <summary>
    /// Both maps are keyed by child object name; every key read here ("Input", "Switch", "Hide",
    /// "Target" and so on) must exist, or the dictionary indexer throws.
    /// </summary>
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private ChatTabAll mTabAll;
    private bool mHideNonFriendMsg;
    private bool mIsVoiceMode;
    private Transform mTrans;

    private  const string VoiceIcon = "voice";
    private  const string KeyboardIcon = "keyboard";
    public Vector3 HidePosition = new Vector3();
    public Vector3 ShowPosition = new Vector3();
    public float TweenInDuration = 0.2f;
    /// <summary>
    /// Tab re-selected when the Display coroutine finishes hiding; Show(false) overwrites it, with
    /// Camp as the default.
    /// </summary>
    private DEF_CHAT.Type curType = DEF_CHAT.Type.Camp;
    public bool HideNonFriendMsg
    {
        get { return mHideNonFriendMsg; }
        set { mHideNonFriendMsg = value; }
    }

    protected override void OnAwake()
    {
        UI.AddPanel(this);
        mTrans = transform;

        mLabels = UI.GetUIElement<UILabel>(mTrans);
        mSprites = UI.GetUIElement<UISprite>(mTrans);
        mInput = mSprites["Input"].transform.GetComponent<UIInput>();
        InitTab();
        InitInput();
        InitListener();
        // Starts at the hidden position; mTabAll is only assigned on the next line, so Show must
        // not run before awake completes.
        SetShowPosition(new Vector2(HidePosition.x, HidePosition.y));
        mTabAll = transform.FindChild("Tab").GetComponent<ChatTabAll>();
    }

    protected override void OnOpen()
    {
        // A boolean in the GameConfig table decides on every open whether the voice/text switch
        // button is shown.
        bool ok = DataListManager.inst.GetData("GameConfig", "IsOpenSwitch").GetBoolean("default");

        if (ok)
        {
            mSprites["Switch"].gameObject.SetActive(true);
        }
        else
        {
            mSprites["Switch"].gameObject.SetActive(false);
        }

    }

    protected override void OnInvalidate()
    {
    }

    private void InitListener()
    {
        Transform tab = mTrans.FindChild("Tab");
        UIEventListener.Get(mSprites["Hide"].gameObject).onClick = OnHideClick;
        UIEventListener.Get(mSprites["Switch"].gameObject).onClick = OnModeClick;
        UIEventListener.Get(mSprites["Setting"].gameObject).onClick = OnSettingClick;
        UIEventListener.Get(mSprites["Friend"].gameObject).onClick = OnFriendClick;
        UIEventListener.Get(mSprites["Emoticon"].gameObject).onClick = OnEmoticonClick;
    }

    // The emoticons to type into this panel's input.
    private void OnEmoticonClick(GameObject go)
    {
        UI.GetPanel<Panel_ChatEmoticon>().SetShowMode(true);
        UI.SetVisiblePanel<Panel_ChatEmoticon>(true);
    }

    private void InitTab()
    {
        Transform tables = mTrans.FindChild("Table");

        CampChannel camp = tables.FindChild("Camp").GetComponent<CampChannel>();        
        SystemChannel sys = tables.FindChild("System").GetComponent<SystemChannel>();
        NoticeChannel notice = tables.FindChild("Notice").GetComponent<NoticeChannel>();
        TeamChannel team = tables.FindChild("Team").GetComponent<TeamChannel>();
        FamilyChannel family = tables.FindChild("Family").GetComponent<FamilyChannel>();
        MapChannel map = tables.FindChild("Map").GetComponent<MapChannel>();
        AllChannel all = tables.FindChild("All").GetComponent<AllChannel>();

        InitChannel(DEF_CHAT.Type.Camp, camp);
        InitChannel(DEF_CHAT.Type.System, sys);
        InitChannel(DEF_CHAT.Type.Notice, notice);
        InitChannel(DEF_CHAT.Type.Team, team);
        InitChannel(DEF_CHAT.Type.Family, family);
        InitChannel(DEF_CHAT.Type.Map, map);
        InitChannel(DEF_CHAT.Type.All, all);
    }

    private void InitChannel(DEF_CHAT.Type type, MsgView view)
    {
        // ChatManager.Inst.Dic must already hold an entry for each of the seven types; each view
        // is assigned, initialised and opened in that order.
        ChatManager.Inst.Dic[type].View = view;
        ChatManager.Inst.Dic[type].View.Init();
        ChatManager.Inst.Dic[type].View.Open();
    }
    public void SetTargetFriend(YunvaIM.ChatPlayer target)
    {
        ChatManager.Inst.CurrentTarget = target;
        if (target != null)
        {
            // A null target resets the label to the generic chat-target text instead of addressing
            // a player.
            mLabels["Target"].text = TEXT.LABEL("To") + target.NickName + TEXT.LABEL("Say");
        }
        else
        {
            mLabels["Target"].text = TEXT.LABEL("ChatTarget");
        }
    }

    private void InitInput()
    {
        UpdateInputMode(false);
    }

    private void UpdateInputMode(bool voiceMode)
    {
        // Exactly one of the text and voice input children is active. The InputModule is fetched
        // and re-opened on each switch, and the same one is stored in ChatManager.Inst.Input.
        Transform input = mTrans.FindChild("Input");
        Transform textInput = input.FindChild("TextInput");
        Transform voiceInput = input.FindChild("VoiceInput");

        textInput.gameObject.SetActive(!voiceMode);
        voiceInput.gameObject.SetActive(voiceMode);
        input.gameObject.SetActive(true);
        inputModule = transform.FindChild("Input").GetComponent<InputModule>();
        inputModule.Open(null);
        ChatManager.Inst.Input = inputModule;
    }

    private void OnSettingClick(GameObject go)
    {
        UI.GetPanel<Panel_ChatSetting>().SetVisible(true);
    }

    private void OnFriendClick(GameObject go)
    {
        Panel_Friends friendPanel = UI.GetPanel<Panel_Friends>();
        friendPanel.isChat = true;
        friendPanel.SetVisible(true);
    }
    private void OnHideClick(GameObject go)
    {
        ChatManager.Inst.HideEmoticon();
        Show(false);
    }
    private void OnModeClick(GameObject go)
    {
        mIsVoiceMode = !mIsVoiceMode;
        UpdateInputMode(mIsVoiceMode);
        if (mIsVoiceMode)
        {
            // The icon shows the mode you would switch to: the keyboard icon while in voice mode,
            // the voice icon while in text mode.
            mSprites["Switch"].spriteName = KeyboardIcon;
        }
        else
        {
            mSprites["Switch"].spriteName = VoiceIcon;
        }
    }

    public override void CloseAll()
    {
        // Hides the panel only if it is visible, so the hide sound and tween do not play on an
        // already hidden panel.
        if (IsVisible())
        {
            Show(false);
        }
    }

    public void Show(bool enable, DEF_CHAT.Type type = DEF_CHAT.Type.Camp) //默认进入阵营界面
    {

        if (enable)
        {

            // The sound plays only when the panel is not already at ShowPosition, so calling
            // Show(true) while open just re-selects the tab.
            if (transform.localPosition != ShowPosition)
            {
                SOUND.PlaySound("Sound/system/skill_window_close");
            }
            SetVisible(true);
            TweenPosition.Begin(gameObject, TweenInDuration, ShowPosition);
            mTabAll.SelectTab(type);

        }
        else
        {
            if (ChatManager.Inst.CurType == DEF_CHAT.Type.Family)
            {
                // Leaving while the Family channel is current clears the family unread counter.
                Panel_Chat.FamilyUnread = 0;
            }
            SOUND.PlaySound("Sound/system/skill_window_open");
            TweenPosition.Begin(gameObject, TweenInDuration, HidePosition);
            // Visibility is turned off only after the tween time, so the slide-out stays on
            // screen. For example, Show(false) with the default 0.2 s selects the Camp tab and
            // hides the panel 0.2 s later.
            StartCoroutine(Display(TweenInDuration, false));
            curType = type;
        }
    }
    private IEnumerator Display(float duration, bool enable)
    {
        yield return new WaitForSeconds(duration);
        mTabAll.SelectTab(curType);
        SetVisible(enable);

    }
}
