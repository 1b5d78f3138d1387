using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Experience bar of the PVP experience map the character is in (PVPExpManager.CurMap): the
/// experience won there against the map's maximum.
/// </summary>
public class Panel_PVPExp : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    public void UpdateInfo()
    {
        PVPExpManager.PVPExpMapInfo map = PVPExpManager.Inst.CurMap;
        if (map == null || PLAYER.Currrencise == null)
            return;
        int exp = PLAYER.Currrencise[CurrenciesType.PVPExp];
        mLabels["Exp"].text = exp + "/" + map.MaxExp;
        mSprites["Bar"].fillAmount = map.MaxExp > 0 ? Mathf.Clamp01((float)exp / map.MaxExp) : 0f;
    }

    protected override void OnOpen()
    {
        UpdateInfo();
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_PVPExp>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
    }
}
