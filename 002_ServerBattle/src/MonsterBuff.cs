/*
 * Holds a buff's id, value and enabled flag, and serves its display text from the "Buff" data
 * table row, which is looked up once in the constructor. Each text property returns an empty
 * string when no row was found.
 */
using UnityEngine;
using DataProperty;

public class MonsterBuff : IMonsterBuff
{
    private int id;
    private Data mData;
    private int value;
    private bool isEnable;

    public int ID
    {
        get
        {
            return id;
        }
    }

    public string AtlasName
    {
        get
        {
            return mData != null ? mData.GetString("AtlasPath") : string.Empty;
        }
    }

    public string Icon
    {
        get
        {
            return mData != null ? mData.GetString("Icon") : string.Empty;
        }
    }

    public string Description
    {
        get
        {
            if (mData == null)
            {
                return string.Empty;
            }

            // The text is built from the table row together with this instance's value, so two
            // buffs with the same id but different values can read differently.
            return UI.GetBuffDescription(mData, value, 0);
        }
    }

    public string Caption
    {
        get
        {
            return mData != null ? mData.GetString("Caption") : string.Empty;
        }
    }

    public int Value
    {
        get
        {
            return value;
        }
    }

    public bool IsEnable
    {
        get
        {
            return isEnable;
        }
    }

    public MonsterBuff(int id, int value, bool isEnable)
    {
        this.id = id;
        this.value = value;
        this.isEnable = isEnable;

        // This can leave mData null when no row matches; every property that reads it checks for
        // that first.
        mData = DataListManager.inst.GetData("Buff", id);
    }
}
