// Stands for the voice-chat SDK's ImSpeechStopResp (IM_SPEECH_STOP_RESP): the response that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImSpeechStopResp : YunvaMsgBase
    {
        public ImSpeechStopResp(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_SPEECH_STOP_RESP, this));
        }
    }
}
