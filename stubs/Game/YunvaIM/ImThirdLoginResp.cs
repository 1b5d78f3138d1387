// Stands for the voice-chat SDK's ImThirdLoginResp (IM_THIRD_LOGIN_RESP): the response that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImThirdLoginResp : YunvaMsgBase
    {
        public ImThirdLoginResp(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_THIRD_LOGIN_RESP, this));
        }
    }
}
