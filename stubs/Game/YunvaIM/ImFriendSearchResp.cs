// Stands for the voice-chat SDK's ImFriendSearchResp: the answer to a friend search or a friend
// recommendation; the protocol given tells which, and building it queues that event.
namespace YunvaIM
{
    public class ImFriendSearchResp : YunvaMsgBase
    {
        public ProtocolEnum protocol;

        public ImFriendSearchResp(object Parser, ProtocolEnum protocol)
        {
            this.protocol = protocol;
            YunVaImInterface.eventQueue.Enqueue(new InvokeEventClass(protocol, this));
        }
    }
}
