/*
 * Asks the player whether to join the battle. Init or InitForHonor sets the prompt text, Enter
 * warps the player to the map set in CampBattleConfig row 1, and Cancel only hides the panel.
 */
using UnityEngine;
using Util;

using DataProperty;

public class Panel_CampBattleEntry : IPanel
{
    private Transform okBtn = null;
    private Transform cancelBtn = null;
    private UILabel label = null;

    public void Init(int step)
    {
        Data data = DataListManager.inst.GetData("CampBattleConfig", 1);

        // Step 1 uses the hall-of-fame broadcast lead time and any other step uses the normal one;
        // the seconds are shown as whole minutes, so 90 becomes 1.
        string str = step==1 ? string.Format(TEXT.LABEL(5197),data.GetInt("BroadCastHallOfFame")/60) : string.Format(TEXT.LABEL(5198),data.GetInt("BroadCastNoraml")/60);

        label.text = str;
    }

    public void InitForHonor()
    {
        string desc2 = TEXT.MESSAGE("HonorJoin");

        label.text = desc2;
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_CampBattleEntry>(this);
        cancelBtn = transform.Find("Sprite_Cancel");
        okBtn = transform.Find("Sprite_Enter");
        label = transform.Find("Label_Title").GetComponent<UILabel>();

        UIEventListener.Get(cancelBtn.gameObject).onClick = OnCancelClick;
        UIEventListener.Get(okBtn.gameObject).onClick = OnEnterClick;
    }

    protected override void OnOpen()
    {

    }

    private void OnEnterClick(GameObject go)
    {
        Data data = DataListManager.inst.GetData("CampBattleConfig", 1);

        PLAYER.WrapToWorldMapIndex = data.GetInt("MapID");
        // Clears any auto-pathfinding target before the actor switches to the WRAP state.
        PLAYER.isAutoPathfinding = 0;
        PLAYER.autoPFTarget = string.Empty;
        PLAYER.autoPFType = -1;

        PLAYER.CurrentActorInfo.WrapInfo = Share.Actor_Info.QuestWrapStatus.Start;
        PLAYER.CurrentActor.ChangeState(CharacterState.WRAP, true);
        QuestManager.FindTreasureState = false;

        SetVisible(false);
    }

    private void OnCancelClick(GameObject go)
    {
        SetVisible(false);
    }
}
