/*
 * Fades in and out over 0.15 s; pressing OK requests MoveZone(1, 0) and hides the panel.
 */
using UnityEngine;

public class Panel_TownPortal : IPanel
{
    public Panel_TownPortal()
    {
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_TownPortal>(this);

        EnableFade(0.15f, 0.15f);
    }

    public void OnButton_OK()
    {
        NET.GAME_REQ.MoveZone(1, 0);
        SetVisible(false, false, false);
    }

    

}
