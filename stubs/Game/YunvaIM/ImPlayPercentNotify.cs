// Stands for the voice-chat SDK's ImPlayPercentNotify (IM_PLAY_PERCENT_NOTIFY): the notification that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImPlayPercentNotify : YunvaMsgBase
    {
        public ImPlayPercentNotify(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_PLAY_PERCENT_NOTIFY, this));
        }
    }
}
