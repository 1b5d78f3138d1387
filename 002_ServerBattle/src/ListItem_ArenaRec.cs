/*
 * Fills one arena fight-record row, or a ranking row, with a face icon, name, rank change and
 * outcome. Both InitRecord and InitRank call InitWidgets first, which finds the child labels and
 * sprites and wires the row click. The click goes to TargetDetail, which requests the opponent's
 * details. DetailResult then fills and shows the player-detail panel above the arena panel.
 * OnCameraBtnClick swaps the arena panel for the loading panel and requests the replay stored at
 * mIndex.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;

public class ListItem_ArenaRec : MonoBehaviour
{
    private Dictionary<string, UILabel> labelDic;
    private Dictionary<string, UISprite> spriteDic;
    private UITexture myTexture;
    /// <summary>
    /// Record index passed to the replay request; stays -1 until InitRecord sets it.
    /// </summary>
    private int mIndex = -1;
    /// <summary>
    /// Player uid opened by a click; only values between 0 and 9900000 (exclusive) trigger a detail
    /// request.
    /// </summary>
    private int targetID;
    private Color winColor = new Color(0x3b / 255.0f, 0xa4 / 255.0f, 0x35 / 255.0f);
    private Color failColor = new Color(0x73 / 255.0f, 0x5a / 255.0f, 0x4a / 255.0f);
    private Vector3 customIconPos = new Vector3(-196f, 1f, 0);
    private Vector3 defaultIconPos = new Vector3(-196.0f, 12, 0);

    /// <summary>
    /// rank carries the change in position: zero or negative values are shown as their absolute
    /// value, and 0 hides both the number and the arrow. result 0 means a loss. For example, rank
    /// -5 with result 0 shows "5" in failColor with "fail" and "arrow_down".
    /// </summary>
    public void InitRecord(int uid, string name, int level, string time, int rank, int result, int rootId, string job, int index, string faceUrl)
    {
        InitWidgets();

        string str = DataProperty.DataListManager.inst.GetData("Job", job).GetString("face_Icon");

        // Custom faces sit slightly lower and smaller (122) than the job's default face (128).
        if (string.IsNullOrEmpty(faceUrl))
        {
            myTexture.transform.localPosition = defaultIconPos;
            myTexture.SetDimensions(128, 128);
        }
        else
        {
            myTexture.transform.localPosition = customIconPos;
            myTexture.SetDimensions(122, 122);
        }

        // The job's face_Icon entry is passed alongside faceUrl, so the icon manager has a default
        // when faceUrl is empty.
        ChangeIconManager.inst.UpdateFaceIcon(myTexture, faceUrl, str);

        labelDic["RecName"].text = name;
		labelDic ["FightTime"].text = GetLastTime(time);
        labelDic["RecRank"].text = rank <= 0 ? (-rank).ToString() : rank.ToString();
        labelDic["RecRank"].color = result == 0 ? failColor : winColor;

        spriteDic["FightResult"].spriteName = result == 0 ? "fail" : "win";
        spriteDic["Arraw"].spriteName = result == 0 ? "arrow_down" : "arrow_up";
        spriteDic["Arraw"].gameObject.SetActive(rank != 0);
        labelDic["RecRank"].gameObject.SetActive(rank != 0);

        this.mIndex = index;
        this.targetID = uid;
        // Ranks 1 and 2 get the larger 92x92 icon background; anything above 2 gets 88x88.
        if (rank > 2)
        {
            spriteDic["RecIcoBg"].SetDimensions(88, 88);
        }
        else
        {
            spriteDic["RecIcoBg"].SetDimensions(92, 92);
        }
    }

    public void InitRank(int hairId, string name, int level, int rank)
    {
        InitWidgets();

        // The face texture is always this fixed resource; the hairId only selects the RecIco
        // sprite.
        Texture2D tex = Singleton<ResManager>.inst.ResLoad("UI/Texture/Hud_Icon/pc/hud_face_Pc_HuoFaS_M", typeof(Texture2D)) as Texture2D;
        myTexture.mainTexture = tex;

        spriteDic["RecIco"].spriteName = "hud_face_" + hairId;

        labelDic["RecName"].text = name;
        labelDic["RecLevel"].text = level.ToString();
        
        // The font size shrinks with rank: 1 uses 80, 2 uses 70, 3 uses 60, and all others use 50.
        labelDic["FightResult"].fontSize = rank == 1 ? 80 : (rank == 2 ? 70 : (rank == 3 ? 60 : 50));
        labelDic["FightResult"].text = rank.ToString();
        labelDic["FightResult"].color = Color.red;
        labelDic["FightTime"].gameObject.SetActive(false);
        labelDic["RecRank"].gameObject.SetActive(false);

        spriteDic["Arraw"].gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds text such as "1 day 3 hours before" from the TimeSpan's component fields rather than
    /// its totals. Zero components are skipped, so 1d 0h 5m gives days plus minutes. A fight under
    /// a minute ago, or one dated in the future (negative components), yields JustNow.
    /// </summary>
    private string GetLastTime(string lastFightTime)
    {
        string timeBefore = string.Empty;

        DateTime tFightTime = DateTime.Parse(lastFightTime);
        TimeSpan span = (DateTime.Now - tFightTime);

        int day = span.Days;
        int hour = span.Hours;
        int minute = span.Minutes;

        if (day > 0)
            timeBefore += day + TEXT.LABEL("DAYS");

        if (hour > 0)
            timeBefore += hour + TEXT.LABEL("HOURS");

        if (minute > 0)
            timeBefore += minute + TEXT.LABEL("MINUTES");

        if (timeBefore != string.Empty)
            timeBefore += TEXT.LABEL("BEFORE");
        else
            timeBefore = TEXT.LABEL("JustNow");

        return timeBefore;
    }

    /// <summary>
    /// Called on every Init. Assigning onClick replaces the previous handler, so repeated calls
    /// don't stack clicks.
    /// </summary>
    private void InitWidgets()
    {
        labelDic = UI.GetUIElement<UILabel>(this.transform);
        spriteDic = UI.GetUIElement<UISprite>(this.transform);
        myTexture = this.transform.Find("Texture").GetComponent<UITexture>();

        UIEventListener.Get(this.gameObject).onClick = TargetDetail;
    }

    /// <summary>
    /// Stores the local character id on Panel_Arena and hides and closes the arena UI before
    /// showing loading for the arena map, then asks the server for the replay at mIndex.
    /// </summary>
    private void OnCameraBtnClick(GameObject go)
    {
        Panel_Arena.myId = PLAYER.current_character_Id;
        Panel_Arena panel = UI.GetPanel<Panel_Arena>();
        panel.SetVisible(false, false, false);
        panel.CloseInfoPanel();

        Panel_Loading loading = UI.GetPanel<Panel_Loading>();
        loading.Init(ARENA.MapID);
        loading.SetVisible(true, false, false);

        NET.GAME_REQ.Request_JJCShowReply(mIndex);
    }

    private void TargetDetail(GameObject go)
    {
        if (targetID > 0 && targetID < 9900000)
        {
            if (targetID == PLAYER.current_character_uid)
            {
                UI.FloatingBox(TEXT.MESSAGE("IsMyself"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
                return;
            }

            // The wait overlay stays up until DetailResult releases it.
            UI.Wait(true, null);
            Friends.GetDetail(targetID, DetailResult);
        }
    }

    private void DetailResult(PKS_ZC_PLAYER_DETAIL_INFO msg)
    {
        UI.ReleaseWait();
        SOUND.PlaySound(SOUND_PATH.BtnClick6);


        //查看属性
        Panel_PlayerDetailInfo panel = UI.GetPanel<Panel_PlayerDetailInfo>();

        // An existing friend entry is updated in place with the received equipment; otherwise a
        // temporary Friend is built from the message.
        IFriend friend = Friends.GetFriend(msg.uid);

        if (friend == null)
            friend = new Friend(msg);
        else
            friend.SetEquipProp(msg);

        panel.friend = friend;
        
        // Depth is set two above the enclosing UIPanel so the detail panel draws over this list.
        UIPanel p = NGUITools.FindInParents<UIPanel>(gameObject);
        panel.SetDepth(p.depth + 2);
        panel.SetVisible(true, false, false);

        UI.GetPanel<Panel_Arena>().SetRecAlpha(0f);

        // Moving the panel to the UI_Overstory layer keeps it rendering above the arena scene,
        // whose record view was faded to zero alpha.
        ZooUtil.ChangeLayersRecursively(panel.transform, "UI_Overstory");
    }
}
