/*
 * Registers itself with UI on awake; opening and closing do nothing more.
 */
using UnityEngine;

public class Panel_SkillMask : IPanel
{
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_SkillMask>(this);
    }

    protected override void OnOpen()
    {
    }

    protected override void OnClose()
    {
    }
}
