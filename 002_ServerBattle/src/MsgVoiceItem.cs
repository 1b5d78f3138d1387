using UnityEngine;
using YunvaIM;

/// <summary>
/// Chat row of a voice message: the voice bubble under the sender's header.
/// </summary>
public class MsgVoiceItem : MsgBaseItem
{
	private VoiceItem mVoice;

	protected override void OnInit()
	{
		base.OnInit();
		mVoice = transform.Find("Voice").GetComponent<VoiceItem>();
	}

	protected override void OnDataSet()
	{
		mVoice.Init(mData as VoiceMsgData);
	}
}
