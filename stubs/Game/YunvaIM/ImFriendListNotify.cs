// Stands for the voice-chat SDK's ImFriendListNotify (IM_FRIEND_LIST_NOTIFY): the notification that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImFriendListNotify : YunvaMsgBase
    {
        public ImFriendListNotify(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_FRIEND_LIST_NOTIFY, this));
        }
    }
}
