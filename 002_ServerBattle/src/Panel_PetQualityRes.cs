/*
 * Fills two mirrored sets of widgets, Old and New, from two pet records when Init is called.
 * OnAwake must run first, since it collects the labels and sprites by name and makes the Mask
 * sprite hide the panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pet advanced to a new kind: the pet before and after, with name, quality and icon.
/// </summary>
public class Panel_PetQualityRes : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    public void Init(PetInfoNew oldPet, PetInfoNew newPet)
    {
        Show("Old", oldPet);
        Show("New", newPet);
    }

    /// <summary>
    /// Widget keys are the side prefix plus a role, so "Old" reaches OldIcon, OldBorder, OldName
    /// and OldQuality. A missing key throws. The name takes the pet's quality colour.
    /// </summary>
    void Show(string side, PetInfoNew pet)
    {
        UI.UpdateItemIconSprite(mSprites[side + "Icon"], pet.AtlasName, pet.IconName);
        mSprites[side + "Border"].spriteName = pet.QualityBorder;
        mLabels[side + "Name"].text = pet.Name_CN;
        mLabels[side + "Name"].color = pet.QualityColor;
        mLabels[side + "Quality"].text = pet.QualityName;
    }

    void OnCloseClick(GameObject go)
    {
        SetVisible(false);
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_PetQualityRes>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseClick;
    }
}
