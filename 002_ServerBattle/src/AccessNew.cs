using System;
using DataProperty;

/// <summary>
/// One way of obtaining an item: TypeID 1 opens a system panel (ActionID is a PanelOpenType),
/// TypeID 2 opens the entry of dungeon ActionID. The texts and the unlock row come from the
/// AccessWay table row of the action.
/// </summary>
public class AccessNew : IAccessNew
{
    public const int TYPE_PANEL = 1;
    public const int TYPE_DUNGEON = 2;

    Data data;

    public AccessNew(int itemID, int typeID, int actionID)
    {
        ItemID = itemID;
        TypeID = typeID;
        ActionID = actionID;
        data = DataListManager.inst.GetData("AccessWay", actionID);
    }

    public int ItemID { get; private set; }
    public int TypeID { get; private set; }
    public int ActionID { get; private set; }
    public IPanel TargetPanel { get; set; }

    public string ButtonName { get { return data == null ? "go" : data.GetString("ButtonName"); } }
    public string SpriteName { get { return data == null ? "Btn_Green" : data.GetString("SpriteName"); } }
    public string DropText { get { return data == null ? string.Empty : data.GetString("DropText"); } }

    /// <summary>Open when the action's Limit row is passed (a row without a limit is always open).</summary>
    public bool IsOpen
    {
        get
        {
            int limit = data == null ? 0 : data.GetInt("LimitID");
            return limit <= 0 || Util.Verification.Verify(limit, PLAYER.CurrentActor);
        }
    }

    public bool Check()
    {
        if (IsOpen)
            return true;
        int limit = data == null ? 0 : data.GetInt("LimitID");
        UI.FloatingBox(string.Format(TEXT.MESSAGE("FunctionLevelLimit"), Util.Verification.GetLimitLevel(limit)));
        return false;
    }

    public bool Go(EventHandler handler = null)
    {
        if (TypeID == TYPE_DUNGEON)
        {
            DungeonInfo info = PLAYER.GetDungeonInfo(ActionID);
            if (info == null)
                return false;
            info.Go();
            TargetPanel = UI.GetPanel<Panel_DungeonEntry>();
        }
        else
        {
            TargetPanel = PLAYER.OpenPanel(ActionID);
        }
        if (handler != null)
            handler(this, EventArgs.Empty);
        return TargetPanel != null;
    }
}
