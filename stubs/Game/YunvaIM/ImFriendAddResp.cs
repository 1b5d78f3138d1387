// Stands for the voice-chat SDK's ImFriendAddResp (IM_FRIEND_ADD_RESP): the response that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImFriendAddResp : YunvaMsgBase
    {
        public ImFriendAddResp(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_FRIEND_ADD_RESP, this));
        }
    }
}
