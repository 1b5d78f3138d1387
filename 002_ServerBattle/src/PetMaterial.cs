using DataProperty;

/// <summary>
/// One cost of a pet operation: a currency (ids of the Currencies table), an item (Card) or a pet
/// (Pet, when isPet), with the count needed and the name and icon of its row.
/// </summary>
public class PetMaterial
{
    public int Id;
    public int Count;
    public bool IsPet;
    public string Name = string.Empty;
    public string AtlasName = string.Empty;
    public string IconName = string.Empty;

    public PetMaterial(int id, int count, bool isPet)
    {
        Id = id;
        Count = count;
        IsPet = isPet;

        Data data;
        if (isPet)
        {
            data = DataListManager.inst.GetData("Pet", id);
            if (data != null)
            {
                Name = data.GetString("PetName");
                AtlasName = data.GetString("AtlasName");
                IconName = data.GetString("IconName");
            }
            return;
        }
        data = DataListManager.inst.GetData("Currencies", id);
        if (data != null)
        {
            Name = data.GetString("describe");
            AtlasName = data.GetString("atlas");
            IconName = data.GetString("icon");
            return;
        }
        data = DataListManager.inst.GetData("Card", id);
        if (data != null)
        {
            Name = data.GetString("ItemName");
            AtlasName = data.GetString("AtlasName");
            IconName = data.GetString("IconName");
        }
    }
}
