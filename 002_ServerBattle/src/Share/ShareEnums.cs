/*
 * Shared actor kinds and quest marker kinds.
 */
namespace Share
{
    public enum ActorType
    {
        /// <summary>
        /// NONE is -1, so the zero default is PC, not NONE.
        /// </summary>
        NONE = -1,
        PC = 0,
        MONSTER = 1,
        TRIGGER = 2,
        DERIVE = 3,
        PET = 4,
        APC = 5,
        VPC = 6,
        JPC = 7,
        JPCDERIVE = 8,
        GOODS = 9,
        ALL = 10,
        WEDDINGCHAR = 11
    }

    public enum MarkType
    {
        NONE,
        QUEST_AVAIABLE,
        QUEST_PROGRESS,
        QUEST_COMPLETE
    }
}
