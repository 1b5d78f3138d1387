// Stands for the voice-chat SDK's ImCloudMsgNotify (IM_CLOUD_MSG_NOTIFY): the notification that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImCloudMsgNotify : YunvaMsgBase
    {
        public ImCloudMsgNotify(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_CLOUD_MSG_NOTIFY, this));
        }
    }
}
