namespace Engine.Foundation
{
    /// <summary>
    /// There is a separate static Value for each closed type T. It starts at 0 until it is
    /// assigned.
    /// </summary>
    public static class Id<T>
    {
        // ReSharper disable once StaticMemberInGenericType
        public static uint Value;
    }
}
