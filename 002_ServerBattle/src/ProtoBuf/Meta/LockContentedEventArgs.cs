using System;

namespace ProtoBuf.Meta
{

    /// <summary>
    /// Receives the owner id and the timeout of a contended lock.
    /// </summary>
    public delegate void LockContentedEventHandler(object sender, LockContentedEventArgs args);
    /// <summary>
    /// Event data provided with a LockContended notification, providing additional diagnostic information
    /// about the situation - for example, to locate application bugs.
    /// </summary>
    public class LockContentedEventArgs : EventArgs
    {
        /// <summary>
        /// An identifer that indicates the nature of the lock
        /// </summary>
        public string OwnerId { get { return ownerId; } }
        /// <summary>
        /// The duration of the wait until the lock totally timed-out.
        /// </summary>
        public int MillisecondsTimeout { get { return millisecondsTimeout; } }

        /// <summary>
        /// Readonly and set only in the constructor, so each instance is immutable.
        /// </summary>
        private readonly string ownerId;
        private readonly int millisecondsTimeout;

        /// <summary>
        /// Initialise the core data for the event
        /// </summary>
        public LockContentedEventArgs(string ownerId, int millisecondsTimeout)
        {
            this.ownerId = ownerId;
            this.millisecondsTimeout = millisecondsTimeout;
        }
    }
}
