/// <summary>
/// A component that MemoryPool reuses: built once for its type, then activated when handed out
/// and deactivated when given back.
/// </summary>
public interface IPoolObject
{
    void Build(string type);

    void Activate();

    void Deactivate();
}
