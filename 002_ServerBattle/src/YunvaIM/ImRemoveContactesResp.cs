/*
 * Reads a blacklist removal response from a native parser handle into result, msg and userId. It
 * logs the values, then enqueues itself as an IM_REMOVE_CONTACTES_RESP event for later dispatch.
 */
using System;
namespace YunvaIM
{
    /// <summary>
    /// 黑名单操作回调接口
    /// </summary>
    public class ImRemoveContactesResp : YunvaMsgBase
    {
        public int result;
        public string msg;
        public int userId;
        public ImRemoveContactesResp(object Parser)
        {
            // Parser must box a UInt32; unboxing any other type throws InvalidCastException.
            UInt32 Parser1 = (UInt32)Parser;
            result = YunVaImInterface.parser_get_integer(Parser1, 1, 0);
            msg = YunVaImInterface.IntPtrToString(YunVaImInterface.parser_get_string(Parser1, 2, 0), false);
            userId = YunVaImInterface.parser_get_integer(Parser1, 3, 0);

            YunvaLogPrint.YvDebugLog("ImRemoveContactesResp", string.Format("result:{0},msg:{1},userId:{2}", result, msg, userId));
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_REMOVE_CONTACTES_RESP, this));
        }
    }
}
