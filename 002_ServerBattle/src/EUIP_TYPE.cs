using UnityEngine;

public static class EUIP_TYPE
{
    public const int Weapon = 0;//武器

    public const int Necklace = 1;//项链

    public const int Armor = 2;//盔甲（衣服）

    public const int Ring = 3;//戒指

    public const int Wrister = 4;//护腕

    public const int Shoes = 5;//鞋子

    /// <summary>
    /// Badge slots start at 10, leaving 6 to 9 unused after the gear slots 0 to 5.
    /// </summary>
    public const int CampBadge = 10;//阵营徽章

    public const int VIPBadge = 11;//Vip徽章

    public const int ClanBadge = 12;//家族徽章
}
