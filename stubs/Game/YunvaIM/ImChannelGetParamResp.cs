// Stands for the voice-chat SDK's ImChannelGetParamResp (IM_CHANNEL_GETPARAM_RESP): the response that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImChannelGetParamResp : YunvaMsgBase
    {
        public ImChannelGetParamResp(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_CHANNEL_GETPARAM_RESP, this));
        }
    }
}
