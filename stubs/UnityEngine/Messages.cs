// Stand-in for the Unity engine: calls a script's methods by name (magic methods, SendMessage, Invoke), as the engine does by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

        internal static MethodInfo Find(Type type, string name, bool withArgument)
        {
            string key = type.AssemblyQualifiedName + ":" + name + ":" + withArgument;
            MethodInfo found;
            if (cache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 || (withArgument && n == 1)) { found = m; if (n == (withArgument ? 1 : 0)) break; }
                }
            }
            cache[key] = found;
            return found;
        }

        // Calls the method by name, with the argument if the method takes one; true when the method exists.
        internal static bool Call(MonoBehaviour target, string name, object argument)
        {
            MethodInfo m = Find(target.GetType(), name, argument != null);
            if (m == null) return false;
            Run(target, m, argument);
            return true;
        }

        internal static object Invoke(MonoBehaviour target, string name, object argument)
        {
            MethodInfo m = Find(target.GetType(), name, argument != null);
            return m == null ? null : Run(target, m, argument);
        }

        static object Run(MonoBehaviour target, MethodInfo m, object argument)
        {
            object[] args = m.GetParameters().Length == 1 ? new object[] { argument } : null;
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }
    }
}
