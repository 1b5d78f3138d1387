namespace ServerBattle
{
    /// <summary>
    /// A state that does nothing by itself: the object stays in it until something changes its
    /// state.
    /// </summary>
    public class State_Wait : IServerFsm
    {
    }
}
