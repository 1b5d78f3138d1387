public partial class PetInfoNew
{
    /// <summary>The Pet table's SubType: a pet, a pet piece or a mount.</summary>
    public enum SUBTYPE
    {
        PET = 1,
        PIECE = 2,
        MOUNT = 3
    }
}
