// Stands for the voice-chat SDK's ImFriendAddNotify (IM_FRIEND_ADD_REQUEST_NOTIFY): the notification that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImFriendAddNotify : YunvaMsgBase
    {
        public ImFriendAddNotify(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_FRIEND_ADD_REQUEST_NOTIFY, this));
        }
    }
}
