namespace MasterServerLib.Interface
{
    /// <summary>
    /// A pet or mount fighting beside its owner.
    /// </summary>
    public interface IPet : IFieldObject
    {
    }
}
