namespace EpPathFinding.cs
{
    /**
     * Indicate how the "end node" being an unwalkable node should be treated.
     * Note : For some algorithms such as Theta*, this option cannot be set to NONE, 
     * because of its property.
     */
    public enum EndNodeUnWalkableTreatment
    {
        /// <summary>
        /// ALLOW is 0 and is the default.
        /// </summary>
        ALLOW,
        DISALLOW
    }
}
