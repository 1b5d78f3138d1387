// Stand-in for the Unity engine: the [HideInInspector] attribute (an editor mark; it changes nothing at run time).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class HideInInspectorAttribute : Attribute
    {
    }
}
