using System.Collections.Generic;
using UnityEngine;
using Share;

/// <summary>
/// Quick tip that newly got materials complete a forge recipe: the recipe's result (checkList[0],
/// its materials after it). "Forge" opens the forge panel on the recipe; either way the pending
/// forge materials (PLAYER.matForgeList) are handled and cleared.
/// </summary>
public class Panel_ForgeFast : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    List<CardInfo> mRecipe;

    public void Init(List<CardInfo> checkList)
    {
        mRecipe = checkList;
        CardInfo result = checkList[0];
        UI.UpdateItemIconSprite(mSprites["Icon"], result.AtlasName, result.IconName);
        mLabels["Name"].text = result.Name;
        mLabels["Name"].color = COLOR_CARD.GetQualityColor(result.Quality, false);
    }

    void OnForgeClick(GameObject go)
    {
        PLAYER.matForgeList.Clear();
        SetVisible(false);
        Panel_EquipForge panel = UI.GetPanel<Panel_EquipForge>();
        panel.Init(mRecipe);
        panel.SetVisible(true);
    }

    void OnCloseClick(GameObject go)
    {
        PLAYER.matForgeList.Clear();
        SetVisible(false);
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_ForgeFast>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(mSprites["Forge"].gameObject).onClick = OnForgeClick;
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
    }
}
