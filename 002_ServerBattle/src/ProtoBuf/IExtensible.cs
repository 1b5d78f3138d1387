using System.IO;
using System; // for CLSCompliant

namespace ProtoBuf
{
    /// <summary>
    /// Represents an instance of a type that can be dynamically extended *additively* using a dictionary of
    /// IExtension instances
    /// </summary>
    /// <remarks>If you need other fields, implement this interface and use an IExtension it merely handles storage - which it does via the
    /// Extensible class as a convenience for users.
    /// If you want to see how to implement this interface, review the Extensible class.
    /// </remarks>
    public interface IExtensible
    {
        /// <summary>
        /// Retreive the existing (or create a new) IExtension instance for the current instance.
        /// </summary>
        IExtension GetExtensionObject(bool createIfMissing);
    }
    /// <summary>
    /// Represents an instance of an additively extensible type
    /// </summary>
    public interface IExtension
    {
        /// <summary>
        /// Open a Stream for reading the data from this instance
        /// </summary>
        Stream BeginQuery();
        /// <summary>
        /// Close a Stream that was opened for reading
        /// </summary>
        void EndQuery(Stream stream);
        /// <summary>
        /// Open a Stream for writing data to this instance, from the given position
        /// </summary>
        Stream BeginAppend();
        /// <summary>
        /// Close a Stream that was opened for writing; if !commit, the data should not be persisted
        /// </summary>
        void EndAppend(Stream stream, bool commit);
        /// <summary>
        /// Obtain the length of the data for this instance
        /// </summary>
        int GetLength();
    }
}
