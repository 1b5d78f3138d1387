using DataProperty;

/// <summary>
/// A stat a monster card gives: the nature (NatureORM row) and the amount, enabled once the card
/// is worn (or, for the extra stat, once its combination is complete).
/// </summary>
public class MonsterProperty : IMonsterProperty
{
    private int id;
    private int value;
    private bool isEnable;
    private Data mData;

    public MonsterProperty(int id, int value, bool isEnable)
    {
        this.id = id;
        this.value = value;
        this.isEnable = isEnable;
        mData = DataListManager.inst.GetData("NatureORM", id);
    }

    public int ID { get { return id; } }
    public string AtlasName { get { return mData != null ? mData.GetString("AtlasName") : string.Empty; } }
    public string Name { get { return mData != null ? mData.GetString("NameCN") : string.Empty; } }
    public string Icon { get { return mData != null ? mData.GetString("Icon") : string.Empty; } }
    public int Value { get { return value; } }
    public bool IsEnable { get { return isEnable; } }
}
