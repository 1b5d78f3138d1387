/*
 * Fills one player ranking row from plain values and, on click, fetches that player's details for
 * a detail panel over Panel_Arena. Rank is 0-based here: 0, 1 and 2 are the top three, and the
 * shown number is rank + 1. Init calls InitWidgets itself, so it does not rely on Awake. A click
 * validates the uid, waits, hides the arena actors and requests details. DetailResult then
 * releases the wait, builds or updates the friend, and shows the detail panel.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 荣誉排行
/// </summary>
public class ListItem_RankRec : MonoBehaviour 
{
    Dictionary<string, UILabel> labelDic;
    Dictionary<string, UISprite> spriteDic;

    UITexture myTexture;
    //玩家ID
    int targetID;

    //玩家名称颜色
    Color no1NameColor = new Color(0.992f, 0.443f, 0.271f);
    Color no2NameColor = new Color(0.384f, 0.561f, 0.78f);
    Color no3NameColor = new Color(0.608f, 0.329f, 0.176f);
    Color nameColor = new Color(0.404f, 0.263f, 0.212f);

    //玩家等级颜色
    Color no1LevelColor = new Color(0.533f, 0.376f, 0.196f);
    Color no2LevelColor = new Color(0.384f, 0.561f, 0.78f);
    Color no3LevelColor = new Color(0.635f, 0.408f, 0.243f);
    Color LevelColor = new Color(0.404f, 0.263f, 0.212f);

    Vector3 customIconPos = new Vector3(-132, 2, 0);
    Vector3 defaultIconPos = new Vector3(-134, 7, 0);

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="uid">排行uid</param>
    /// <param name="name">排行name</param>
    /// <param name="level">排行等级</param>
    /// <param name="rank">排行</param>
    /// <param name="rootId">服务器ID</param>
    public void Init(int uid, string name, int level, int rank, int rootId,string job,string faceUrl)
    {
        // Widgets are looked up again and the click handler is reassigned on every Init.
        InitWidgets();

        //根据头像ID确定头像
        string tmpFaceUrl = DataProperty.DataListManager.inst.GetData("Job", job).GetString("face_Icon");
        // An empty faceUrl draws 128x128 at (-134, 7); a custom one draws 116x116 at (-132, 2).
        if (string.IsNullOrEmpty(faceUrl))
        {
            myTexture.transform.localPosition = defaultIconPos;
            myTexture.SetDimensions(128, 128);
        }
        else
        {
            myTexture.transform.localPosition = customIconPos;
            myTexture.SetDimensions(116, 116);
        }
        ChangeIconManager.inst.UpdateFaceIcon(myTexture, faceUrl, tmpFaceUrl);

        //玩家姓名
        labelDic["RecName"].text = name;
        //玩家名称颜色
        labelDic["RecName"].color = rank == 0 ? no1NameColor :(rank == 1 ? no2NameColor : (rank == 2 ? no3NameColor : nameColor));
        //玩家等级
        labelDic["RecLevel"].text = "Lv" + level.ToString();
        //玩家等级描边颜色
        labelDic["RecLevel"].effectColor = rank == 0 ? no1LevelColor : (rank == 1 ? no2LevelColor : (rank == 2 ? no3LevelColor : LevelColor));

        // A rank of 2 or less, including negative values, hides the number.
        labelDic["Rank"].alpha = rank <= 2 ? 0 : 1;

        //做下10000名后面的玩家
        if (rank > 10000)
        {
            labelDic["Rank"].text = TEXT.LABEL("JJCRankBeyond");
        }
        else
        {
            // Converts to the 1-based display, so rank 0 shows 1.
            labelDic["Rank"].text = (rank + 1).ToString();
        }
        spriteDic["Rank"].alpha = rank <= 2 ? 1 : 0;
        //排名的装饰
        spriteDic["Rank"].spriteName = rank == 0 ? "jjc_img_no1" : (rank == 1 ? "jjc_img_no2" : (rank == 2 ? "jjc_img_no3" : string.Empty));
        //排名控件
        spriteDic["Rank"].MakePixelPerfect();
        string bgName = rank == 0 ? "no1IconBg" : (rank == 1 ? "no2IconBg" : (rank == 2 ? "no3IconBg" : "iconBg"));
        //玩家图标背景
        spriteDic["RecIcoBg"].spriteName = bgName;
        spriteDic["RecIcoBg"].MakePixelPerfect();
        //玩家名称背景
        spriteDic["NameBg"].spriteName = rank == 0 ? "no1NameBg" : (rank == 1 ? "no2NameBg" : (rank == 2 ? "no3NameBg" : "nameBg"));

        //玩家控件
        GetComponent<UISprite>().spriteName = rank == 0 ? "no1Bg" : (rank == 1 ? "no2Bg" : (rank == 2 ? "no3Bg" : "itembg"));

        //名称装饰
        string arrowName = rank == 0 ? "no1Arrow" : (rank == 1 ? "no2Arrow" : (rank == 2 ? "no3Arrow" : string.Empty));
        spriteDic["NameArrowL"].spriteName = arrowName;
        spriteDic["NameArrowR"].spriteName = arrowName;
        //targetID
        targetID = uid;
    }

    void InitWidgets()
    {
        labelDic = UI.GetUIElement<UILabel>(transform);
        spriteDic = UI.GetUIElement<UISprite>(transform);
        myTexture = transform.Find("Texture").GetComponent<UITexture>();
        // The whole row object takes the click, not a child widget.
        UIEventListener.Get(gameObject).onClick = TargetDetail;
    }

    /// <summary>
    /// 点击排行榜玩家触发函数
    /// </summary>
    /// <param name="go"></param>
    void TargetDetail(GameObject go)
    {
        // The uid must lie from 1 to 9899999. The player's own uid only shows the IsMyself
        // message.
        if (targetID > 0 && targetID < 9900000)
        {
            if (targetID == PLAYER.current_character_uid)
            {
                UI.FloatingBox(TEXT.MESSAGE("IsMyself"), 100, new Color(), 400, "UI", SOUND_PATH.BtnClick2);
                return;
            }
            UI.Wait(true, null);

            // The actors hidden here are shown again by the detail panel's close event set in
            // DetailResult.
            UI.GetPanel<Panel_Arena>().HideActors();
            Friends.GetDetail(targetID, DetailResult);
        }
    }

    void DetailResult(Message.Server.Game.Protocol.ZC.PKS_ZC_PLAYER_DETAIL_INFO msg)
    {
        UI.ReleaseWait();
        SOUND.PlaySound(SOUND_PATH.BtnClick6);

        // A known friend is updated in place with SetEquipProp; otherwise a new Friend is built
        // from the message.
        IFriend friend = Friends.GetFriend(msg.uid);
        if (friend == null)
        {
            friend = new Friend(msg);
        }
        else
        {
            friend.SetEquipProp(msg);
        }

        Panel_PlayerDetailInfo daInfo = UI.GetPanel<Panel_PlayerDetailInfo>();
        daInfo.friend = friend;

        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        // Depth is the nearest parent UIPanel's depth plus 2; for example, a list at depth 10 puts
        // the details at 12.
        daInfo.SetDepth(panel.depth + 2);
        daInfo.SetVisible(true);
        daInfo.OnCloseEvent = UI.GetPanel<Panel_Arena>().ShowActors;
        // The arena's Rec alpha is set to 0 while the details are open.
        UI.GetPanel<Panel_Arena>().SetRecAlpha(0);
    }
}
