// Stands for the voice-chat SDK's ImDownLoadFileResp (IM_DOWNLOAD_FILE_RESP): the response that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImDownLoadFileResp : YunvaMsgBase
    {
        public ImDownLoadFileResp(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_DOWNLOAD_FILE_RESP, this));
        }
    }
}
