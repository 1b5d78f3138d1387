// Stands for the voice-chat SDK's ImChannelMessageNotify (IM_CHANNEL_MESSAGE_NOTIFY): the notification that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImChannelMessageNotify : YunvaMsgBase
    {
        public ImChannelMessageNotify(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_CHANNEL_MESSAGE_NOTIFY, this));
        }
    }
}
