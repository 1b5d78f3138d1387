/// <summary>
/// Limit row IDs of the functions checked by name outside Util.Conditions.
/// </summary>
public enum ConditionConst
{
    CampBattle = 181,
}
