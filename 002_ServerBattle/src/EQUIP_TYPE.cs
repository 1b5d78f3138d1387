/// <summary>
/// Equipment slots by item ItemType; the values are those of EUIP_TYPE.
/// </summary>
public enum EQUIP_TYPE
{
    WEAPON = EUIP_TYPE.Weapon,
    NECKLACE = EUIP_TYPE.Necklace,
    ARMOR = EUIP_TYPE.Armor,
    RING = EUIP_TYPE.Ring,
    WRIST = EUIP_TYPE.Wrister,
    SHOES = EUIP_TYPE.Shoes,
    CAMP = EUIP_TYPE.CampBadge,
    VIP = EUIP_TYPE.VIPBadge,
    FAMILY = EUIP_TYPE.ClanBadge
}
