/*
 * Shows one pet entry. Init stores the pet and calls Refresh, which fills the name and quality
 * colour, the icon from the pet's atlas and icon names, and the quality border.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListItem_MountNew : MonoBehaviour
{
	public IPetInfo petInfo;
	Dictionary<string, UILabel> mLabels;
	Dictionary<string, UISprite> mSprites;

	void Awake()
	{
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);
	}

	public void Init(IPetInfo petInfo)
	{
		this.petInfo = petInfo;
		Refresh();
	}

	public void Refresh()
	{
		mLabels["Name"].text = petInfo.Name;
		mLabels["Name"].color = petInfo.QualityColor;
		UI.UpdateItemIconSprite(mSprites["Icon"], petInfo.PetData.GetString("AtlasName"), petInfo.PetData.GetString("IconName"));
		// Owned pets show the Score label followed by their score in a brown tone; other pets show
		// their condition text in white.
		mLabels["Desc"].text = petInfo.IsHave ? TEXT.LABEL("Score") + petInfo.Score : petInfo.ConditionStr;
		mLabels["Desc"].color = petInfo.IsHave ? new Color(137.0f / 255.0f, 108.0f / 255.0f, 92.0f / 255.0f) : Color.white;
		mSprites["Border"].spriteName = petInfo.QualityBorder;
	}
}
