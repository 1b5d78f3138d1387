/// <summary>
/// One "go there" row of a "stronger" page: its name (which picks the row's unlock check and
/// target screen) and its description, from a StrongerGoTo row.
/// </summary>
public class StrongerGoTo
{
    public string Name;
    public string Dec;

    public StrongerGoTo(DataProperty.Data data)
    {
        Name = data.Name;
        Dec = data.GetString("Dec");
    }
}
