// Stands for the voice-chat SDK's ImCloudmsgLimitNotify (IM_CLOUD_MSG_LIMIT_MODIFY_NOTIFY): the notification that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImCloudmsgLimitNotify : YunvaMsgBase
    {
        public ImCloudmsgLimitNotify(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_CLOUD_MSG_LIMIT_MODIFY_NOTIFY, this));
        }
    }
}
