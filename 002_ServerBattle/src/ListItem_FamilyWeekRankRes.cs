/*
 * Fills one row of the weekly family ranking: family name, top member's name and face, level, rank
 * and weekly contribution. Init takes the family data and a zero-based rank index i, and the index
 * alone picks colors, sprites and layout: indexes 0 to 2 get their own medal styling, and later
 * rows share one plain style.
 */
using UnityEngine;
using System.Collections.Generic;
using Share;
using DataProperty;


public class ListItem_FamilyWeekRankRes : MonoBehaviour
{
	/// <summary>
	/// Filled in Awake by InitWidgets, which must run before Init because Init looks up labels and
	/// sprites by key.
	/// </summary>
	private Dictionary<string, UILabel> labelDic;
    private Dictionary<string, UISprite> spriteDic;
	private UITexture myTexture;
    private Color no1NameColor = new Color(0.992f, 0.443f, 0.271f);
    private Color no2NameColor = new Color(0.384f, 0.561f, 0.78f);
    private Color no3NameColor = new Color(155.0f / 255.0f, 84.0f / 255.0f, 45.0f / 255.0f); //9b542d
    private Color nameColor = new Color(103.0f / 255.0f, 67.0f / 255.0f, 54.0f / 255.0f); //674336
    private Color no1LevelColor = new Color(136.0f / 255.0f, 96.0f / 255.0f, 50.0f / 255.0f); //886032
    private Color no2LevelColor = new Color(0.384f, 0.561f, 0.78f);
    private Color no3LevelColor = new Color(162.0f / 255.0f, 104.0f / 255.0f, 62.0f / 255.0f); //a2683e
	private Color LevelColor = new Color(103.0f / 255.0f, 67.0f / 255.0f, 54.0f / 255.0f); //674336

	private FamilyInfo mInfo;

	public FamilyInfo Info { get { return mInfo; } }
	void Awake()
    {
        InitWidgets();
    }

	public void Init(FamilyInfo info, int i)
	{
        
		mInfo = info;
		int num = mInfo.WeekContribute;
        // The Job table's face icon for the top member's job is passed together with the member's
        // faceUrl to the icon manager, which loads them into the row's texture.
        string url = DataListManager.inst.GetData("Job", mInfo.TopOne.JobID).GetString("face_Icon");
        Singleton<ChangeIconManager>.inst.UpdateFaceIcon(myTexture, mInfo.TopOne.faceUrl,url);

        labelDic["MemberName"].text = mInfo.Name;
        labelDic["Name"].text = string.Format(TEXT.LABEL("FamilyTop"), mInfo.TopOne.Name);

        // Each chained ternary maps index 0, 1 and 2 to the first, second and third place values
        // and any later index to the shared default.
        labelDic["MemberName"].color = i == 0 ? no1NameColor : i == 1 ? no2NameColor : i == 2 ? no3NameColor : nameColor;

        labelDic["Level"].text = "Lv." + mInfo.Level;
        // The level color goes to effectColor, so the ranking tints the label's effect and not its
        // text color.
        labelDic["Level"].effectColor = i == 0 ? no1LevelColor : i == 1 ? no2LevelColor : i == 2 ? no3LevelColor : LevelColor;

		// The rank number is one-based, so index 4 shows "5"; for the top three the number label
		// is hidden by alpha 0 and the medal sprite shows instead.
		labelDic["Rank"].text = (i + 1).ToString();
        labelDic["Rank"].alpha = (i < 3) ? 0f : 1f;
        // Rows past the top three show both arrow sprites and a square 79 by 79 icon background;
        // the top three use 86 by 74 without arrows.
        if (i >= 3)
        {
            spriteDic["ArrawL"].enabled = true;
            spriteDic["ArrawR"].enabled = true;
            spriteDic["IconBg"].SetDimensions(79, 79);
        }
        else
        {
            spriteDic["ArrawL"].enabled = false;
            spriteDic["ArrawR"].enabled = false;
            spriteDic["IconBg"].SetDimensions(86, 74);
        }
        spriteDic["Rank"].alpha = (i >= 3) ? 0f : 1f;
        spriteDic["Rank"].spriteName = (i == 0) ? "jjc_img_no1" : ((i == 1) ? "jjc_img_no2" : ((i == 2) ? "jjc_img_no3" : string.Empty));

        spriteDic["Bg"].spriteName = (i == 0) ? "no1Bg" : ((i == 1) ? "no2Bg" : ((i == 2) ? "no3Bg" : "itembg"));
        spriteDic["NameBg"].spriteName = (i == 0) ? "no1NameBg" : ((i == 1) ? "no2NameBg" : ((i == 2) ? "no3NameBg" : "nameBg"));
        spriteDic["IconBg"].spriteName = (i == 0) ? "Name_No1" : ((i == 1) ? "Name_No2" : ((i == 2) ? "Name_No3" : "iconBg"));

        labelDic["Contribution"].text = string.Format(TEXT.LABEL("WeekCollection"), mInfo.WeekContribute);
    }

    private void InitWidgets()
    {
        labelDic = UI.GetUIElement<UILabel>(transform);
        spriteDic = UI.GetUIElement<UISprite>(transform);

        myTexture = transform.Find("Texture").GetComponent<UITexture>();
    }
}
