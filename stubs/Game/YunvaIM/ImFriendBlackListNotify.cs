// Stands for the voice-chat SDK's ImFriendBlackListNotify (IM_FRIEND_BLACK_LIST_NOTIFY): the notification that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImFriendBlackListNotify : YunvaMsgBase
    {
        public ImFriendBlackListNotify(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_FRIEND_BLACK_LIST_NOTIFY, this));
        }
    }
}
