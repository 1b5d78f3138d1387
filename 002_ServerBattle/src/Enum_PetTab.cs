/// <summary>
/// Pages of the pet panel, in the order of its toggles: partners, draw, gold cards, pieces.
/// </summary>
public enum Enum_PetTab
{
    伙伴 = 0,
    抽取 = 1,
    金色卡组 = 2,
    碎片 = 3
}
