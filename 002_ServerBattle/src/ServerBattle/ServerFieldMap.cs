namespace ServerBattle
{
    public class ServerFieldMap
    {
    }
}
