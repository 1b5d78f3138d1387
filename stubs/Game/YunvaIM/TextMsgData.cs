// Stands for the voice-chat SDK's TextMsgData (YunvaIM): a text chat message.
namespace YunvaIM
{
    public class TextMsgData : MsgBase
    {
        public string text = string.Empty;

        public TextMsgData()
            : base(MsgType.Text)
        {
        }
    }
}
