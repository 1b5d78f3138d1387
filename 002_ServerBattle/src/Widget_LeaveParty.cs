using UnityEngine;

/// <summary>
/// The leave button of the family party: leaves the party dungeon after a confirmation.
/// </summary>
public class Widget_LeaveParty : MonoBehaviour
{
    void Awake()
    {
        UIEventListener.Get(transform.Find("Sprite_Leave").gameObject).onClick = OnLeaveClick;
    }

    private void OnLeaveClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        UI.MessageBox_YesNo(TEXT.MESSAGE("LeavePartyConfirm"), "MESSAGE_YES", "MESSAGE_NO", isYes =>
        {
            if (isYes && PLAYER.CurDungeonInfo != null)
                PLAYER.SendDungeonLeave();
        });
    }
}
