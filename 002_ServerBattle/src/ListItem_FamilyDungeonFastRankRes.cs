/*
 * Fills one row of the family dungeon fastest-clear list from a PassFamilyInfo. Rank is one-based:
 * 1 to 3 show a medal sprite and matching background, and higher ranks show the number. A record
 * with an empty family name is an unfilled slot, shown as a note with blank text. Awake builds the
 * widget lookups that Init needs.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListItem_FamilyDungeonFastRankRes : MonoBehaviour
{
    Dictionary<string, UILabel> labelDic;
    Dictionary<string, UISprite> spriteDic;
    int targetID;
    FamilyDungeonManager.PassFamilyInfo mInfo;

    Color no1NameColor = new Color(0.9f, 0.85f, 0.25f);
    Color no2NameColor = new Color(0.93f, 0.93f, 0.93f);
    Color no3NameColor = new Color(0.91f, 0.78f, 0.6f);
    Color nameColor = new Color(0.37f, 0.33f, 0.29f);
    public FamilyDungeonManager.PassFamilyInfo Info
    {
        get { return mInfo; }
    }

    void Awake()
    {
        InitWidgets();
    }

    public void Init(FamilyDungeonManager.PassFamilyInfo info)
    {
        mInfo = info;
        int rank = mInfo.Rank;
        if (rank > 10000)
            labelDic["Rank"].text = TEXT.LABEL("JJCRankBeyond");
        else
            labelDic["Rank"].text = rank.ToString();
        // Medal and number label exclude each other: rank 3 shows the bronze medal with the label
        // hidden, while rank 4 hides the medal and shows 4.
        spriteDic["Rank"].alpha = rank <= 3 ? 1 : 0;
        spriteDic["Rank"].spriteName = rank == 1 ? "jjc_img_no1" :
            (rank == 2 ? "jjc_img_no2" :
            (rank == 3 ? "jjc_img_no3" : ""));
        spriteDic["Bg"].spriteName = rank == 1 ? "no1Bg" :
            (rank == 2 ? "no2Bg" :
            (rank == 3 ? "no3Bg" : "itembg"));

        labelDic["Rank"].alpha = rank <= 3 ? 0 : 1;
        labelDic["Rank"].text = rank.ToString();

        // Empty slot: returns early, so targetID keeps whatever a previous Init left.
        if (mInfo.FamilyName == string.Empty)
        {
            labelDic["FamilyName"].text = string.Empty;
            labelDic["Name"].text = string.Empty;
            labelDic["Time"].text = string.Empty;
            labelDic["Note"].gameObject.SetActive(true);
            return;
        }
        else
        {
            labelDic["FamilyName"].text = mInfo.FamilyName;
            labelDic["Name"].text = TEXT.LABEL("ZuZhang") + mInfo.CheifName;
            labelDic["Note"].gameObject.SetActive(false);
            // Pass time uses a fixed 24-hour pattern before being inserted into the localized
            // PassTime template.
            string time = mInfo.PassTime.ToString("yyyy-MM-dd HH:mm:ss");
            labelDic["Time"].text = string.Format(TEXT.LABEL("PassTime"), time);
            targetID = mInfo.CheifUid;
        }

    }

    void InitWidgets()
    {
        labelDic = UI.GetUIElement<UILabel>(transform);
        spriteDic = UI.GetUIElement<UISprite>(transform);

        // Clicks on the row background are routed to TargetDetail.
        UIEventListener.Get(spriteDic["Bg"].gameObject).onClick = TargetDetail;
    }

    void TargetDetail(GameObject go)
    {
    }
}
