namespace ProtoBuf
{
    /// <summary>
    /// Defines how to encode the length prefix of a message. Google's original implementation uses base-128; 
    /// protobuf-net's own implementation uses fixed length.
    /// </summary>
    public enum PrefixStyle
    {
        /// <summary>
        /// No length prefix is used - the data is terminated only be the end of the stream
        /// </summary>
        None,
        /// <summary>
        /// Google's original implementation - base-128 encoded integers stating the length of the data
        /// </summary>
        Base128,
        /// <summary>
        /// Fixed-length (4 byte, little-endian) encoding of the length of the data
        /// </summary>
        Fixed32,
        /// <summary>
        /// Fixed-length (4 byte, big-endian) encoding of the length of the data
        /// </summary>
        Fixed32BigEndian
    }
}
