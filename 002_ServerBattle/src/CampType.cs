namespace Util
{
    /// <summary>
    /// The two camps (factions) and "none". The code names each camp in several ways (by its
    /// battle colour, its flag and its old names); camp 1 is the Freedom alliance (sprite "zylm"),
    /// camp 2 the Royal army (sprite "hjwd"), as the server sends them.
    /// </summary>
    public enum CampType
    {
        NONE = 0,

        camp1 = 1,
        Freedom = camp1,
        FREEDOM = camp1,
        F_Freedom = camp1,
        CAMP_LIMING = camp1,
        INKCAMP = camp1,
        ROYALVS = camp1,
        Red = camp1,

        camp2 = 2,
        RoyalArmy = camp2,
        ROYAL = camp2,
        F_Main = camp2,
        HONORVS = camp2,
        Blue = camp2,
    }
}
