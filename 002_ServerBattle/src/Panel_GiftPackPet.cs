/*
 * Shows a limited-time pet gift pack. OnAwake caches the named labels, sprites and reward grid.
 * Init fills the prices, a sweep effect and the reward items from an IGoods, and it must run after
 * OnAwake because it reads that cache. OnOpen counts down to the goods' end time. At zero the
 * goods leave shop list 15, the shop panel is refreshed if open, and this panel hides.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Share;

public class Panel_GiftPackPet : IPanel
{
    IGoods myGoods;

    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    Dictionary<string, UITexture> mTextures;
    Transform grid;

    /// <summary>
    /// Sweep effect spawned under "eff_r"; it is kept so that a repeat Init can destroy the old one
    /// before creating another.
    /// </summary>
    GameObject eff;
    public Panel_GiftPackPet()
    {

    }
    public void Init(IGoods myGoods)
    {
        this.myGoods = myGoods;
        var data = DataProperty.DataListManager.inst.GetData("Pet", myGoods.ID);
        var quality = PetInfoNew.GetQualityName(data.GetInt("Quality"));
        
        mLabels["Price1"].text = TEXT.LABEL("PriceOld") + "         " + myGoods.Price1;
        mLabels["Price2"].text = TEXT.LABEL("PriceNow") + "         " + myGoods.Price2;
        
        if (eff != null)
            GameObject.Destroy(eff);

        eff = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_Common/Eff_Ui_saoguang_01", transform.Find("eff_r"), true);

        InitReward(myGoods.RewardList);
    }


    /// <summary>
    /// Returns the bracketed color tag for quality 1 to 8. Any other value gives an empty string,
    /// so prepending the result leaves the text unchanged.
    /// </summary>
    string TxtColor(int q)
    {
        switch (q)
        {
            case 1:
                return "[E7D9C7]";
            case 2:
                return "[648c5d]";
            case 3:
                return "[4b83a6]";
            case 4:
                return "[7c72b0]";
            case 5:
                return "[b36e4a]";
            case 6:
                return "[b59120]";
            case 7:
                return "[b07489]";
            case 8:
                return "[ba5f5f]";
            default:
                return string.Empty;
        }
    }

    protected override void OnOpen()
    {
        UI.SetVisiblePanel<Panel_Resources>(true);
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        // The string overload of StopCoroutine only stops coroutines started by name, which is why
        // DoTimer is started with a string. Reopening the panel therefore replaces the countdown
        // instead of running two.
        StopCoroutine("DoTimer");
        // Remaining time is measured against the synced time from RefreshTimer, not the device
        // clock. A negative span makes DoTimer expire at once.
        TimeSpan ts = myGoods.EndTime - Singleton<RefreshTimer>.inst.GetSyncTime();
        StartCoroutine("DoTimer", ts);
        transform.localPosition = Vector3.forward * -500f;

    }

    /// <summary>
    /// DestroyImmediate is required here. Destroy is deferred to the end of the frame, so
    /// childCount would never drop and the loop would not end.
    /// </summary>
    void ClearGrid()
    {
        while (grid.childCount > 0)
        {
            GameObject.DestroyImmediate(grid.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Each reward ID picks its item kind by numeric range: below 1000 is a plain item, strictly
    /// between 40000000 and 50000000 is a pet, and anything else is looked up as a card.
    /// </summary>
    void InitReward(List<PLAYER.RewardInfo> rewardList)
    {
        ClearGrid();
        for (int i = 0; i < rewardList.Count; i++)
        {
            ListItem_ItemNew item = UI.CreateListItem<ListItem_ItemNew>(grid, Vector3.zero);
            int ID = 0;
            //取得和职业相关宠物的信息
            if (rewardList[i].ID.Contains("JOB"))
            {
                string XPstr = string.Empty;
                int xp = PLAYER.CurrentActor.jobData.GetInt("JobItemId");
                if (xp < 10)
                {
                    XPstr = "0" + xp;
                }
                else
                {
                    XPstr = xp.ToString();
                }

                rewardList[i].ID = rewardList[i].ID.Replace("JOB", XPstr);
            }
            ID = int.Parse(rewardList[i].ID);
            if (ID < 1000)
            {
                item.Init(ID, ZALVEROUtil.ToInt(rewardList[i].Num));
            }
            else if (ID > 40000000 && ID < 50000000)
            {
                var data = DataProperty.DataListManager.inst.GetData("Pet", ID);
                Share.PetInfo p = new Share.PetInfo(data);
                item.Init(p);
                item.EnableDrag();

                // A pet reward with count "0" or empty is shown as 1, and that value is stored
                // back into the reward list.
                if (rewardList[i].Num == "0" || string.IsNullOrEmpty(rewardList[i].Num))
                { rewardList[i].Num = "1"; }
                item.SetCount(ZALVEROUtil.ToInt(rewardList[i].Num));
                item.setEff(true, "UI");
            }
            else
            {
                var data = DataProperty.DataListManager.inst.GetData("Card", ID);
                Share.CardInfo c = new Share.CardInfo(data);
                item.Init(c, false);
                item.EnableDrag();
                item.SetCount(ZALVEROUtil.ToInt(rewardList[i].Num));
                item.setEff(false, "UI");
            }

        }
        grid.GetComponent<UIGrid>().Reposition();
    }

    IEnumerator DoTimer(TimeSpan ts)
    {
        float lastTime = Time.time;

        // Days are folded into hours, so 1 day 2 h 3 min 4 s starts at 26, 3, 4. Any non-positive
        // span starts at zero and skips the loop entirely.
        int hour = ts.TotalSeconds > 0 ? ts.Days * 24 + ts.Hours : 0;
        int minute = ts.TotalSeconds > 0 ? ts.Minutes : 0;
        int second = ts.TotalSeconds > 0 ? ts.Seconds : 00;

        string str = hour + TEXT.LABEL("HOURS") + minute + TEXT.LABEL("MINUTES") + second + TEXT.LABEL("Second");
        mLabels["Timer"].text = TEXT.LABEL("PetGiftTime") + str;
        while (hour > 0 || minute > 0 || second > 0)
        {
            // The loop yields every frame but only ticks once a full second of Time.time has
            // passed. Borrows cascade, so 1:00:00 goes to 0:59:59.
            if (Time.time - lastTime >= 1)
            {
                second--;
                if (second < 0)
                {
                    second = 59;
                    minute--;
                }
                if (minute < 0)
                {
                    minute = 59;
                    hour--;
                }
                if (hour < 0)
                {
                    hour = 0;
                }

                lastTime = Time.time;
                str = hour + TEXT.LABEL("HOURS") + minute + TEXT.LABEL("MINUTES") + second + TEXT.LABEL("Second");
                mLabels["Timer"].text = TEXT.LABEL("PetGiftTime") + str;
            }

            yield return new WaitForEndOfFrame();
        }
        mLabels["Timer"].text = string.Empty;
        PLAYER.Shoplist[15].Goods.Remove(myGoods);
        if (UI.IsPanelVisible<Panel_ShopSystem>())
        {
            UI.GetPanel<Panel_ShopSystem>().OnRefresh();
        }

        Debug.Log("timer over : " + ts.TotalSeconds);
        SetVisible(false);
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_GiftPackPet>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mTextures = UI.GetUIElement<UITexture>(transform);
        grid = transform.Find("Grid");

        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnBuyBtnClick;
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
    }

    void OnCloseClick(GameObject go)
    {
        if (!UI.IsPanelVisible<Panel_ShopSystem>())
            UI.SetVisiblePanel<Panel_Resources>(false);
        SetVisible(false);
    }

    void OnBuyBtnClick(GameObject go)
    {
        // Checks the balance of the goods' own currency type against Price2, the price labelled as
        // current.
        if (PLAYER.Currrencise[myGoods.CurrentCurrenciesType] < myGoods.Price2)
        {
            UI.MessageBox_YesNo(TEXT.MESSAGE("NOTENOUGH_DIAMOND"), UI.PayBoxCallBack);
        }
        else
        {
            NET.GAME_REQ.Request_BuyGiftShop(myGoods.TypeId);
            SetVisible(false);
        }
    }
}
