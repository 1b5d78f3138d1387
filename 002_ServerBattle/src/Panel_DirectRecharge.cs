/*
 * Shows a once-a-day purchase popup for gift pack entry 10, listing up to three priced bundles
 * with their rewards. On open it applies a per-character, per-day "don't show today" preference,
 * hides itself if that is set or everything is paid, then builds each bundle's reward grid and
 * price button. A click stores the chosen bundle, and the confirmation callback pays for it;
 * OnInvalidate repaints the button states.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Share;

public class Panel_DirectRecharge : IPanel
{
    public string BackCloseKey = "Panel_DirectRecharge";

    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    private UIToggle tog;
    private Transform pageRoot;
    private GiftPack11 gp;
    private DataProperty.Data mClickData;
    
    protected override void OnOpen()
    {
        gp = (GiftPack11)GiftPackManager.giftPackList[10];
        // The opt-out is keyed by character uid and lasts only for the stored "yyyy/M/d" date; on
        // any other sync date both the preference and the pack flag reset to 0.
        if (PlayerPrefs.GetString("DRNotShowDate" + PLAYER.current_character_uid.ToString()) != Singleton<RefreshTimer>.inst.GetSyncTime().ToString("yyyy/M/d"))
        {
            PlayerPrefs.SetInt("DRNotShow" + PLAYER.current_character_uid.ToString(), 0);
            gp.neverShowAgain = 0;
        }

        if (gp.neverShowAgain != 0 || gp.IsAllPaid())
        {
            SetVisible(false, false);
            return;
        }


        //Initiation
        Transform[] tArray = new Transform[gp.giftList.Count];

        List<PLAYER.RewardInfo> rewardInfos = new List<PLAYER.RewardInfo>();
        // Each gift needs matching "itemN/gridN" children and "btnN" labels, with N starting at 1,
        // or the lookups fail.
        for (int i = 0; i < gp.giftList.Count; i++)
        {
            tArray[i] = pageRoot.Find("item" + (i + 1).ToString() + "/grid" + (i + 1).ToString());
            tArray[i].GetComponent<UIGrid>().cellWidth = 100f;
            // Rewards are '|'-separated "type:count" entries; an entry without a colon or with a
            // non-integer count throws here.
            string[] rStrArr = gp.giftList[i].GetString("Reward").Split('|');
            foreach (string rStr in rStrArr)
            {
                PLAYER.RewardInfo ri = PLAYER.ParseReward(rStr.Split(':')[0], int.Parse(rStr.Split(':')[1]));
                rewardInfos.Add(ri);
            }
            CreateRewardList(tArray[i], rewardInfos);
            // Repositioning waits until the end of the frame, after the freshly created items
            // exist.
            StartCoroutine(DoReposition(tArray[i]));
            rewardInfos.Clear();
            foreach (Transform child in tArray[i])
            {
                ZooUtil.ChangeLayersRecursively(child, "UI");
                child.gameObject.AddComponent<UIDragScrollView>();
            }
            mLabels["btn" + (i + 1).ToString()].text = gp.giftList[i].GetString("Money") + TEXT.LABEL("KoreanMoney");
        }

        // A state above zero shows the gray button, otherwise red.
        for (int i = 0; i < gp.stateList.Count; i++)
        {
            if (gp.stateList[i] > 0)
            {
                mSprites["btn" + (i + 1).ToString()].spriteName = "grayBtn";
            }
            else
            {
                mSprites["btn" + (i + 1).ToString()].spriteName = "redBtn";
            }
        }

        UIEventListener.Get(mSprites["btn1"].gameObject).onClick = OnBtnClick;
        UIEventListener.Get(mSprites["btn2"].gameObject).onClick = OnBtnClick;
        UIEventListener.Get(mSprites["btn3"].gameObject).onClick = OnBtnClick;
    }

    /// <summary>
    /// The gift is chosen by button object name; other names leave selData null and nothing
    /// happens.
    /// </summary>
    void OnBtnClick(GameObject go)
    {
        DataProperty.Data selData = null;
        switch (go.name)
        {
            case "Sprite_btn1":
                selData = gp.giftList[0];
                break;
            case "Sprite_btn2":
                selData = gp.giftList[1];
                break;
            case "Sprite_btn3":
                selData = gp.giftList[2];
                break;
        }
        if (selData != null)
        {
            mClickData = selData;
            string message = string.Format(TEXT.MESSAGE("DirectFund"), (selData.GetInt("Money")).ToString());
            UI.MessageBox_YesNo(message, MsgBoxDirectCallback);
        }
    }
    /// <summary>
    /// Pays for the bundle saved in mClickData, using its Index, Money and ProductId.
    /// </summary>
    void MsgBoxDirectCallback(bool isYes)
    {
        if (isYes)
            gp.Pay(mClickData.GetInt("Index"), mClickData.GetInt("Money"), mClickData.GetString("ProductId"));
    }

    public static void CreateRewardList(Transform grid, List<PLAYER.RewardInfo> rewardList, bool isEff = false)
    {
        // DestroyImmediate removes the child at once, so childCount drops and the loop ends.
        while (grid.childCount > 0)
        {
            DestroyImmediate(grid.GetChild(0).gameObject);
        }
        for (int i = 0; i < rewardList.Count; i++)
        {
            ListItem_ItemNew li = UI.CreateListItem<ListItem_ItemNew>(grid);
            // With the grid emptied first, child i is the item just created.
            grid.transform.GetChild(i).gameObject.SetActive(true);
            if (rewardList[i].Type != PLAYER.RewardInfo.RewardType.EQUIP)
            {
                int id = int.Parse(rewardList[i].ID);
                // Non-equipment IDs: below 1000 use the plain item view, strictly between 40000000
                // and 50000000 become pets, and anything else is shown as a card with a count. For
                // example, 40000000 itself falls to the card branch.
                if (id < 1000)
                {
                    li.Init(id, ZALVEROUtil.ToInt(rewardList[i].Num), true);
                }
                else if (id>40000000&&id <50000000) {
                    PetInfo pet = new PetInfo(rewardList[i].DataInfo);
                    li.inPackage = false;
                    li.Init(pet, ZALVEROUtil.ToInt(rewardList[i].Num));
                }
                else
                {
                    CardInfo ci = new CardInfo(rewardList[i].DataInfo);
                    ci.CurrentCount = ZALVEROUtil.ToInt(rewardList[i].Num);
                    li.inPackage = false;
                    li.Init(ci, false, false,true);
                    li.SetCount(ZALVEROUtil.ToInt(rewardList[i].Num));
                }
            }
            else
            {
                // Equipment IDs are first converted through ParseCardIDByJob and then looked up in
                // the Card table.
                rewardList[i].ID = PLAYER.ParseCardIDByJob(rewardList[i].ID);
                DataProperty.Data card = DataProperty.DataListManager.inst.GetData("Card", int.Parse(rewardList[i].ID));
                CardInfo card1 = new CardInfo(card);
                li.inPackage = false;
                li.Init(card1, false,false,true);
            }

        }

    }
    public IEnumerator DoReposition(Transform grid)
    {
        yield return new WaitForEndOfFrame();
        grid.GetComponent<UIGrid>().Reposition();
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_DirectRecharge>(this);
        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);

        pageRoot = this.transform.Find("PageRoot");
        tog = pageRoot.Find("Checkbox_ShowToday").GetComponent<UIToggle>();

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
        Texture2D mainTexture = Singleton<ResManager>.inst.ResLoad("UI/Texture/Banner/show_06", typeof(Texture2D)) as Texture2D;
        pageRoot.Find("Texture").GetComponent<UITexture>().mainTexture = mainTexture;

    }

    private void OnClickClose(GameObject go)     
    {
        SetVisible(false, false);
    }

    protected override void OnInvalidate()
    {
        for (int i = 0; i < gp.stateList.Count; i++)
        {
            if (gp.stateList[i] > 0)
            {
                mSprites["btn" + (i + 1).ToString()].spriteName = "grayBtn";
            }
            else
            {
                mSprites["btn" + (i + 1).ToString()].spriteName = "redBtn";
            }
        }
    }

    /// <summary>
    /// Checking stores today's date and sets the pack flag to 1; unchecking sets it to 0. Either
    /// way the value is saved to preferences.
    /// </summary>
    public void OnShowAgainToggle()
    {
        if (tog.value)
        {
            gp.neverShowAgain = 1;
            PlayerPrefs.SetString("DRNotShowDate" + PLAYER.current_character_uid.ToString(), Singleton<RefreshTimer>.inst.GetSyncTime().ToString("yyyy/M/d"));
        }
        else
        {
            gp.neverShowAgain = 0;
        }
        PlayerPrefs.SetInt("DRNotShow" + PLAYER.current_character_uid.ToString(), gp.neverShowAgain);

    }

}
