namespace Share
{
    /// <summary>
    /// ItemType of consumables that quick use must skip: documents and summon scrolls.
    /// </summary>
    public enum ConsumableKind
    {
        Document = 101,
        Summon2 = 107,
        Summon3 = 108
    }
}
