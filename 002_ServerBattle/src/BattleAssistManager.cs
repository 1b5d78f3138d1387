/// <summary>
/// Keeps the character working on its quest in the camp battle maps: a quest that leads into
/// PVP_01 to pick up a flag or crystal, or into PVP_02 to talk to the guardian, sets its flag
/// before the warp; once that map has loaded the assist starts, and after each quest update it
/// presses the quest again until the quest is done or the player acts (SendSkill resets it).
/// </summary>
public class BattleAssistManager : Singleton<BattleAssistManager>
{
    public enum State
    {
        None,
        CollectFlag,
        CollectCrystal,
        TalkNPC
    }

    public bool AutoFlagInPVP1;
    public bool AutoCrystalInPVP1;
    public bool AutoNPCInPVP2;

    State mCurState = State.None;
    State mNormalState = State.None;

    /// <summary>The assist step in a camp battle map.</summary>
    public void SetCurState(State state)
    {
        mCurState = state;
    }

    /// <summary>The assist step outside the camp battle maps.</summary>
    public void NormalSetState(State state)
    {
        mNormalState = state;
    }

    bool InZone(string zoneName)
    {
        return MapManager.inst.zoneName == zoneName;
    }

    /// <summary>After a map load: starts collecting when the warp was made for a flag or crystal.</summary>
    public void CheckAutoCollectInPVP1()
    {
        if (!InZone(DEF_PVP.ZoneName1) || !(AutoFlagInPVP1 || AutoCrystalInPVP1))
            return;
        SetCurState(AutoFlagInPVP1 ? State.CollectFlag : State.CollectCrystal);
        AutoFlagInPVP1 = false;
        AutoCrystalInPVP1 = false;
        DoNext();
    }

    /// <summary>After a map load: walks to the guardian when the warp was made to talk to it.</summary>
    public void CheckAutoNPCInPVP2()
    {
        if (!InZone(DEF_PVP.ZoneName2) || !AutoNPCInPVP2)
            return;
        SetCurState(State.TalkNPC);
        AutoNPCInPVP2 = false;
        DoNext();
    }

    /// <summary>Presses the current quest again while an assist step runs.</summary>
    public void DoNext()
    {
        State state = mCurState != State.None ? mCurState : mNormalState;
        if (state == State.None)
            return;
        if (PLAYER.curQuestInfo == null)
        {
            SetCurState(State.None);
            NormalSetState(State.None);
            return;
        }
        PLAYER.OnPressQuest();
    }
}
