namespace MasterServerLib.Interface
{
    /// <summary>
    /// A player character; its data values (GetDataInt) come from its job row.
    /// </summary>
    public interface IPlayerChar : IFieldObject
    {
    }
}
