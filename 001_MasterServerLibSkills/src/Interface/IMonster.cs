namespace MasterServerLib.Interface
{
    /// <summary>
    /// A monster; its data values (GetDataInt) come from its monster row.
    /// </summary>
    public interface IMonster : IFieldObject
    {
    }
}
