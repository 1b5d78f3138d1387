// Stands for the voice-chat SDK's ImChannelMotifyResp (IM_CHANNEL_MOTIFY_RESP): the response that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImChannelMotifyResp : YunvaMsgBase
    {
        public ImChannelMotifyResp(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_CHANNEL_MOTIFY_RESP, this));
        }
    }
}
