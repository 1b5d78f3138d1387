// Stands for the voice-chat SDK's ImChannelPushMsgNotify (IM_CHANNEL_PUSH_MSG_NOTIFY): the notification that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImChannelPushMsgNotify : YunvaMsgBase
    {
        public ImChannelPushMsgNotify(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_CHANNEL_PUSH_MSG_NOTIFY, this));
        }
    }
}
