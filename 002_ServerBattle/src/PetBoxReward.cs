/// <summary>
/// Read-only display data for one reward entry, plus a writable count.
/// </summary>
public interface PetBoxReward
{
    string AtlasName { get; }
    string IconName { get; }//Icon名字
    string BorderName { get; }
    string ItemName { get; }
    bool IsPet { get; }
    int CurrentCount { get; set; }
    bool IsPiece { get; }

}
