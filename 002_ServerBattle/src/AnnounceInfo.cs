/// <summary>
/// One entry of the announcement board (Panel_Announcement): a row of the Announcement table.
/// </summary>
public class AnnounceInfo
{
    public int id;
    public int order;
    public string content;
}
