/*
 * Shows the player's camp celebrity status and lets them claim the celebrity reward. Init fills in
 * the name, rank title, a status message, the claim button state and the reward list, which it
 * parses from the CampConfig "FamousReward" string. The claim button sends a request through
 * CampManager.Celebrity, and OnGet updates the button from the server's result. The reward grid is
 * emptied and rebuilt on each Init, and OnOpen repositions it. A rank button opens Panel_RankList.
 */
using UnityEngine;
using System.Collections.Generic;
public class Panel_CampCelebrity : IPanel
{

    Dictionary<string, UILabel> mLabels = null;
    Dictionary<string, UISprite> mSprites = null;
    UIGrid grid;
    UITexture myTexture;
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_CampCelebrity>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        grid = transform.Find("Grid").GetComponent<UIGrid>();
        myTexture = transform.Find("Texture").GetComponent<UITexture>();

        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnClickClose;
        UIEventListener.Get(mSprites["Get"].gameObject).onClick = OnGetClick;
        UIEventListener.Get(mSprites["Rank"].gameObject).onClick = OnRankClick;
    }

    private void OnRankClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        Panel_RankList rankPanel = UI.GetPanel<Panel_RankList>();
        rankPanel.SetVisible(true);
    }

    private void OnGetClick(GameObject go)
    {
        // Sends the claim request; OnGet runs when the server replies.
        CampManager.Celebrity(OnGet);
    }
    /// <summary>
    /// On OK the button is greyed and disabled in the same way as Init's already-claimed branch;
    /// NO_TIMES shows a floating message; any other result changes nothing.
    /// </summary>
    void OnGet(Message.Server.Game.Protocol.ZC.PKS_ZC_CAMP_CELEBRITY msg)
    {
        if (msg.Result == Message.Server.Game.Protocol.ZC.PKS_ZC_CAMP_CELEBRITY.RESULT.OK)
        {
            CampManager.isGetCelebrityReward = true;
            UI.TradeCompleteBox(TRADE_TYPE.BoxGetSuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.GetReward);

            mSprites["Get"].collider.enabled = false;
            mSprites["Get"].spriteName = "btn_new_gray";
            mLabels["Get"].text = TEXT.LABEL("AlreadyGet");
            mLabels["Get"].effectStyle = UILabel.Effect.Outline;
            mLabels["Get"].effectColor = COLOR.EffColor_Gray;
            mLabels["Get"].spacingX = 0;

        }
        else if(msg.Result == Message.Server.Game.Protocol.ZC.PKS_ZC_CAMP_CELEBRITY.RESULT.NO_TIMES)
        {
            UI.FloatingBox(TEXT.MESSAGE("DUNGEONFAILED_RESTTIME"), 100, new Color(), 400, "UI", "Sound/system/button_click_2");
        }
    }


    /// <summary>
    /// Reads its state from CampManager and PLAYER, not from msg. It must be called after OnAwake
    /// has filled the label and sprite dictionaries.
    /// </summary>
    public void Init(Message.Server.Game.Protocol.ZC.PKS_ZC_OPEN_CAMP_CELEBRITY msg)
    {

        mLabels["Name"].text = PLAYER.CurrentActorInfo.name;
        mLabels["Peerage"].text = CampManager.CampLvName;
        string ret = string.Empty;
        // The status text has three cases: already a celebrity, ranked but not a celebrity (the
        // message is formatted with celebrityOffset), or unranked.
        if (CampManager.isCelebrity)       
        {
            ret = string.Format(TEXT.MESSAGE("CampFamousT"));
        }
        else if (CampManager.celebrityRank > 0)
        {
            ret = string.Format(TEXT.MESSAGE("CampFamousF"), CampManager.celebrityOffset);
        }
        else
        {
            ret = string.Format(TEXT.MESSAGE("CampFamousF1"));
        }

        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.CampCount);       
        // The button stays claimable while the player's CampCelebrity currency is below
        // CampManager.CampCelebrityCount; otherwise it shows as already claimed and its collider
        // is turned off.
        if (PLAYER.Currrencise[CurrenciesType.CampCelebrity] < CampManager.CampCelebrityCount)//没有获得
        {
            mSprites["Get"].collider.enabled = true;
            mSprites["Get"].spriteName = "itembg1";
            mLabels["Get"].text= TEXT.LABEL("PetWay1Go");
            mLabels["Get"].effectStyle = UILabel.Effect.Outline;
            mLabels["Get"].effectColor = COLOR.EffColor_Red;
            mLabels["Get"].spacingX = 3;
        }
        else//已获得
        {
            mSprites["Get"].collider.enabled = false;
            mSprites["Get"].spriteName = "btn_new_gray";
            mLabels["Get"].text = TEXT.LABEL("AlreadyGet");
            mLabels["Get"].effectStyle = UILabel.Effect.Outline;
            mLabels["Get"].effectColor = COLOR.EffColor_Gray;
            mLabels["Get"].spacingX = 0;
        }
        mLabels["Desc"].text = ret;
        if (CampManager.celebrityRank > 0)
        {
            mLabels["RankLevel"].text = "NO." + CampManager.celebrityRank.ToString();
        }
        else
        {
            mLabels["RankLevel"].text = TEXT.LABEL("WeiShangBang");
        }
        Singleton<ChangeIconManager>.inst.UpdateFaceIcon(myTexture, PLAYER.CurrentActorInfo.faceUrl, PLAYER.CurrentActorInfo.hudIcon);

        // FamousReward holds entries separated by '|', and PLAYER.ParseReward turns each entry
        // into an ID and count.
        DataProperty.Data campCfgData = DataProperty.DataListManager.inst.GetData("CampConfig", 1);
        string str1 = campCfgData.GetString("FamousReward");
        string[] strAry1 = str1.Split('|');
        List<PLAYER.RewardInfo> mRewordList = new List<PLAYER.RewardInfo>();
        foreach (string s in strAry1)
        {
            PLAYER.RewardInfo info = PLAYER.ParseReward(s);
            mRewordList.Add(info);
        }
        ClearGrid();
        InitReward(mRewordList);
    }
    /// <summary>
    /// Builds one list item per reward and picks how to show it from the numeric ID range.
    /// </summary>
    private void InitReward(List<PLAYER.RewardInfo> rewardList)
    {
        for (int i = 0; i < rewardList.Count; i++)
        {
            ListItem_ItemNew item = UI.CreateListItem<ListItem_ItemNew>(grid.transform);
            int id = 0;
            // "JOB" in an ID stands for the current job's JobItemId, padded to two digits, so
            // JobItemId 7 turns "10JOB" into "1007". This writes back into the shared list entry.
            if (rewardList[i].ID.Contains("JOB"))
            {
                string jobID = string.Empty;
                int tempInt = PLAYER.CurrentActor.jobData.GetInt("JobItemId");
                if (tempInt < 10)
                    jobID = "0" + tempInt;
                else
                    jobID = tempInt.ToString();

                rewardList[i].ID = rewardList[i].ID.Replace("JOB", jobID);
            }
            // int.Parse throws if the ID, after the replacement, is not a plain integer.
            id = int.Parse(rewardList[i].ID);

            // IDs below 1000 use the count-based item Init; IDs strictly between 40000000 and
            // 50000000 are looked up in the Pet table, and every other ID in the Card table.
            if (id < 1000)
            {
                item.Init(id, ZALVEROUtil.ToInt(rewardList[i].Num), true);
            }
            else if (id > 40000000 && id < 50000000)//pet
            {
                DataProperty.Data petData = DataProperty.DataListManager.inst.GetData("Pet", id);
                Share.PetInfo info = new Share.PetInfo(petData);
                item.Init(info);

                item.EnableDrag();

                // A pet reward with a count of "0" or no count is shown as 1.
                if (rewardList[i].Num == "0" || string.IsNullOrEmpty(rewardList[i].Num))
                {
                    rewardList[i].Num = "1";
                }
                item.SetCount(ZALVEROUtil.ToInt(rewardList[i].Num));

            }
            else
            {
                DataProperty.Data cardData = DataProperty.DataListManager.inst.GetData("Card", id);
                Share.CardInfo info = new Share.CardInfo(cardData);
                item.Init(info);
                item.EnableDrag();
                item.SetCount(ZALVEROUtil.ToInt(rewardList[i].Num));
            }
        }
    }
    void OnClickClose(GameObject go)
    {
        SetVisible(false);
    }
    /// <summary>
    /// DestroyImmediate removes the child at once, so childCount drops on each pass; a deferred
    /// Destroy would leave the count unchanged and the loop would never end.
    /// </summary>
    void ClearGrid()
    {
        while (grid.transform.childCount > 0)
        {
            DestroyImmediate(grid.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Lays out the reward items that Init added.
    /// </summary>
    protected override void OnOpen()
    {
        grid.Reposition();
    }

    protected override void OnInvalidate()
    {
    }

}
