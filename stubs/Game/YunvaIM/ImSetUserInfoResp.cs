// Stands for the voice-chat SDK's ImSetUserInfoResp (IM_SET_USER_INFO_RESP): the response that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImSetUserInfoResp : YunvaMsgBase
    {
        public ImSetUserInfoResp(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_SET_USER_INFO_RESP, this));
        }
    }
}
