// Stands for the voice-chat SDK's ImRecordFinishPlayResp (IM_RECORD_FINISH_PLAY_RESP): the end of
// a playback with its result (0 = played), read from the parser; building it queues its event.
using System;

namespace YunvaIM
{
    public class ImRecordFinishPlayResp : YunvaMsgBase
    {
        public uint result;
        public string describe;
        public string ext;

        public ImRecordFinishPlayResp(object Parser)
        {
            UInt32 Parser1 = (UInt32)Parser;
            result = (uint)YunVaImInterface.parser_get_integer(Parser1, 1, 0);
            describe = YunVaImInterface.IntPtrToString(YunVaImInterface.parser_get_string(Parser1, 2, 0), false);
            ext = YunVaImInterface.IntPtrToString(YunVaImInterface.parser_get_string(Parser1, 3, 0), false);

            YunvaLogPrint.YvDebugLog("ImRecordFinishPlayResp", string.Format("result:{0},describe:{1},ext:{2}", result, describe, ext));
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_RECORD_FINISH_PLAY_RESP, this));
        }
    }
}
