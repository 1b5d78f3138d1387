/*
 * Empty panel that only registers itself with UI; opening and closing do nothing.
 */
using UnityEngine;

public class Panel_DefaultBack : IPanel {

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_DefaultBack>(this);
    }

    protected override void OnOpen()
    {

    }

    protected override void OnClose()
    {

    }

}
