using DataProperty;

/// <summary>
/// One recharge offer of the VIP shop: a row of the VipRecharge table (Type 1 month card, 13 week
/// card, 14 permanent card, the others diamond packs) and whether it has been bought before.
/// </summary>
public class RechargeItem
{
    public Data data;
    // Bought at least once, so the first-purchase bonus no longer applies.
    public bool Charged;

    public RechargeItem(Data data)
    {
        this.data = data;
    }

    public int Type { get { return data.GetInt("Type"); } }

    public string Name { get { return data.Name; } }

    /// <summary>Price in the local money.</summary>
    public int Cost { get { return data.GetInt("Money"); } }

    public int Diamond { get { return data.GetInt("Diamond"); } }

    /// <summary>Price in dollars, as the shop shows it.</summary>
    public string Dollar { get { return data.GetString("Dollar"); } }

    /// <summary>Description with a {0} for the bonus.</summary>
    public string Dec { get { return data.GetString("Dec"); } }

    public string Icon { get { return data.GetString("Icon"); } }

    /// <summary>0 card, 1 first-purchase offer, 2 recommended.</summary>
    public int Tag { get { return data.GetInt("Tag"); } }

    /// <summary>Bonus diamonds of every purchase.</summary>
    public int Ext { get { return data.GetInt("Ext"); } }

    /// <summary>Bonus diamonds of the first purchase.</summary>
    public int LimitExt { get { return data.GetInt("LimitExt"); } }

    /// <summary>Diamonds a card pays each day.</summary>
    public int DiamondPerDay { get { return data.GetInt("DiamondPerDay"); } }

    /// <summary>Days left on a card when the renewal reminder starts.</summary>
    public int NotifyDays { get { return data.GetInt("NotifyDays"); } }
}
