using System;

namespace ProtoBuf.Meta
{
    ///<summary>
    /// A timespan can be represented at several levels of precision, from ticks (very very precise) to
    /// days (not very precise at all). The somewhat awkward "tag 15" is to ensure
    /// that the on-the-wire representation (including sub-message headers) finishes with the correct
    /// tag in its header, ready for the next item
    /// </summary>
    internal enum TimeSpanScale
    {
        /// <summary>
        /// 24 hours
        /// </summary>
        Days = 0,
        /// <summary>
        /// 60 minutes
        /// </summary>
        Hours = 1,
        /// <summary>
        /// 60 seconds
        /// </summary>
        Minutes = 2,
        /// <summary>
        /// 1000 milliseconds
        /// </summary>
        Seconds = 3,
        /// <summary>
        /// Fractions of a second
        /// </summary>
        Milliseconds = 4,
        /// <summary>
        /// 10,000 ticks per millisecond
        /// </summary>
        Ticks = 5,
        /// <summary>
        /// Used internally for "special" values like the d-max-ms of TimeSpan.MaxValue
        /// </summary>
        MinMax = 15
    }
}
