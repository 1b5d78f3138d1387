/*
 * GenerateId stores the fixed constant 268435456 in the shared Id<ZC>.Value.
 */
using Engine.Foundation;

namespace Server.Game.Protocol
{
    internal class ZC
    {
        public static void GenerateId()
        {
            Id<ZC>.Value = 268435456U;
        }
    }
}
