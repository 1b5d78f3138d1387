// Stand-in for the Unity engine: the exception the engine throws when code uses an object that has been destroyed.
using System;

namespace UnityEngine
{
    public class MissingReferenceException : SystemException
    {
        public MissingReferenceException(string message) : base(message) { }
    }
}
