namespace SocketShared
{
    /// <summary>
    /// One message frame: its header and the payload bytes (header.length of them are used).
    /// </summary>
    public class SocketData
    {
        public SocketHeader header;
        public byte[] data;

        public SocketData(SocketHeader header, byte[] data)
        {
            this.header = header;
            this.data = data;
        }
    }
}
