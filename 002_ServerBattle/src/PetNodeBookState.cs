/// <summary>
/// Four node states; Enable is zero and so the default.
/// </summary>
public enum PetNodeBookState
{
    Enable,
    Disable,
    BookIcon,
    CanCombine
}
