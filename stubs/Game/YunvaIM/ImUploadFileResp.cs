// Stands for the voice-chat SDK's ImUploadFileResp (IM_UPLOAD_FILE_RESP): the response that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImUploadFileResp : YunvaMsgBase
    {
        public ImUploadFileResp(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_UPLOAD_FILE_RESP, this));
        }
    }
}
