// Stands for the voice-chat SDK's ImNetStateNotify (IM_FRIEND_NET_NOTIFY): the notification that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImNetStateNotify : YunvaMsgBase
    {
        public ImNetStateNotify(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_FRIEND_NET_NOTIFY, this));
        }
    }
}
