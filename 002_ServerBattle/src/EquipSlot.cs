/// <summary>
/// The gear slots the "stronger" equipment page walks, in ItemType order.
/// </summary>
public enum EquipSlot
{
    Weapon = EUIP_TYPE.Weapon,
    Amulet = EUIP_TYPE.Necklace,
    Armor = EUIP_TYPE.Armor,
    Ring = EUIP_TYPE.Ring,
    Wrist = EUIP_TYPE.Wrister,
    Shoes = EUIP_TYPE.Shoes,
    Max
}
