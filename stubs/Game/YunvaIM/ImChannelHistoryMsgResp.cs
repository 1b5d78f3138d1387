// Stands for the voice-chat SDK's ImChannelHistoryMsgResp (IM_CHANNEL_HISTORY_MSG_RESP): the response that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImChannelHistoryMsgResp : YunvaMsgBase
    {
        public ImChannelHistoryMsgResp(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_CHANNEL_HISTORY_MSG_RESP, this));
        }
    }
}
