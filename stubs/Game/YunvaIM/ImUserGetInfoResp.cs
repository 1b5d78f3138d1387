// Stands for the voice-chat SDK's ImUserGetInfoResp (IM_USER_GET_INFO_RESP): the response that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImUserGetInfoResp : YunvaMsgBase
    {
        public ImUserGetInfoResp(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_USER_GET_INFO_RESP, this));
        }
    }
}
