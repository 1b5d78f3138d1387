// Stands for the voice-chat SDK's queued event (YunvaIM): one response or notification waiting to
// be handed to the listeners of its type on the next frame.
namespace YunvaIM
{
    public class InvokeEventClass
    {
        public ProtocolEnum eventType;
        public object dataObj;

        public InvokeEventClass(ProtocolEnum eventType, object dataObj)
        {
            this.eventType = eventType;
            this.dataObj = dataObj;
        }
    }
}
