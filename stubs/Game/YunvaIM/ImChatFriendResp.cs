// Stands for the voice-chat SDK's ImChatFriendResp (IM_CHAT_FRIEND_RESP): the response that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImChatFriendResp : YunvaMsgBase
    {
        public ImChatFriendResp(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_CHAT_FRIEND_RESP, this));
        }
    }
}
