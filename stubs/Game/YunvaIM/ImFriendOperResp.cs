// Stands for the voice-chat SDK's ImFriendOperResp (IM_FRIEND_OPER_RESP): the response that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImFriendOperResp : YunvaMsgBase
    {
        public ImFriendOperResp(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_FRIEND_OPER_RESP, this));
        }
    }
}
