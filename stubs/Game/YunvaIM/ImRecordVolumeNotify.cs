// Stands for the voice-chat SDK's ImRecordVolumeNotify (IM_RECORD_VOLUME_NOTIFY): the notification that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImRecordVolumeNotify : YunvaMsgBase
    {
        public ImRecordVolumeNotify(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_RECORD_VOLUME_NOTIFY, this));
        }
    }
}
