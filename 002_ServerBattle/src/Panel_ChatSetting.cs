/*
 * Settings popup with one check box, auto-play voice, which applies to whichever chat channel is
 * current. A click on the mask closes the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_ChatSetting : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    bool mWorldFirstInit = true;
    bool mFriendFirstInit = true;
    bool mUnionFirstInit = true;
    bool mHideFirstInit = true;

    Transform mTrans;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_ChatSetting>(this);

        mTrans = transform;
        mLabels = UI.GetUIElement<UILabel>(mTrans);
        mSprites = UI.GetUIElement<UISprite>(mTrans);

        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = MaskClick;
        UIEventListener.Get(mSprites["AutoSelection"].gameObject).onClick = AutoToggle;
    }

    protected override void OnOpen()
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        // The check mark is synced on every open so it matches the current channel's flag. An
        // alpha of 0.01 stands for off.
        mSprites["AutoSelection"].alpha = ChatManager.Inst.CurChannel.AutoPlayVoice ? 1f: 0.01f;
    }

    protected override void OnInvalidate()
    {

    }

    public void AutoToggle(GameObject obj)
    {
        // Flips the flag and redraws the check mark in one step, so the two cannot drift apart.
        ChatManager.Inst.CurChannel.AutoPlayVoice = !ChatManager.Inst.CurChannel.AutoPlayVoice;
        mSprites["AutoSelection"].alpha = ChatManager.Inst.CurChannel.AutoPlayVoice ? 1f : 0.01f;
    }

    void MaskClick(GameObject go)
    {
        SetVisible(false);
    }
}
