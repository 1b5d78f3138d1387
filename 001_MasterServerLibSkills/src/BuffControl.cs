using MasterServerLib.Interface;

namespace MasterServerLib
{
    /// <summary>
    /// The control of one buff: Init binds a handler to the buff once it is set up on its owner.
    /// Until then the handler is unbound and does nothing.
    /// </summary>
    public class BuffControl
    {
        public BuffHandler handler = new BuffHandler(null, null);

        public BuffHandler Handler
        {
            get { return handler; }
        }

        public void Init(int buffId, IBuff buff, IFieldObject owner)
        {
            handler = new BuffHandler(buff, owner);
        }
    }
}
