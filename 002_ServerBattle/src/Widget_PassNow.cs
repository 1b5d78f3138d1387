/*
 * Shows a quick-finish button for dungeons of type 6, 7 or 8, but only when the player has VIP
 * level 2 or more, is in a dungeon and is not in WonderLand mode. In every other case UpdateInfo
 * deactivates the widget, and it never reactivates it. PLAYER.ShowQuickFinish decides whether a
 * click ends the dungeon or only shows a message.
 */
using UnityEngine;

public class Widget_PassNow : MonoBehaviour
{
    GameObject mPass;

    void Awake()
    {
        mPass = transform.FindChild("Sprite_Pass").gameObject;
    }

    public void UpdateInfo()
    {
        if (PLAYER.CurrentActor.VipLevel >= 2)
        {
            if (PLAYER.CurDungeonInfo == null)
            {
                gameObject.SetActive(false);
                return;
            }
            if (PLAYER.IsInDungeon && PLAYER.DungeonResMode != PLAYER.DungeonMode.WonderLand)
            {
                if (PLAYER.CurDungeonInfo.DungeonType == 6
                    || PLAYER.CurDungeonInfo.DungeonType == 7
                    || PLAYER.CurDungeonInfo.DungeonType == 8)
                {
                    if (PLAYER.ShowQuickFinish)
                    {
                        // Assigning with = replaces the previous handler, so repeated UpdateInfo
                        // calls never stack handlers on the button.
                        UIEventListener.Get(mPass).onClick = OnPassClick;
                    }
                    else
                    {
                        UIEventListener.Get(mPass).onClick = OnLockClick;
                    }
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void OnPassClick(GameObject go)
    {
        // Sends the finish request, then marks the dungeon ended locally and turns auto hunt off.
        // The auto state is reset only when the player info panel reports auto hunt.
        NET.GAME_REQ.Request_DungeonFinish();
        PLAYER.SetDungeonEnd();
        PLAYER.DisableAutoHuntMode();
        if (UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
        {
            PLAYER.ResetAuto(false);
        }
    }

    void OnLockClick(GameObject go)
    {
        UI.FloatingBox(TEXT.MESSAGE("NeedKillBoss"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
    }
}
