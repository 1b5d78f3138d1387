/*
 * OnOpen copies the CFG sound flags into the two toggles, and each toggle's change handler writes
 * its value back into CFG. The account button asks the SDK to switch accounts. The close button
 * and the account button both play the click sound.
 */
using UnityEngine;

/// <summary>
/// The options of platforms with a user center: sound and music switches, and the account
/// switch of the platform SDK.
/// </summary>
public class Panel_OptionNew : IPanel
{
    private UIToggle m_toggle_sound_bgm;
    private UIToggle m_toggle_sound_sound;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_OptionNew>(this);
        EnableFade(0.15f, 0.15f);
        // The toggle lookups below expect both check boxes under "_Group_Sound".
        Transform s = transform.FindChild("_Group_Sound");
        m_toggle_sound_bgm = s.FindChild("CheckBox_BGM").GetComponent<UIToggle>();
        m_toggle_sound_sound = s.FindChild("CheckBox_Sound").GetComponent<UIToggle>();
        EventDelegate.Add(m_toggle_sound_bgm.onChange, OnToggle_Sound_EnableBGM);
        EventDelegate.Add(m_toggle_sound_sound.onChange, OnToggle_Sound_EnableSound);
        UIEventListener.Get(transform.Find("_Group_Menu/Sprite_Account").gameObject).onClick = OnAccountClick;
        UIEventListener.Get(transform.Find("Sprite_Close").gameObject).onClick = OnCloseClick;
    }

    protected override void OnOpen()
    {
        // Setting a toggle's value can raise onChange, which writes the same value back into CFG.
        m_toggle_sound_bgm.value = CFG.isEnableBGM;
        m_toggle_sound_sound.value = CFG.isEnableSound;
    }

    public void OnToggle_Sound_EnableBGM()
    {
        CFG.isEnableBGM = m_toggle_sound_bgm.value;
        // Music is switched at once; the sound effect flag below is only stored.
        SOUND.CheckBGMOn(CFG.isEnableBGM);
    }

    public void OnToggle_Sound_EnableSound()
    {
        CFG.isEnableSound = m_toggle_sound_sound.value;
    }

    private void OnAccountClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        Singleton<SDKUtil>.inst.AccountSwitch();
    }

    private void OnCloseClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        SetVisible(false);
    }
}
