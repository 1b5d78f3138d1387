using System.Collections.Generic;

/// <summary>
/// A page of the "stronger" guide (equip, skill, pet, exp, gold...): its Stronger row, the
/// progress conditions it checks (Items, by OpIndex) and the ways it points to (GotoList).
/// </summary>
public class StrongerInfo
{
    public string Name;
    public string NameCN;
    public int Index;
    public Dictionary<int, StrongerItemInfo> Items = new Dictionary<int, StrongerItemInfo>();
    public List<StrongerGoTo> GotoList = new List<StrongerGoTo>();

    public StrongerInfo(DataProperty.Data data)
    {
        Name = data.Name;
        NameCN = data.GetString("NameCN");
        Index = data.GetInt("Index");
    }
}
