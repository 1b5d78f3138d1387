// Stands for the voice-chat SDK's ImChatFriendNotify (IM_CHAT_FRIEND_NOTIFY): the notification that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImChatFriendNotify : YunvaMsgBase
    {
        public ImChatFriendNotify(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_CHAT_FRIEND_NOTIFY, this));
        }
    }
}
