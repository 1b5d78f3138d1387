// Stands for the voice-chat SDK's ImFriendAcceptResp (IM_FRIEND_ACCEPT_RESP): the response that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImFriendAcceptResp : YunvaMsgBase
    {
        public ImFriendAcceptResp(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_FRIEND_ACCEPT_RESP, this));
        }
    }
}
