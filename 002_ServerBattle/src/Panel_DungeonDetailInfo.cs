/*
 * Shows a dungeon's rule text. The caller sets Info before opening, OnOpen looks up the
 * DungeonText row named by the dungeon's Description id, and OnInvalidate writes that row's
 * RuleDescriptionCHS string into the Detail label. Clicking Mask closes the panel.
 */
using UnityEngine;
using DataProperty;
using System.Collections.Generic;

public class Panel_DungeonDetailInfo : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    public DungeonInfo Info;
    private Data data;

    public Panel_DungeonDetailInfo()
    {
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_DungeonDetailInfo>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        mLabels["Description"].text = TEXT.LABEL("DungeonInstruction");

        // Added with +=, so the handler joins any already on Mask.
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick += OnCloseClick;
    }

    protected override void OnOpen()
    {
        Invalidate();
        data = DataListManager.inst.GetData("DungeonText", Info.DungeonData.GetInt("Description"));
    }

    protected override void OnSetDepth()
    {
        // Whenever depth is set, the panel is placed at local z -400.
        transform.localPosition = Vector3.forward * -400f;
    }

    private void OnCloseClick(GameObject go)
    {
        this.SetVisible(false, false, false);
    }

    protected override void OnInvalidate()
    {
        string language = data.GetString("RuleDescriptionCHS");
        mLabels["Detail"].text = language;
    }
}
