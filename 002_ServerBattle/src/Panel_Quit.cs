/*
 * Fading quit confirmation panel. Its button sends a leave-world request, then exits the
 * application.
 */
using UnityEngine;
using static UI;
using Share;

public class Panel_Quit : IPanel
{
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_Quit>(this);
        this.EnableFade(0.15f, 0.15f);
    }

    public void OnButton_Quit()
    {
        NET.GAME_REQ.LeaveWorld(true);
        Application.Quit();
    }
}
