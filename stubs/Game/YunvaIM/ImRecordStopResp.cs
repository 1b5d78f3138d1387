// Stands for the voice-chat SDK's ImRecordStopResp (IM_RECORD_STOP_RESP): the end of a recording,
// with its length and file, read from the parser; building it queues its event.
using System;

namespace YunvaIM
{
    public class ImRecordStopResp : YunvaMsgBase
    {
        public uint time;
        public string strfilepath;
        public string ext;

        public ImRecordStopResp(object Parser)
        {
            UInt32 Parser1 = (UInt32)Parser;
            time = (uint)YunVaImInterface.parser_get_integer(Parser1, 1, 0);
            strfilepath = YunVaImInterface.IntPtrToString(YunVaImInterface.parser_get_string(Parser1, 2, 0), false);
            ext = YunVaImInterface.IntPtrToString(YunVaImInterface.parser_get_string(Parser1, 3, 0), false);

            YunvaLogPrint.YvDebugLog("ImRecordStopResp", string.Format("time:{0},strfilepath:{1},ext:{2}", time, strfilepath, ext));
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_RECORD_STOP_RESP, this));
        }
    }
}
