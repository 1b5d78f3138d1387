/// <summary>
/// The last equipment slot index; PLAYER.equipSlots holds Max + 1 slots (gear 0-5, weapon skin 9, badges 10-12).
/// </summary>
public enum EQUIP_SLOT
{
    Max = EUIP_TYPE.ClanBadge
}
