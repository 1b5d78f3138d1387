/*
 * Fills one row of a couples happiness ranking from a WeddingManager.RankingInfo. Init looks up
 * the widgets, stores the info, fills names, value, rank and both face icons, and then applies
 * rank-specific sprites, so Init must come before anything else. Ranks 1–3 replace the rank number
 * with a medal, use "noN" sprite sets and tint the first name; lower ranks switch to plain
 * backgrounds.
 */
using System.Collections.Generic;
using System.Text;
using DataProperty;
using UnityEngine;

public class Listitem_HappinessRank : MonoBehaviour
{
	/// <summary>
	/// Widgets are looked up by name again on every Init, so a reused row reads them afresh.
	/// </summary>
	public void InitWidgets()
	{
		this.mLabels = UI.GetUIElement<UILabel>(base.transform);
		this.mSprites = UI.GetUIElement<UISprite>(base.transform);
		this.mTextures = UI.GetUIElement<UITexture>(base.transform);
	}

	public void Init(WeddingManager.RankingInfo info)
	{
		this.InitWidgets();
		this.info = info;
		this.InitBasic();
		this.UpdateSprites();
	}

	private void InitBasic()
	{
		this.mLabels["Name1"].text = this.info.name1;
		this.mLabels["Name2"].text = this.info.name2;
		this.mLabels["HappinessValue"].text = string.Format(TEXT.LABEL("HappinessValue"), this.info.happyValue.ToString());
		this.mLabels["Rank"].text = this.info.rank.ToString();
		StringBuilder stringBuilder = new StringBuilder("UI/Texture/Hud_Icon/pc/");
		// Each icon's layout depends on whether that partner's job string is empty: empty gives
		// the default position at 128×128, and otherwise the custom position at 110×110.
		if (string.IsNullOrEmpty(this.info.job1))
		{
			this.mTextures["1"].transform.localPosition = this.defaultIconPos1;
			this.mTextures["1"].SetDimensions(128, 128);
		}
		else
		{
			this.mTextures["1"].transform.localPosition = this.customIconPos1;
			this.mTextures["1"].SetDimensions(110, 110);
		}
		// The icon name comes from the Job table row for job1, and ChangeIconManager receives both
		// the face URL and this name.
		string @string = DataListManager.inst.GetData("Job", this.info.job1).GetString("face_Icon");
		Singleton<ChangeIconManager>.inst.UpdateFaceIcon(this.mTextures["1"], this.info.faceUrl1, @string, null, false);
		if (string.IsNullOrEmpty(this.info.job2))
		{
			this.mTextures["2"].transform.localPosition = this.defaultIconPos2;
			this.mTextures["2"].SetDimensions(128, 128);
		}
		else
		{
			this.mTextures["2"].transform.localPosition = this.customIconPos2;
			this.mTextures["2"].SetDimensions(110, 110);
		}
		string string2 = DataListManager.inst.GetData("Job", this.info.job2).GetString("face_Icon");
		Singleton<ChangeIconManager>.inst.UpdateFaceIcon(this.mTextures["2"], this.info.faceUrl2, string2, null, false);
	}

	private void UpdateSprites()
	{
		// Ranks of 0 or less also take this branch and get sprite names such as "no0".
		if (this.info.rank <= 3)
		{
			this.mLabels["Rank"].gameObject.SetActive(false);
			this.mSprites["Rank"].gameObject.SetActive(true);
			this.SetSpriteNames(this.info.rank.ToString());
			if (this.info.rank == 1)
			{
				// Only the Name1 label is tinted for ranks 1–3; Name2 keeps its colour.
				UILabel uilabel = this.mLabels["Name1"];
				Color color = new UIColor(253, 113, 69, 255);
				this.mLabels["Name1"].color = color;
				uilabel.color = color;
			}
			else if (this.info.rank == 2)
			{
				UILabel uilabel2 = this.mLabels["Name1"];
				Color color = new UIColor(92, 143, 199, 255);
				this.mLabels["Name1"].color = color;
				uilabel2.color = color;
			}
			else if (this.info.rank == 3)
			{
				UILabel uilabel3 = this.mLabels["Name1"];
				Color color = new UIColor(155, 84, 45, 255);
				this.mLabels["Name1"].color = color;
				uilabel3.color = color;
			}
		}
		else
		{
			// Only IconBg1, IconBg2 and Bg are reset here; Name1Bg, Name2Bg and the Name1 colour
			// keep whatever they had.
			this.mLabels["Rank"].gameObject.SetActive(true);
			this.mSprites["Rank"].gameObject.SetActive(false);
			this.mSprites["IconBg1"].spriteName = "iconBg";
			this.mSprites["IconBg2"].spriteName = "iconBg";
			this.mSprites["Bg"].spriteName = "itembg";
		}
	}

	/// <summary>
	/// For no = "2" the sprites become "no2", "no2IconBg", "no2NameBg" and "no2Bg". Both icon
	/// backgrounds share one name, and both name backgrounds share one name.
	/// </summary>
	public void SetSpriteNames(string no)
	{
		this.mSprites["Rank"].spriteName = string.Format("no{0}", no);
		this.mSprites["IconBg1"].spriteName = string.Format("no{0}IconBg", no);
		this.mSprites["IconBg2"].spriteName = string.Format("no{0}IconBg", no);
		this.mSprites["Name1Bg"].spriteName = string.Format("no{0}NameBg", no);
		this.mSprites["Name2Bg"].spriteName = string.Format("no{0}NameBg", no);
		this.mSprites["Bg"].spriteName = string.Format("no{0}Bg", no);
	}

	private Dictionary<string, UILabel> mLabels;

	private Dictionary<string, UISprite> mSprites;

	private Dictionary<string, UITexture> mTextures;

	private WeddingManager.RankingInfo info;

	/// <summary>
	/// There is one custom and one default icon position for each partner; the choice between them
	/// is made in InitBasic.
	/// </summary>
	private Vector3 customIconPos1 = new Vector3(-56f, -11f, 0f);

	private Vector3 defaultIconPos1 = new Vector3(-55.23f, -0.7f, 0f);

	private Vector3 customIconPos2 = new Vector3(235.3f, -9.6f, 0f);

	private Vector3 defaultIconPos2 = new Vector3(234.8f, 1f, 0f);
}
