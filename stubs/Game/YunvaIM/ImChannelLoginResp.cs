// Stands for the voice-chat SDK's ImChannelLoginResp (IM_CHANNEL_LOGIN_RESP): the response that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImChannelLoginResp : YunvaMsgBase
    {
        public ImChannelLoginResp(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_CHANNEL_LOGIN_RESP, this));
        }
    }
}
