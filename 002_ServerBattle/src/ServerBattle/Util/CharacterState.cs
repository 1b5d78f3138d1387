namespace Util
{
    /// <summary>
    /// The states of the client actors' and the local battle server's state machines. The server
    /// code names the same state in several spellings (IDLE, Idle, idle, ST_IDLE); each spelling is
    /// the same value, so a state registered under one is found under the others.
    /// </summary>
    public enum CharacterState
    {
        IDLE = 0,
        Idle = IDLE,
        idle = IDLE,
        ST_IDLE = IDLE,
        STANDARD = IDLE,

        RUN = 1,
        Run = RUN,
        run = RUN,
        ST_RUN = RUN,

        CHASE = 2,
        Chase = CHASE,
        ST_CHASE = CHASE,

        ATTACK = 3,
        Attack = ATTACK,
        attack = ATTACK,
        ST_ATTACK = ATTACK,

        DEAD = 4,
        Dead = DEAD,
        dead = DEAD,
        ST_DEAD = DEAD,

        SKILL = 5,
        Skill = SKILL,
        ST_SKILL = SKILL,

        KNOCKFLY = 6,
        KnockFly = KNOCKFLY,

        ONHIT = 7,
        OnHit = ONHIT,

        RETURN = 8,
        Return = RETURN,

        WAIT = 9,
        Wait = WAIT,

        CHARGE = 10,
        POSE = 11,
        REVIVE = 12,
        WRAP = 13,
        ST_STUN = 14,
        UNIT_AI = 15,
        UNIT_MOVETO = 16,
        ai = 17,
        aboutAttack = 18,
        counter = 19,
        attack_buff = 20,
    }
}
