using UnityEngine;
using YunvaIM;

/// <summary>
/// Chat row of a text message: the text under the sender's header.
/// </summary>
public class MsgTextItem : MsgBaseItem
{
	private UILabel mText;

	protected override void OnInit()
	{
		base.OnInit();
		mText = transform.Find("Text").GetComponent<UILabel>();
	}

	protected override void OnDataSet()
	{
		mText.text = TabChannelDataManager.ChatText(mData);
	}
}
