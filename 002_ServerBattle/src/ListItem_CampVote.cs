/*
 * A candidate row in the camp vote list. Awake caches named labels and sprites and the "Texture"
 * face widget, then wires Vote and TargetDetail to clicks. Init copies a CampCandidates into the
 * labels and picks the face layout. Tapping the face requests player details and opens
 * Panel_PlayerDetailInfo when the reply arrives. Tapping Vote asks the candidate object to vote
 * and refreshes the count in OnVote.
 */
using System.Collections.Generic;
using UnityEngine;
using DataProperty;
using Message.Server.Game.Protocol.ZC;

public class ListItem_CampVote : MonoBehaviour
{
    Dictionary<string, UILabel> labelDic;
    Dictionary<string, UISprite> spriteDic;
    CampCandidates info;
    private int targetID;
    void Awake()
    {
        labelDic = UI.GetUIElement<UILabel>(transform);
        spriteDic = UI.GetUIElement<UISprite>(transform);
        // The myTexture field is declared below but assigned here, so Init must not run before
        // Awake.
        myTexture = transform.Find("Texture").GetComponent<UITexture>();
        UIEventListener.Get(spriteDic["Vote"].gameObject).onClick = Vote;
        UIEventListener.Get(myTexture.gameObject).onClick = TargetDetail;
    }

    /// <summary>
    /// Offsets and sizes for the face texture: custom-face layout here, built-in icon layout below.
    /// </summary>
    Vector3 customIconPos = new Vector3(-301.8f, 4, 0);
    Vector3 defaultIconPos = new Vector3(-302.51f, 7.9f, 0);
    UITexture myTexture;

    public void Init(CampCandidates info)
    {
        this.info = info;
        labelDic["Name"].text = info.Name;
        labelDic["Power"].text = "[ffe7d0]" + TEXT.LABEL("BattlePower") + ":[-][fcde65]" + info.Power + "[-]";
        labelDic["Count"].text = info.VoteCnt.ToString();
        labelDic["FamilyName"].text = TEXT.LABEL("Family");
        labelDic["Family"].text = info.Family;
        targetID = info.Uid;
        // The layout choice reads the local player's faceUrl, not the candidate's, so every row on
        // screen gets the same layout.
        if (PLAYER.faceUrl == null || PLAYER.faceUrl == string.Empty)
        {
            myTexture.transform.localPosition = defaultIconPos;
            myTexture.SetDimensions(124 ,124);
        }
        else
        {
            myTexture.transform.localPosition = customIconPos;
            myTexture.SetDimensions(117, 117);
        }

        string iconName = DataListManager.inst.GetData("Job", info.Job).GetString("face_Icon");
        // The local player is matched by name, and their own current faceUrl is used instead of
        // the one in the candidate data.
        if (PLAYER.CurrentActorInfo.name.Equals(info.Name))
        {
            Singleton<ChangeIconManager>.inst.UpdateFaceIcon(myTexture, PLAYER.faceUrl, iconName, null, false);
        }
        else
        {
            Singleton<ChangeIconManager>.inst.UpdateFaceIcon(myTexture, info.FaceUrl, iconName, null, false);
        }
    }

    void OnEnable()
    {

        // This runs each time the row is enabled and depends only on the local player's camp, so
        // every row shows the same camp sprite.
        spriteDic["Camp"].spriteName = ( PLAYER.CurrentActorInfo.Camp != Util.CampType.INKCAMP ? "hjwd" : "zylm" );
     
    }

    void TargetDetail(GameObject go)
    {
        // Ids of zero or below, or 9900000 and up, are ignored without any message.
        if (targetID <= 0 || targetID >= 9900000)
        {
            return;
        }
        if (targetID == PLAYER.current_character_uid)
        {
            UI.FloatingBox(TEXT.MESSAGE("IsMyself"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
            return;
        }
        // The wait indicator stays up until DetailResult releases it.
        UI.Wait(true);
        Friends.GetDetail(targetID, DetailResult);
    }

    void DetailResult(PKS_ZC_PLAYER_DETAIL_INFO msg)
    {
        UI.ReleaseWait();
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        // A known friend gets the new equipment data merged in; anyone else gets a fresh Friend
        // built from the message.
        IFriend info = Friends.GetFriend(msg.uid);
        if (info == null)
        {
            info = new Friend(msg);
        }
        else
        {
            info.SetEquipProp(msg);
        }
        Panel_PlayerDetailInfo panel = UI.GetPanel<Panel_PlayerDetailInfo>();
        panel.friend = info;
        UIPanel tmpPanel = NGUITools.FindInParents<UIPanel>(this.gameObject);
        // Two depth steps above this row's enclosing panel, so the detail view draws over the
        // list.
        panel.SetDepth(tmpPanel.depth + 2);
        panel.SetVisible(true, false ,false);
        // Closing the detail view calls Panel_Arena.ShowActors, and the arena is faded out by
        // SetRecAlpha(0) while the view is open.
        panel.OnCloseEvent = UI.GetPanel<Panel_Arena>().ShowActors;
        UI.GetPanel<Panel_Arena>().SetRecAlpha(0);
    }

    void Vote(GameObject go)
    {
        // The camp vote counter's timer is refreshed before the counter is read.
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.CampCount);
        if (PLAYER.Currrencise[CurrenciesType.CampVoteCount] <= 0)
            info.Vote(OnVote);
        else
            UI.FloatingBox(TEXT.MESSAGE("CampVoteNoTimes"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
    }

    void OnVote(PKS_ZC_CAMP_VOTE msg)
    {
        // Only the count label is updated, from info.VoteCnt as it stands once the reply arrives.
        labelDic["Count"].text = info.VoteCnt.ToString();
    }
}
