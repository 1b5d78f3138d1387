/*
 * Fills one row of the family ranking list from a FamilyInfo and opens the family info panel when
 * the row background is clicked. Awake collects the child labels and sprites into dictionaries
 * keyed by name and hooks the click. Init must therefore run after Awake. Init writes the texts,
 * picks medal, background and text colors by rank, and stores the leader uid that the click
 * handler checks.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListItem_FamilyRankRes : MonoBehaviour {

    /// <summary>
    /// Init and TargetDetail index these by fixed keys, so the row prefab must contain every named
    /// widget they use.
    /// </summary>
    Dictionary<string, UILabel> labelDic;
    Dictionary<string, UISprite> spriteDic;

    /// <summary>
    /// Uid of the family's TopOne member, set in Init; it decides whether a click does anything.
    /// </summary>
    int targetID;

    //玩家名称颜色
    Color no1NameColor = new Color(253.0f / 255.0f, 113.0f / 255.0f, 69.0f / 255.0f);
    Color no2NameColor = new Color(98.0f / 255.0f, 143.0f / 255.0f, 199.0f / 255.0f);
    Color no3NameColor = new Color(154.0f / 255.0f, 84.0f / 255.0f, 50.0f / 255.0f);
    Color nameColor = new Color(0.37f, 0.33f, 0.29f);

    FamilyInfo mInfo;
    public FamilyInfo Info
    {
        get
        {
            return mInfo;
        }
    }

    void Awake()
    {
        InitWidgets();
    }

    public void Init(FamilyInfo info)
    {
        mInfo = info;
        int ranks = mInfo.Rank;

        labelDic["FamilyName"].text = mInfo.Name;
        labelDic["Name"].text = TEXT.LABEL("ZuZhang") + mInfo.TopOne.Name;
        labelDic["Level"].text = TEXT.LABEL("FamilyLevel2") + mInfo.Level;

        // Any rank of 3 or less hides the number, including 0 or negative ranks. Only 1, 2 and 3
        // get a medal sprite; every other rank gets an empty sprite name.
        labelDic["Rank"].alpha = ranks <= 3 ? 0 : 1;

        //做下10000名后面的玩家
        if (ranks > 10000)
        {
            labelDic["Rank"].text = TEXT.LABEL("JJCRankBeyond");
        }
        else
        {
            labelDic["Rank"].text = ranks.ToString();
        }

        spriteDic["Rank"].alpha = ranks <= 3 ? 1 : 0;
        //排名的装饰
        spriteDic["Rank"].spriteName = ranks == 1 ? "jjc_img_no1" : (ranks == 2 ? "jjc_img_no2" : (ranks == 3 ? "jjc_img_no3" : string.Empty));
        //排名控件
        spriteDic["Bg"].spriteName = ranks == 1 ? "no1Bg" : (ranks == 2 ? "no2Bg" : (ranks == 3 ? "no3Bg" : "itembg"));

        labelDic["Contribution"].text = string.Format(TEXT.LABEL("Contribution"), mInfo.HistoryContribution);

        targetID = mInfo.TopOne.Uid;

        //需要修改玩家名称的颜色
        UILabel name = labelDic["FamilyName"];
        // One rank color is shared by all four labels; for example, rank 2 gives (98, 143, 199) /
        // 255.
        Color tmpColor = ranks == 1 ? no1NameColor : (ranks == 2 ? no2NameColor : (ranks == 3 ? no3NameColor : nameColor));
        labelDic["Level"].color = labelDic["Name"].color = labelDic["Contribution"].color
        = name.color = tmpColor;
    }

    void InitWidgets()
    {
        labelDic = UI.GetUIElement<UILabel>(transform);
        spriteDic = UI.GetUIElement<UISprite>(transform);

        UIEventListener.Get(spriteDic["Bg"].gameObject).onClick = TargetDetail;
    }

    void TargetDetail(GameObject go)
    {
        // Only uids from 1 to 9899999 react. Clicking your own leader shows the floating IsMyself
        // message instead of the panel.
        if (targetID > 0 && targetID < 9900000)
        {
            if (targetID == PLAYER.current_character_uid)
            {
                UI.FloatingBox(TEXT.MESSAGE("IsMyself"), 100, new Color(), 400, "UI", SOUND_PATH.BtnClick2);
                return;
            }

            Panel_FamilyInfo panel = UI.GetPanel<Panel_FamilyInfo>();
            panel.SetVisible(true);
            // The panel receives the whole stored FamilyInfo, not just the uid.
            panel.Init(mInfo, new Vector3(400 ,0 ,0),true);
        }
    }
}
