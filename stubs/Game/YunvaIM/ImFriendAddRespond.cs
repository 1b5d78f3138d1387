// Stands for the voice-chat SDK's ImFriendAddRespond (IM_FRIEND_ADD_REQUEST_RESP_NOTIFY): the notification that YunvaMsgBase.GetMsg
// builds from a parser; building it queues its event for the SDK's listeners.
namespace YunvaIM
{
    public class ImFriendAddRespond : YunvaMsgBase
    {
        public ImFriendAddRespond(object Parser)
        {
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_FRIEND_ADD_REQUEST_RESP_NOTIFY, this));
        }
    }
}
