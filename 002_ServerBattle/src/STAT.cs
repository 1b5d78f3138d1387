/// <summary>
/// String keys for stats and appended item properties; lookups use the stored value, not the member
/// name.
/// </summary>
public static class STAT
{
    public const string HP = "HP";  //"生命";
    /// <summary>
    /// Stores MaxHP, unlike the member name; CRITICAL and REGEN_HP likewise store the short forms
    /// CRT and RHP.
    /// </summary>
    public const string HP_MAX = "MaxHP";   //MaxHP
    public const string ATK = "ATK";    //"攻击";
    public const string DEF = "DEF";    //"防御";
    public const string SPD = "SPD";    //"速度";
    public const string ASPD = "ASPD";  //"攻击速度";
    public const string CRITICAL = "CRT";   //"暴击";
    public const string RANGE = "RANGE";    //"范围";
    public const string REGEN_HP = "RHP";   //"自动恢复";

    /// <summary>
    /// Keys come in pairs: each Property constant has a Value partner for the first, second and
    /// last appended entry.
    /// </summary>
    public const string First_Property = "appendFirstProperty";
    public const string First_Value = "appendFirstValue";
    public const string Second_Property = "appendSecondProperty";
    public const string Second_Value = "appendSecondValue";
    public const string Last_Property = "appendLastProperty";
    public const string Last_Value = "appendLastValue";

    public const string Item_Description = "itemDescription";
}
