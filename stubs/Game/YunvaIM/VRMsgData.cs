// Stands for the voice-chat SDK's VRMsgData (YunvaIM): a voice message with its recognised text.
namespace YunvaIM
{
    public class VRMsgData : VoiceMsgData
    {
        public string recognizeText = string.Empty;

        public VRMsgData()
            : base(MsgType.VoiceRecognize)
        {
        }
    }
}
