// Stands for the voice-chat SDK's ImFriendDelNotify (IM_FRIEND_DEL_NOTIFY): the notification that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImFriendDelNotify : YunvaMsgBase
    {
        public ImFriendDelNotify(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_FRIEND_DEL_NOTIFY, this));
        }
    }
}
