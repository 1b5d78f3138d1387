// Stands for the voice-chat SDK's ImFriendNearListNotify (IM_FRIEND_NEAR_LIST_NOTIFY): the notification that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImFriendNearListNotify : YunvaMsgBase
    {
        public ImFriendNearListNotify(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_FRIEND_NEAR_LIST_NOTIFY, this));
        }
    }
}
