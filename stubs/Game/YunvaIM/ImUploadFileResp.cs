// Stands for the voice-chat SDK's ImUploadFileResp (IM_UPLOAD_FILE_RESP): the end of an upload with
// its result (0 = uploaded), message, file id and url, read from the parser; building it queues its event.
using System;

namespace YunvaIM
{
    public class ImUploadFileResp : YunvaMsgBase
    {
        public int result;
        public string msg;
        public string fileId;
        public string fileurl;

        public ImUploadFileResp(object Parser)
        {
            UInt32 Parser1 = (UInt32)Parser;
            result = YunVaImInterface.parser_get_integer(Parser1, 1, 0);
            msg = YunVaImInterface.IntPtrToString(YunVaImInterface.parser_get_string(Parser1, 2, 0), false);
            fileId = YunVaImInterface.IntPtrToString(YunVaImInterface.parser_get_string(Parser1, 3, 0), false);
            fileurl = YunVaImInterface.IntPtrToString(YunVaImInterface.parser_get_string(Parser1, 4, 0), false);

            YunvaLogPrint.YvDebugLog("ImUploadFileResp", string.Format("result:{0},msg:{1},fileId:{2},fileurl:{3}", result, msg, fileId, fileurl));
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_UPLOAD_FILE_RESP, this));
        }
    }
}
