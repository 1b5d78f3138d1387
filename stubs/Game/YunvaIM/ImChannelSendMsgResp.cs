// Stands for the voice-chat SDK's ImChannelSendMsgResp (IM_CHANNEL_SEND_MSG_RESP): the response that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImChannelSendMsgResp : YunvaMsgBase
    {
        public ImChannelSendMsgResp(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_CHANNEL_SEND_MSG_RESP, this));
        }
    }
}
