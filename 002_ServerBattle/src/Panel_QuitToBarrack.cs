/*
 * Fading confirmation panel. Its button shows a wait indicator, requests a return to the barracks,
 * then hides the panel.
 */
using UnityEngine;
using static UI;
using Share;

public class Panel_QuitToBarrack : IPanel
{
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_QuitToBarrack>(this);
        this.EnableFade(0.15f, 0.15f);
    }

    public void OnButton_Quit()
    {
        UI.Wait("QUITBARRACK_WAIT");
        NET.GAME_REQ.BackToBarrack();
        SetVisible(false, false, false);
    }
}
