using System.Collections.Generic;
using DataProperty;

/// <summary>
/// The ways of obtaining an item, from its table row's Access column: "type:action|type:action",
/// one AccessNew each.
/// </summary>
public class DropInfoNew : IDropInfoNew
{
    List<IAccessNew> dropActionList = new List<IAccessNew>();

    public DropInfoNew(Data data)
    {
        if (data == null)
            return;
        string access = data.GetString("Access");
        if (string.IsNullOrEmpty(access))
            return;
        foreach (string item in access.Split('|'))
            AddAccess(data.ID, item);
    }

    /// <summary>Each part is one "type:action" way of obtaining the item itemID.</summary>
    public DropInfoNew(int itemID, params string[] access)
    {
        foreach (string item in access)
            AddAccess(itemID, item);
    }

    void AddAccess(int itemID, string item)
    {
        string[] pair = item.Split(':');
        int type, action;
        if (pair.Length == 2 && int.TryParse(pair[0], out type) && int.TryParse(pair[1], out action))
            dropActionList.Add(new AccessNew(itemID, type, action));
    }

    public List<IAccessNew> DropActionList { get { return dropActionList; } }
}
