namespace SocketShared
{
    /// <summary>
    /// The head of a frame on the wire: the payload length (2 bytes) and the message id (4 bytes).
    /// </summary>
    public class SocketHeader
    {
        public const int Size = 6;

        public ushort length;
        public uint msg;

        public SocketHeader(ushort length, uint msg)
        {
            this.length = length;
            this.msg = msg;
        }
    }
}
