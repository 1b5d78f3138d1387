namespace EpPathFinding.cs
{
    /*
     * Indicate what type of heuristic function to use.
     */
    public enum HeuristicMode
    {
        /// <summary>
        /// MANHATTAN is 0 and is the default.
        /// </summary>
        MANHATTAN,
        EUCLIDEAN,
        CHEBYSHEV
    }
}
