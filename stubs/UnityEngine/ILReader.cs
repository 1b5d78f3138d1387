// Stand-in for the Unity engine (editor side): reads a script's compiled methods, as the engine's serializer and the
// placeholders need them: the instructions of a method body, one at a time, with where each one's operand lies.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
    internal static class ILReader
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static Dictionary<short, OpCode> opCodes;

        // The method bodies of a type and of its nested (compiler-made) types.
        internal static IEnumerable<KeyValuePair<MethodBase, byte[]>> Bodies(Type t)
        {
            List<MethodBase> methods = new List<MethodBase>(t.GetMethods(Flags));
            methods.AddRange(t.GetConstructors(Flags));
            foreach (MethodBase m in methods)
            {
                MethodBody body = m.GetMethodBody();
                if (body != null) yield return new KeyValuePair<MethodBase, byte[]>(m, body.GetILAsByteArray());
            }
            foreach (Type nested in t.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
                foreach (KeyValuePair<MethodBase, byte[]> b in Bodies(nested))
                    yield return b;
        }

        // Each instruction of the IL with the offset of its operand.
        internal static IEnumerable<KeyValuePair<OpCode, int>> Instructions(byte[] il)
        {
            if (opCodes == null)
            {
                opCodes = new Dictionary<short, OpCode>();
                foreach (FieldInfo f in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    OpCode op = (OpCode)f.GetValue(null);
                    opCodes[op.Value] = op;
                }
            }
            int i = 0;
            while (i < il.Length)
            {
                short value = il[i] == 0xFE && i + 1 < il.Length ? (short)(0xFE00 | il[i + 1]) : il[i];
                OpCode op;
                if (!opCodes.TryGetValue(value, out op)) yield break;
                i += op.Size;
                yield return new KeyValuePair<OpCode, int>(op, i);
                switch (op.OperandType)
                {
                    case OperandType.InlineNone: break;
                    case OperandType.ShortInlineBrTarget:
                    case OperandType.ShortInlineI:
                    case OperandType.ShortInlineVar: i += 1; break;
                    case OperandType.InlineVar: i += 2; break;
                    case OperandType.InlineI8:
                    case OperandType.InlineR: i += 8; break;
                    case OperandType.InlineSwitch: i += 4 + 4 * BitConverter.ToInt32(il, i); break;
                    default: i += 4; break;
                }
            }
        }

        // The method or field a token operand names, or null where it can't be resolved out of its generic context.
        internal static MemberInfo Member(MethodBase m, byte[] il, int at)
        {
            try
            {
                Type[] typeArgs = m.DeclaringType != null && m.DeclaringType.IsGenericType ? m.DeclaringType.GetGenericArguments() : null;
                Type[] methodArgs = m.IsGenericMethod ? m.GetGenericArguments() : null;
                return m.Module.ResolveMember(BitConverter.ToInt32(il, at), typeArgs, methodArgs);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }
}
