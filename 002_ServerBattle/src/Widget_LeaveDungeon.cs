using UnityEngine;

/// <summary>
/// The buttons at the top right inside a dungeon or a battle map: leave (after a confirmation),
/// go to the battle NPC on the camp battle map, and auto-fight once a hunting dungeon's boss is
/// down.
/// </summary>
public class Widget_LeaveDungeon : MonoBehaviour
{
    private GameObject mLeave;
    private GameObject mFindNPC;
    private GameObject mHook;

    void Awake()
    {
        mLeave = transform.Find("Sprite_Leave").gameObject;
        mFindNPC = transform.Find("Sprite_FindNPC").gameObject;
        mHook = transform.Find("Sprite_Hook").gameObject;
        UIEventListener.Get(mLeave).onClick = OnLeaveClick;
        UIEventListener.Get(mFindNPC).onClick = OnFindNPCClick;
        UIEventListener.Get(mHook).onClick = OnHookClick;
    }

    public void Init()
    {
        mLeave.SetActive(true);
        InitFindNPC(Singleton<CampBattleManager>.inst.IsBattleMap());
        OnHookEnable(false);
    }

    public void InitFindNPC(bool enable)
    {
        mFindNPC.SetActive(enable);
    }

    public void OnHookEnable(bool enable)
    {
        mHook.SetActive(enable);
    }

    private void OnLeaveClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        UI.MessageBox_YesNo(TEXT.MESSAGE("LeaveDungeonConfirm"), "MESSAGE_YES", "MESSAGE_NO", isYes =>
        {
            // A wonderland trial is entered as CurWLDungeonInfo and leaves as that one.
            if (isYes && PLAYER.DungeonResMode == PLAYER.DungeonMode.WonderLand && PLAYER.CurWLDungeonInfo != null)
            {
                PLAYER.DisableAutoHuntMode();
                PLAYER.ResetAuto(false);
                NET.GAME_REQ.Request_DungeonLeave(PLAYER.CurWLDungeonInfo.ID, PLAYER.DungeonUid);
            }
            else if (isYes && PLAYER.CurDungeonInfo != null)
            {
                PLAYER.DisableAutoHuntMode();
                PLAYER.ResetAuto(false);
                PLAYER.SendDungeonLeave();
            }
        });
    }

    private void OnFindNPCClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        string npc = DataProperty.DataListManager.inst.GetData("CampBattleConfig", 1).GetString("FindNPC");
        NET.GAME_REQ.Request_AutoPathFinding(npc, 1);
    }

    private void OnHookClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        Widget_Action_new action = UI.GetPanel<Panel_PlayerInfoSimple>().action;
        action.SetAutoHuntWork(!action.IsAutoHuntEnable());
    }
}
