/*
 * Fills one row of a camp ranking list from a CampCelebrity record. Rank is zero-based here: 0, 1
 * and 2 get the gold, silver and bronze styling (medal sprite, name and level colours, background
 * sprites), and any higher value shows the number Rank + 1 in a label instead. Init reads the
 * labelDic, spriteDic and myTexture fields that InitWidgets fills, so InitWidgets must run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListItem_CampRankRes : MonoBehaviour
{
    Dictionary<string, UILabel> labelDic;
    Dictionary<string, UISprite> spriteDic;
    UITexture myTexture;
    int targetID;
    /// <summary>
    /// Name colours for the top three rows; lower rows use nameColor, which is also their level
    /// outline colour.
    /// </summary>
    Color no1NameColor = new Color(0.99215686f,0.44313726f,0.27058825f);
    Color no2NameColor = new Color(0.38431373f,0.56078434f,0.78039217f);
    Color no3NameColor = new Color(0.6039216f,0.32941177f,0.19607843f);
    Color no1LevelColor = new Color(0.5294118f,0.3764706f,0.20784314f);
    Color no2LevelColor = new Color(0.4117647f, 0.4627451f, 0.53333336f);
    Color no3LevelColor = new Color(0.6313726f,0.40784314f,0.25882354f);
    Color nameColor = new Color(0.37f, 0.33f, 0.29f);

    public void Init(CampCelebrity celebrityInfo)
    {
        // The portrait material path is built from the face_Icon column of the Job table row keyed
        // by the celebrity's job.
        myTexture.material = Singleton<ResManager>.inst.ResLoad("UI/Texture/Hud_Icon/pc/" + DataProperty.DataListManager.inst.GetData("Job", celebrityInfo.Job).GetString("face_Icon"), typeof(Material)) as Material;

        labelDic["RecName"].text = celebrityInfo.Name;
        labelDic["RecName"].color = celebrityInfo.Rank == 0 ? no1NameColor :
            (celebrityInfo.Rank == 1 ? no2NameColor :
            (celebrityInfo.Rank == 2 ? no3NameColor : nameColor));
        // Rank above 2 (fourth place or lower) shows the numeric label and hides the medal; the
        // top three do the reverse and get a larger icon frame.
        if (celebrityInfo.Rank > 2)
        {
            labelDic["Rank"].alpha = 1;
            spriteDic["Rank"].alpha = 0;
            spriteDic["RecIcoBg"].SetDimensions(85, 85);
        }
        else
        {
            labelDic["Rank"].alpha = 0;
            spriteDic["Rank"].alpha = 1;
            spriteDic["RecIcoBg"].SetDimensions(100, 87);
        }
        // Written for every rank but visible only when the label alpha was set to 1 above; for
        // example Rank 4 shows 5.
        labelDic["Rank"].text = (celebrityInfo.Rank + 1).ToString();
        spriteDic["Rank"].spriteName = celebrityInfo.Rank == 0 ? "jjc_img_no1" :
            (celebrityInfo.Rank == 1 ? "jjc_img_no2" :
            (celebrityInfo.Rank == 2 ? "jjc_img_no3" : ""));
        // Only medal sprites are resized to their atlas size; the empty name used below third
        // place skips the atlas lookup.
        if (spriteDic["Rank"].spriteName != "")
        {
            UISpriteData data = spriteDic["Rank"].atlas.GetSprite(spriteDic["Rank"].spriteName);
            spriteDic["Rank"].SetDimensions(data.width, data.height);
        }
        string spriteName = celebrityInfo.Rank == 0 ? "no1IconBg" :
            (celebrityInfo.Rank == 1 ? "no2IconBg" :
            (celebrityInfo.Rank == 2 ? "no3IconBg" : "iconBg"));
        spriteDic["RecIcoBg"].spriteName = spriteName;
        spriteDic["NameBg"].spriteName = celebrityInfo.Rank == 0 ? "no1NameBg" :
            (celebrityInfo.Rank == 1 ? "no2NameBg" :
            (celebrityInfo.Rank == 2 ? "no3NameBg" : "nameBg"));
        this.GetComponent<UISprite>().spriteName = celebrityInfo.Rank == 0 ? "no1Bg" :
            (celebrityInfo.Rank == 1 ? "no2Bg" :
            (celebrityInfo.Rank == 2 ? "no3Bg" : "itembg"));
        targetID = celebrityInfo.Uid;
        labelDic["Peerage"].text = CampManager.GetPeerage(celebrityInfo.Prestige);
        labelDic["Peerage"].effectColor = celebrityInfo.Rank == 0 ? no1LevelColor :
            (celebrityInfo.Rank == 1 ? no2LevelColor :
            (celebrityInfo.Rank == 2 ? no3LevelColor : nameColor));
        // The [844200] ... [-] pair is NGUI colour markup that tints only the prestige number.
        labelDic["Prestige"].text = TEXT.LABEL("Coin5") + ": [844200]" + celebrityInfo.Prestige + "[-]";
    }

    void InitWidgets()
    {
        labelDic = UI.GetUIElement<UILabel>(transform);
        spriteDic = UI.GetUIElement<UISprite>(transform);
        myTexture = transform.Find("Texture").GetComponent<UITexture>();
    }
}
