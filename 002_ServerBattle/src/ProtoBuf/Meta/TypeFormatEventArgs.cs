namespace ProtoBuf.Meta
{
    /// <summary>
    /// Event signature for the BeforeSerialize and similar events, providing the object being processed.
    /// </summary>
    public delegate void TypeFormatEventHandler(object sender, TypeFormatEventArgs args);
}
