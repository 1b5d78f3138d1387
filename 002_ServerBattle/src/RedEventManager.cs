using System;
using System.Collections.Generic;

/// <summary>
/// Red-dot events: whatever changes a count that a red dot shows marks its event Changed, and the
/// next frame with the player panel open refreshes the panel's red dots once for all of them.
/// </summary>
public class RedEventManager : Singleton<RedEventManager>
{
    public enum EventType
    {
        ActivityBox,
        Apply,
        CampDaily,
        Card,
        Christmas7Day,
        ChristmasExchange,
        ChristmasMount,
        DungeonUpdate,
        Gold,
        HolidayLimitTimePet,
        Level,
        Mount,
        PetUpdate,
        Recharge,
        Shop,
        SkillLevel,
        Welfare7Day,
        WelfareLevel,
        WelfareOnLine,
        WelfareSign,
    }

    public class RedEvent
    {
        public bool Changed;
    }

    public Dictionary<EventType, RedEvent> EventDic = new Dictionary<EventType, RedEvent>();

    private bool m_isInit = false;

    protected override void InitAwake()
    {
        DontDestroyOnLoad(this);
        Init();
    }

    public bool IsInit()
    {
        return m_isInit;
    }

    public void Init()
    {
        foreach (EventType type in Enum.GetValues(typeof(EventType)))
        {
            if (!EventDic.ContainsKey(type))
                EventDic.Add(type, new RedEvent());
        }
        m_isInit = true;
    }

    private void Update()
    {
        if (!UI.IsPanelVisible<Panel_PlayerInfoSimple>())
            return;

        bool changed = false;
        foreach (RedEvent redEvent in EventDic.Values)
        {
            if (redEvent.Changed)
            {
                redEvent.Changed = false;
                changed = true;
            }
        }

        if (changed)
            UI.GetPanel<Panel_PlayerInfoSimple>().Function_RedDot();
    }
}
