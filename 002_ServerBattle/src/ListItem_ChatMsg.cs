/*
 * A short-lived chat bubble. Init reads a MsgBase into name, gender, voice icon and text, and
 * starts a fade clock. Update keeps the bubble fully visible for StartFadeOutTime seconds, then
 * fades it linearly over FadeOutTime and destroys it. Tapping the background opens Panel_ChatAbove
 * on this message's channel type and removes the bubble at once. Tapping the voice icon marks
 * matching auto-play entries as played and plays the audio.
 */
using System.Collections.Generic;
using UnityEngine;
using YunvaIM;

public class ListItem_ChatMsg : MonoBehaviour
{
    public float FadeOutTime = 3.0f;
    public float StartFadeOutTime = 3.0f;
    public float TweenTime = 0.3f;
    /// <summary>
    /// -1 until an owner assigns a position.
    /// </summary>
    public int Index = -1;
    /// <summary>
    /// Target of TweenStart, in local coordinates.
    /// </summary>
    public Vector3 TweenToPosition = new Vector3(143.0f, 120.0f, 0.0f);

    DEF_CHAT.Type mMsgType;
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    UIWidget mTrans;

    MsgBase mInfo;

    float StartFadeTime;
    /// <summary>
    /// Public so an owner can pause or restart the fade; Update does nothing while it is false.
    /// </summary>
    public bool StartFade;

    public void Init(MsgBase info, DEF_CHAT.Type type = DEF_CHAT.Type.All)
    {
        mMsgType = type;
        mTrans = gameObject.GetComponent<UIWidget>();
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        mInfo = info;

        // Handlers are wired in Init, not Awake, so a bubble never given data has no click
        // handling.
        UIEventListener.Get(mSprites["BG"].gameObject).onClick = OnClickBG;
        UIEventListener.Get(mSprites["Voice"].gameObject).onClick = OnClickVoice;

        StartFade = true;

        StartFadeTime = Time.time;

        GetName(info);
        GetGender(info);
        GetVoiceIcon(info);
        GetText(info);
    }

    private void GetName(MsgBase info)
    {
        mLabels["Name"].text = info.playerInfo.NickName + ":";
        mLabels["Name"].color = COLOR.Chat_NormalName;
    }

    private void GetGender(MsgBase info)
    {
        // Gender comes from whether the HeadIcon string contains a capital M; anything else counts
        // as female.
        if(info.playerInfo.HeadIcon.Contains("M"))
        {
            mSprites["Gender"].spriteName = "male";
        }
        else
        {
            mSprites["Gender"].spriteName = "female";
        }
    }

    private void GetVoiceIcon(MsgBase info)
    {
        if (info.Type == MsgType.Voice ||
            info.Type == MsgType.VoiceRecognize)
        {
            // Alpha only hides the voice icon; its click still reaches OnClickVoice, which ignores
            // non-voice messages.
            mSprites["Voice"].alpha = 1.0f;
        }
        else
        {
            mSprites["Voice"].alpha = 0.0f;
        }
    }

    private void GetText(MsgBase info)
    {
        int count = 0;
        string text = string.Empty;
        if (info.Type == MsgType.Text)
        {
            TextMsgData rec = info as TextMsgData;
            text = rec.text;
        }
        else if (info.Type == MsgType.Voice)
        {
            text = TEXT.MESSAGE("RecVoiceMsg");
        }
        else if (info.Type == MsgType.VoiceRecognize)
        {
            VRMsgData rec = info as VRMsgData;
            text = rec.recognizeText;

            // Recognition output containing "code=" is replaced by the generic voice-message text.
            if (text.Contains("code="))
            {
                text = TEXT.MESSAGE("RecVoiceMsg");
            }
        }

        count = text.Length;
        int limitCount = 10;
        // Text longer than 10 characters keeps its first 10 and gains "..."; a 14-character
        // message becomes 13 characters.
        if (count > limitCount)
        {
            text = text.Substring(0, limitCount);
            text += "...";
        }

        mLabels["Text"].text = text;
    }

    private void OnClickBG(GameObject go)
    {
        UI.GetPanel<Panel_ChatAbove>().Show(true, mMsgType);
        // Destroyed immediately rather than at frame end, so the bubble is gone before the next
        // Update.
        DestroyImmediate(gameObject);
    }

    private void OnClickVoice(GameObject go)
    {
        if(mInfo.Type == MsgType.Voice || 
            mInfo.Type == MsgType.VoiceRecognize)
        {
            // mark has play
            foreach(var ele in ChatManager.Inst.CurChannel.AutoPlayQ.AutoPlayCallback)
            {
                // Entries are matched by RecTime, so every queued entry with the same timestamp is
                // marked.
                if( ele.RecTime == mInfo.RecTime)
                {
                    ele.hasPlayed = true;
                }
            }

            StartAudio();
        }
    }

    public void FadeOut(float alpha)
    {
        mTrans.alpha = alpha;
    }

    public void TweenStart()
    {
        TweenPosition.Begin(gameObject, TweenTime, TweenToPosition);
    }

    private void StartAudio()
    {
        VoiceMsgData rec = mInfo as VoiceMsgData;

        AudioManager.instance.PlayAudio(rec, (audioState) =>
        {

        }, null);
    }

    void Update()
    {
        if (StartFade)
        {
            float elapseTime = Time.time - StartFadeTime;

            if (elapseTime < StartFadeOutTime)
                return;

            // With the defaults of 3 and 3, 4.5 seconds after Init gives 1 - 1.5/3 = 0.5; at 6
            // seconds alpha reaches 0 and the next check destroys the bubble.
            FadeOut(1.0f - ((elapseTime - StartFadeOutTime) / FadeOutTime));

            if (mTrans.alpha <= 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
