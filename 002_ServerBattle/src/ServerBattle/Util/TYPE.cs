namespace Util
{
    /// <summary>
    /// The kind of a battle object. The values the client sends as a target type are those of
    /// Share.ActorType (PC 0, MONSTER 1, PET 4); the FIELD* names are the same kinds as seen on the
    /// field.
    /// </summary>
    public enum TYPE
    {
        NONE = -1,
        PC = 0,
        PLAYER = PC,
        FIELDPLAYER = PC,
        MONSTER = 1,
        FIELDMONSTER = MONSTER,
        TRIGGER = 2,
        DERIVE = 3,
        PET = 4,
        FIELDPET = PET,
        NPC = 20,
        FIELDNPC = NPC,
        BASE_OBJECT,
        BABYMON,
        SUMMON,
        SPAWNER,
        PORTAL,
        MISSILE,
        LANDMINE,
        MAGELANDMINE,
        TILE,
        CHEST,
        COLLECT,
        MAX,
    }
}
