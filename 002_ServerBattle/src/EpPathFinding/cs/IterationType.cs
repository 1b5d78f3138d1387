/*
 * Two ways a traversal can run: loop or recursion.
 */
namespace EpPathFinding.cs
{
    public enum IterationType
    {
        LOOP,
        RECURSIVE
    }
}
