/// <summary>
/// Equipment slots that hold no gear item: the weapon skin is worn in slot 9.
/// </summary>
public enum EQUIP
{
    WEAPON_SKIN = 9
}
