namespace Share
{
    /// <summary>
    /// Shop ids of the shops whose refresh count is kept per character.
    /// </summary>
    public enum Shop_Const
    {
        Injustice = 5,
        UnrealStore = 6,
        FashionMall = 10,
    }
}
