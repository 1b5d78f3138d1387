// Stands for the voice-chat SDK's native interface (YunvaIM). The native library can't be had: a
// parser is a local table of numbered fields (parser_new, parser_set_*, parser_get_*), strings
// are handed out as handles that IntPtrToString reads back, and eventQueue holds the responses
// built from parsers until the SDK object dispatches them.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace YunvaIM
{
    public static class YunVaImInterface
    {
        public static Queue<InvokeEventClass> eventQueue = new Queue<InvokeEventClass>();

        private static readonly Dictionary<uint, Dictionary<int, object>> parsers = new Dictionary<uint, Dictionary<int, object>>();
        private static uint nextParser = 1;

        public static uint parser_new()
        {
            uint parser = nextParser++;
            parsers[parser] = new Dictionary<int, object>();
            return parser;
        }

        public static void parser_free(uint parser)
        {
            parsers.Remove(parser);
        }

        public static void parser_set_integer(uint parser, int cmdId, int value)
        {
            parsers[parser][cmdId] = value;
        }

        public static void parser_set_string(uint parser, int cmdId, string value)
        {
            parsers[parser][cmdId] = value;
        }

        public static int parser_get_integer(uint parser, int cmdId, int index)
        {
            Dictionary<int, object> fields;
            object value;
            if (parsers.TryGetValue(parser, out fields) && fields.TryGetValue(cmdId, out value) && value is int)
            {
                return (int)value;
            }
            return 0;
        }

        public static IntPtr parser_get_string(uint parser, int cmdId, int index)
        {
            Dictionary<int, object> fields;
            object value;
            if (parsers.TryGetValue(parser, out fields) && fields.TryGetValue(cmdId, out value) && value is string)
            {
                return GCHandle.ToIntPtr(GCHandle.Alloc(value));
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Reads a string handle back; the handle is released once read.
        /// </summary>
        public static string IntPtrToString(IntPtr ptr, bool isFree)
        {
            if (ptr == IntPtr.Zero)
            {
                return string.Empty;
            }
            GCHandle handle = GCHandle.FromIntPtr(ptr);
            string value = (string)handle.Target;
            handle.Free();
            return value;
        }
    }
}
