// Stands for the voice-chat SDK's ImReconnectionNotify (IM_RE_LOGIN_NOTIFY): the notification that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImReconnectionNotify : YunvaMsgBase
    {
        public ImReconnectionNotify(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_RECONNECTION_NOTIFY, this));
        }
    }
}
