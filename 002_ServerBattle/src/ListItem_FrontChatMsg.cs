/*
 * Displays one entry of the front chat feed. Init caches child widgets and binds clicks, then
 * GetText builds the line from a MsgBase: a channel title, an optional camp icon, a yellow sender
 * name and white text. Voice messages show a voice button instead of text. Widgets are placed left
 * to right from the measured title width. Tapping the background opens the chat overlay, and
 * tapping the voice button marks matching queued voice messages as played and starts playback.
 */
using System.Collections.Generic;
using UnityEngine;
using YunvaIM;

public class ListItem_FrontChatMsg : MonoBehaviour
{
	Dictionary<string, UILabel> mLabels;
	Dictionary<string, UISprite> mSprites;
	MsgBase mInfo;
    FrontCustomLabel mContent;

    static int ForTest;

    string CampIcon1 = "camp1";
    string CampIcon2 = "camp2";

	public MsgBase Info
	{
		get
		{
			return mInfo;
		}
	}

	public void Init(MsgBase info)
	{
		// Widgets are looked up on every call, and assigning onClick replaces the earlier handler,
		// so Init can be run again to show another message.
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);

        mContent = transform.FindChild("Text").GetComponent<FrontCustomLabel>();

		mInfo = info;
		UIEventListener.Get(mSprites["Voice"].gameObject).onClick = OnClickVoice;
        UIEventListener.Get(mSprites["BG"].gameObject).onClick = OnClickBG;
		GetText(info);
	}

	private void GetText(MsgBase info)
	{
		string text = string.Empty;
        // Text uses the message text; Voice uses a localized placeholder; VoiceRecognize uses the
        // recognized text unless it contains "code=", in which case the placeholder is used. Any
        // other type leaves the text empty.
        if (info.Type == MsgType.Text)
        {
            TextMsgData td = info as TextMsgData;
			text = td.text;
        }
		else if (info.Type == MsgType.Voice)
        {
			text = TEXT.MESSAGE("RecVoiceMsg");
        }
		else if (info.Type == MsgType.VoiceRecognize)
        {
			VRMsgData vd = info as VRMsgData;
			text = vd.recognizeText;
			if(text.Contains("code="))
			{
				text = TEXT.MESSAGE("RecVoiceMsg");
			}
        }

        // An empty camp clears the icon and moves the content next to the title. Camp values other
        // than camp1 and camp2 keep hasCamp true but leave the previous sprite name.
        bool hasCamp = true;
        if (info.playerInfo.Camp == string.Empty)
        {
            hasCamp = false;
            mSprites["Camp"].spriteName = string.Empty;
        }
        else if (info.playerInfo.Camp == "camp1")
        {
            mSprites["Camp"].spriteName = CampIcon1;
        }
        else if (info.playerInfo.Camp == "camp2")
        {
            mSprites["Camp"].spriteName = CampIcon2;
        }

		string nameText = string.Empty;
		// System messages get no sender name and no camp icon, but hasCamp keeps its value, so the
		// icon's gap is still kept.
		if(info.ChatType != DEF_CHAT.Type.System)
        {
			nameText = COLOR.Chat_NameYellow + info.playerInfo.NickName + ":" + COLOR.NEnd;
		} else {
            mSprites["Camp"].spriteName = string.Empty;
        }

		string textText = string.Empty;

		mSprites["Voice"].gameObject.SetActive(true);

		mLabels["Title"].text = ChatManager.GetTitle_Front(info.ChatType);

		// Voice messages get no content text, only the sender name followed by the voice button.
		if (info.Type == MsgType.Voice || info.Type == MsgType.VoiceRecognize)
		{
			mSprites["Voice"].gameObject.SetActive(true);
		}
		else
		{
			mSprites["Voice"].gameObject.SetActive(false);
			textText = COLOR.Chat_ContentWhite + text + COLOR.NEnd;
		}

        // The Content label is emptied and serves only as the position anchor; the visible text is
        // drawn by the FrontCustomLabel.
        mLabels["Content"].text = string.Empty;
        mContent.text = nameText + textText;

        Vector2 size1 = NGUIText.CalculatePrintedSize(mLabels["Title"].text);
		Vector2 size3 = NGUIText.CalculatePrintedSize(info.playerInfo.NickName);

        // Example: with a title 40 wide, the camp icon sits at title + (55, -9) and the content at
        // title + (70, -0.5); without a camp, the content sits at title + (40, 0).
        if (hasCamp)
        {
            mSprites["Camp"].transform.localPosition = mLabels["Title"].transform.localPosition + new Vector3(size1.x + 15f, -9, 0);
            mLabels["Content"].transform.localPosition = mSprites["Camp"].transform.localPosition + new Vector3(15, 8.5f, 0);
        }
        else
        {
            mLabels["Content"].transform.localPosition = mLabels["Title"].transform.localPosition + new Vector3(size1.x, 0, 0);
        }

		// The voice button goes past the sender name: the nickname width plus 35, and 8 lower; a
		// 60-wide name puts it 95 to the right of Content.
		mSprites["Voice"].transform.localPosition = mLabels["Content"].transform.localPosition + new Vector3(size3.x + 35f, -8f, 0f);
        mContent.transform.localPosition = mLabels["Content"].transform.localPosition;
	}

    void OnClickBG(GameObject go)
    {
        Panel_ChatAbove panel = UI.GetPanel<Panel_ChatAbove>();

        // When Verify with 23 fails, the overlay opens on the All channel; otherwise it opens on
        // Camp.
        bool locked = !Util.Verification.Verify(23,PLAYER.CurrentActor);

        if (locked)
        {
            panel.Show(true, DEF_CHAT.Type.All);
        }
        else
        {
            panel.Show(true, DEF_CHAT.Type.Camp);
        }
    }

	void OnClickVoice(GameObject go)
	{
		DEF_CHAT.Type type = mInfo.ChatType;

		if (mInfo.Type == MsgType.Voice || mInfo.Type == MsgType.VoiceRecognize)
		{
			// Every queued voice message in this channel with the same RecTime is flagged
			// hasPlayed before playback starts.
			foreach (VoiceMsgData vd in ChatManager.Inst.Dic[type].AutoPlayQ.AutoPlayCallback)
			{
				if (vd.RecTime == mInfo.RecTime)
				{
					vd.hasPlayed = true;
				}
			}

			StartAudio();
		}
	}

	private void StartAudio()
	{
		YunvaIM.VoiceMsgData info = mInfo as YunvaIM.VoiceMsgData;
		// The completion callback is empty, so playback state is not tracked here.
		YunvaIM.ChatSingleton<AudioManager>.instance.PlayAudio(info, audioState => {});
	}
}
