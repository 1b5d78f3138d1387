/// <summary>
/// Values 0..2 match YunvaIM MsgType Image, Voice and Text.
/// </summary>
public enum e_chat_msgtype
{
    chat_msgtype_image = 0, // 图片消息
    chat_msgtype_audio = 1, // 语音消息
    chat_msgtype_text = 2, // 文本消息
}
