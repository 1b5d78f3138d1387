/*
 * Settings panel that mirrors CFG flags in toggles and runs the side effects of each change, and
 * also gives access to character switching, logout, announcements, the platform user center and an
 * activation-code gift box. BindUI finds every control once in OnAwake, and OnOpen copies the
 * current CFG values into the toggles each time the panel opens. The public OnToggle and On
 * methods are called from outside this class, since none of them is subscribed here.
 */
using UnityEngine;

public class Panel_Option : IPanel
{
    private UIToggle m_toggle_sound_bgm;
    private UIToggle m_toggle_sound_sound;
    private UIToggle m_toggle_display_team;
    private UIToggle m_toggle_display_group;
    private UIToggle m_toggle_mask_pc;
    private UIToggle m_toggle_mask_eff;
    GameObject giftPackage;
    private GameObject giftBg;
    private GameObject gitActive;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_Option>(this);
        // The panel fades in and out over 0.15 seconds each way.
        EnableFade(0.15f, 0.15f);
        BindUI();
    }

    private void BindUI()
    {
        Transform t = transform.FindChild("_Group_Graphic");
        m_toggle_display_team = t.FindChild("CheckBox_DisPlayTeam").GetComponent<UIToggle>();
        m_toggle_display_group = t.FindChild("CheckBox_DisPlayGroup").GetComponent<UIToggle>();
        m_toggle_mask_pc = t.FindChild("CheckBox_MaskPC").GetComponent<UIToggle>();
        m_toggle_mask_eff = t.FindChild("CheckBox_MaskEff").GetComponent<UIToggle>();

        Transform s = base.transform.FindChild("_Group_Sound");
        m_toggle_sound_bgm = s.FindChild("CheckBox_BGM").GetComponent<UIToggle>();
        m_toggle_sound_sound = s.FindChild("CheckBox_Sound").GetComponent<UIToggle>();

        this.giftPackage = base.transform.Find("GiftsPackage").gameObject;
        this.giftBg = this.transform.Find("GiftsPackage/bg_make").gameObject;
        this.gitActive = base.transform.Find("_Group_Menu/Sprite_Gift").gameObject;
        // Clicking the gift box's background closes the box; it also starts hidden.
        UIEventListener.Get(this.giftBg).onClick = this.CloseGift;
        this.giftPackage.SetActive(false);
    }

    void CloseGift(GameObject go)
    {
        this.giftPackage.SetActive(false);
    }

    protected override void OnOpen()
    {
        m_toggle_sound_bgm.value = CFG.isEnableBGM;
        m_toggle_sound_sound.value = CFG.isEnableSound;
        m_toggle_display_team.value = CFG.isEnableDisPlayTeam;
        m_toggle_display_group.value = CFG.isEnableDisPlayGroup;
        m_toggle_mask_pc.value = CFG.isEnableMaskPC;
        m_toggle_mask_eff.value = CFG.isEnableMaskEff;
        // The gift button is shown only when gifts are enabled, and the menu group moves to y -40
        // in that case and to y -70 otherwise, keeping its x and z.
        gitActive.SetActive(CFG.IsGiftEnable());
        if (CFG.IsGiftEnable())
        {
            this.transform.Find("_Group_Menu").localPosition = new Vector3(this.transform.Find("_Group_Menu").localPosition.x, -40f, this.transform.Find("_Group_Menu").localPosition.z);
        }
        else
        {
            this.transform.Find("_Group_Menu").localPosition = new Vector3(this.transform.Find("_Group_Menu").localPosition.x, -70f, this.transform.Find("_Group_Menu").localPosition.z);
        }
    }

    public void OnToggle_Sound_EnableSound()
    {
        CFG.isEnableSound = m_toggle_sound_sound.value;
    }

    public void OnToggle_MackPc()
    {
        // A change is stored in CFG.isEnableMaskPC and the mini-map is told about it.
        if(CFG.isEnableMaskPC != m_toggle_mask_pc.value)
        {
            CFG.isEnableMaskPC = m_toggle_mask_pc.value;
            if(UI.IsPanelVisible<Panel_MiniMap>()) UI.GetPanel<Panel_MiniMap>().OnMask();
        }
    }

    public void OnToggle_MackEff()
    {
        // Comparing first means the player's effect mask is updated only when the value really
        // changes, not each time OnOpen sets the toggle.
        if (CFG.isEnableMaskEff != m_toggle_mask_eff.value)
        {
            CFG.isEnableMaskEff = m_toggle_mask_eff.value;
            PLAYER.CheckMaskEff(CFG.isEnableMaskEff);
        }
    }

    public void OnToggle_DisplayTeam()
    {
        // As above, the team display is refreshed only on a real change.
        if(CFG.isEnableDisPlayTeam != m_toggle_display_team.value)
        {
            CFG.isEnableDisPlayTeam = m_toggle_display_team.value;
            PLAYER.CheckDisplayTeam(CFG.isEnableDisPlayTeam);
        }
    }

    void BindEnableBGM()
    {
        // The BGM toggle is shown only while sound effects are enabled.
        m_toggle_sound_bgm.gameObject.SetActive(CFG.isEnableSound);
    }

    public void OnToggle_Sound_EnableBGM()
    {
        CFG.isEnableBGM = m_toggle_sound_bgm.value;
        // The BGM flag is stored first and then passed to SOUND, so music playback matches the
        // toggle.
        SOUND.CheckBGMOn(CFG.isEnableBGM);
    }
    public void OnReplaceChar()
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        UI.SetVisiblePanel<Panel_QuitToBarrack>(true, false);
    }
    public void OnReplaceID()
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        UI.MessageBox_YesNo(TEXT.MESSAGE("Logout"), MsgBoxCallback, "UI");
    }

    void MsgBoxCallback(bool isYes)
    {
        if (isYes)
        {
            // When the SDK Logout returns false, the client asks the server to reconnect it to the
            // login flow instead.
            var result = Singleton<SDKUtil>.inst.Logout();
            if (result==false)
            {
                NET.GAME_REQ.RequestConnectToLogin();
            }
        }
    }

    public void OnBulletin()
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        // The announcement panel is filled from NoticeManager's list before it is shown.
        UI.GetPanel<Panel_Announcement>().Init(NoticeManager.Inst.AnnounceList);
        UI.SetVisiblePanel<Panel_Announcement>(true, false);
    }
    public void OnUserCenter()
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        Singleton<SDKUtil>.inst.EnterPlatform();
    }

    public void OnGift()
    {
        this.giftPackage.SetActive(true);
    }

    public void GetReward()
    {
        var inputField = this.giftPackage.GetComponentInChildren<UIInput>();
        // An empty code shows a floating message and sends nothing. Otherwise the wait indicator
        // is shown, the code is sent and the box closes without waiting for the reply.
        if (string.IsNullOrEmpty(inputField.value))
        {
            UI.FloatingBox(TEXT.MESSAGE("InputIsNone"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }
        UI.Wait(true);
        NET.GAME_REQ.Request_ActivationCode(inputField.value);
        this.giftPackage.SetActive(false);
    }

    public void OnClose()
    {
        SetVisible(false, false);
    }
}
