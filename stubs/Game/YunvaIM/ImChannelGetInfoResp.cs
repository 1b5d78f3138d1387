// Stands for the voice-chat SDK's ImChannelGetInfoResp (IM_CHANNEL_GET_INFO_RESP): the response that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImChannelGetInfoResp : YunvaMsgBase
    {
        public ImChannelGetInfoResp(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_CHANNEL_GET_INFO_RESP, this));
        }
    }
}
