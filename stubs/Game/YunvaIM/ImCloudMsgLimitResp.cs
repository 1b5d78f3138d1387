// Stands for the voice-chat SDK's ImCloudMsgLimitResp (IM_CLOUD_MSG_LIMIT_NOTIFY): the notification that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImCloudMsgLimitResp : YunvaMsgBase
    {
        public ImCloudMsgLimitResp(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_CLOUD_MSG_LIMIT_NOTIFY, this));
        }
    }
}
