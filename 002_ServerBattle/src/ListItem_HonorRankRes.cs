/*
 * Renders one honor ranking row from a RankResInfo. It sets the name with a rank color, medal and
 * frame sprites for the top three, the face icon from job data or a custom URL, and kill, death
 * and score counts. Awake gathers the widgets, so Init must come after it.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;

public class ListItem_HonorRankRes : MonoBehaviour {

    Dictionary<string, UILabel> labelDic;
    Dictionary<string, UISprite> spriteDic;

    int targetID;

    //玩家名称颜色
    Color no1NameColor = new Color(0.9f, 0.85f, 0.25f);
    Color no2NameColor = new Color(0.93f, 0.93f, 0.93f);
    Color no3NameColor = new Color(0.91f, 0.78f, 0.6f);
    Color nameColor = new Color(0.37f, 0.33f, 0.29f);
    /// <summary>
    /// Stored by Init and not read again elsewhere in the row.
    /// </summary>
    HonorBattleManager.RankResInfo mInfo;

    UITexture myTexture;
    Vector3 customIconPos = new Vector3(-148, 0, 0);
    Vector3 defaultIconPos = new Vector3(-147.33f, 5.43f, 0f);

    void Awake()
    {
        InitWidgets();
    }

    public void Init(HonorBattleManager.RankResInfo info)
    {
        mInfo = info;
        int ranks = mInfo.Rank;

        labelDic["Name"].text = mInfo.Name;
        // Ranks 1 to 3 take COLOR.HonorRank1 to HonorRank3; every other rank, including 0, takes
        // COLOR.BlackColor.
        labelDic["Name"].color = ranks == 1 ? COLOR.HonorRank1 : (ranks == 2 ? COLOR.HonorRank2 : (ranks == 3 ? COLOR.HonorRank3 : COLOR.BlackColor));

        // A rank of 3 or less hides the number and shows the medal sprite instead.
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
        //玩家名称装饰
        spriteDic["IconBg"].spriteName = ranks == 1 ? "HeadFrame_No1" : (ranks == 2 ? "HeadFrame_No2" : (ranks == 3 ? "HeadFrame_No3" : "iconBg"));
        //根据名次设置玩家图标大小
        spriteDic["IconBg"].width = ranks <= 3 ? 91 : 79;

        // Job data is looked up by mInfo.Hud. Its face_Icon string goes to UpdateFaceIcon together
        // with faceUrl.
        Data const_data = DataListManager.inst.GetData("Job", mInfo.Hud);
        // An empty faceUrl draws 113x113 at the default position; a custom URL draws 102x102 at
        // the custom position.
        if (string.IsNullOrEmpty(mInfo.faceUrl))
        {
            myTexture.transform.localPosition = defaultIconPos;
            myTexture.SetDimensions(113, 113);
        }
        else
        {
            myTexture.transform.localPosition = customIconPos;
            myTexture.SetDimensions(102, 102);
        }
        ChangeIconManager.inst.UpdateFaceIcon(myTexture, mInfo.faceUrl, const_data.GetString("face_Icon"));

        labelDic["Kill"].text = info.KilledCnt.ToString();
        labelDic["Dead"].text = info.DeadCnt.ToString();
        labelDic["Score"].text = info.Scroe.ToString();
    }

    void InitWidgets()
    {
        labelDic = UI.GetUIElement<UILabel>(transform);
        spriteDic = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(spriteDic["Bg"].gameObject).onClick = TargetDetail;
        myTexture = transform.FindChild("Texture").GetComponent<UITexture>();
    }

    void TargetDetail(GameObject go)
    {
        // Only reacts for uids from 1 to 9899999. The player's own uid shows the IsMyself message;
        // any other uid does nothing here.
        if (targetID > 0 && targetID < 9900000)
        {
            if (targetID == PLAYER.current_character_uid)
            {
                UI.FloatingBox(TEXT.MESSAGE("IsMyself"), 100, new Color(), 400, "UI", SOUND_PATH.BtnClick2);
                return;
            }
        }
    }
}
