using System;

namespace ProtoBuf
{
    /// <summary>
    /// Specifies the method used to infer field tokens for members
    /// </summary>
    public enum ImplicitFields
    {
        /// <summary>
        /// Public properties and fields are implicitly mapped
        /// </summary>
        AllPublic = 1,
        /// <summary>
        /// All fields (public or otherwise) are mapped
        /// </summary>
        AllFields = 2,
        /// <summary>
        /// No members are implicitly mapped 
        /// </summary>
        None = 0
    }
    /// <summary>
    /// Indicates the format in which numbers or (in the case of the
    /// string Formats) group tokens should be serialized.
    /// </summary>
    public enum DataFormat
    {
        /// <summary>
        /// Variable-length encoding; efficient for encoding positive numbers; not efficient for encoding negative numbers
        /// </summary>
        Default = 0,
        /// <summary>
        /// Variable-length encoding with zigzag transformation; efficient for encoding signed numbers
        /// </summary>
        ZigZag = 1,
        /// <summary>
        /// Fixed-length encoding; efficient for encoding integers where the whole range is used
        /// </summary>
        FixedSize = 3,
        /// <summary>
        /// When applied to signed integers, indicates that the "default" encoding shoud be used (not zigzag)
        /// </summary>
        TwosComplement = 2,
        /// <summary>
        /// When applied to String, indicates that the "group" encoding should be used instead of length-prefixed encoding
        /// </summary>
        Group = 4
    }
}
