namespace EpPathFinding.cs
{
    /*
     * Indicate how a diagonal movement to an immediate neighbor should be treated.
     */
    public enum DiagonalMovement
    {
        /// <summary>
        /// The order defines the values, so Always is 0 and the default.
        /// </summary>
        Always,
        Never,
        IfAtLeastOneWalkable,
        OnlyWhenNoObstacles
    }
}
