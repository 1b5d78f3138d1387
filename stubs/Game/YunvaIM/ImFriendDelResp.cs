// Stands for the voice-chat SDK's ImFriendDelResp (IM_FRIEND_DEL_RESP): the response that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImFriendDelResp : YunvaMsgBase
    {
        public ImFriendDelResp(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_FRIEND_DEL_RESP, this));
        }
    }
}
