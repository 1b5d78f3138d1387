/*
 * Shows the crafting screen for one item and sends combine requests to the server. Each refresh
 * reads the item's CardCombin recipe and its Card row. It then shows one of two layouts. The badge
 * layout is used when the Card row is missing, or when it has Type 2 and ItemType 4, and it
 * combines as many badges as the owned stacks allow. The normal layout shows the recipe's one to
 * three sub-materials, a breadcrumb of up to three levels in MatList, the cost and the combine
 * button. Callers set ItemID, Depth and, for badges, ChildID before opening, and after a combine
 * CombineSuccess steps the breadcrumb back one level or closes the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DataProperty;


public class Panel_EquipCombine : IPanel
{
    /// <summary>
    /// Item whose recipe is shown and whose ID is sent in both combine requests; SwitchDepth
    /// replaces it with the parent item when stepping back up the breadcrumb.
    /// </summary>
    public int ItemID = -1;
    /// <summary>
    /// Read only by the badge layout, which takes the left-side icon and description from this
    /// item's Card row.
    /// </summary>
    public int ChildID = -1;
    /// <summary>
    /// Breadcrumb level from 1 to 3 that picks which MatList slot receives the current item;
    /// sub-materials are drawn one level deeper, at Depth + 1.
    /// </summary>
    public int Depth = 1;
    /// <summary>
    /// Forced back to true at the start of every refresh, before UpdateMode reads it, so a value a
    /// caller sets before opening is lost.
    /// </summary>
    public bool MaterialEnough = true; //材料是否充足
    private Data mItemCombin;   //配方
    private Data mItemData;     //配方对应的合成物的data与model
    /// <summary>
    /// Zero when no recipe exists; any value outside 1 to 3 leaves all three Mode layouts hidden
    /// and fills no material slots.
    /// </summary>
    private int mSubMatCnt;     //子材料的数量（1~3）

    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private Transform mMatMode;      //子材料显示模式
    private Transform mMode1; //模式一
    private Transform mMode2; //模式二
    private Transform mMode3; //模式三

    private Transform mMat1;   //大图标
    private Transform mMat2;
    private Transform mMat3;
    /// <summary>
    /// Set by UpdateMode and read by UpdateCombineBtn. SimpleCombine needs CheckItemCombin to
    /// succeed with a nonzero price, and None also replaces the other two whenever gold is short.
    /// </summary>
    private enum CombineMode
    {
        SimpleCombine ,    //简易合成 = 材料不够，但是金币够的情况
        Combine ,          //合成
        None,              //no combine
    }
    private CombineMode mMode = CombineMode.Combine;

    private Transform mNormalCombine;
    private Transform mBadgeCombine;
    /// <summary>
    /// Integer quotient of owned over needed badges, sent as the count by OnClickSimpleCombine.
    /// </summary>
    private int mCanCombineNum; //勋章当前能合成的数量
    /// <summary>
    /// Labels and sprites are looked up once here; every key used later, such as MaskCombine,
    /// CombineEnable or Btn, must be present in these dictionaries or the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_EquipCombine>(this);
        mNormalCombine = transform.FindChild("Normal");
        mBadgeCombine = transform.FindChild("Badge");
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(mSprites["MaskCombine"].gameObject).onClick += OnClickMask;
        UIEventListener.Get(mSprites["CombineEnable"].gameObject).onClick += OnClickCombine;
        // Btn belongs to the badge layout, while CombineEnable serves both Combine and
        // SimpleCombine in the normal layout and always sends a count of one.
        UIEventListener.Get(mSprites["Btn"].gameObject).onClick += OnClickSimpleCombine;

        mMatMode = mNormalCombine.FindChild("Combine");
        mMode1 = mMatMode.FindChild("Mode1");
        mMode2 = mMatMode.FindChild("Mode2");
        mMode3 = mMatMode.FindChild("Mode3");

        Transform mMatList = mNormalCombine.FindChild("MatList");
        mMat1 = mMatList.FindChild("Mat1");
        mMat2 = mMatList.FindChild("Mat2");
        mMat3 = mMatList.FindChild("Mat3");
    }

    /// <summary>
    /// UpdateDataInfo must run first because every later step reads the recipe, the Card row and
    /// mSubMatCnt that it loads.
    /// </summary>
    protected override void OnInvalidate()
    {
        MaterialEnough = true;
        UpdateDataInfo();
        // A missing Card row also takes the badge branch, where UpdateBadge shows a floating
        // message and stops.
        if (mItemData == null || (mItemData.GetInt("Type") == 2 && mItemData.GetInt("ItemType") == 4))
        {
            mNormalCombine.gameObject.SetActive(false);
            mBadgeCombine.gameObject.SetActive(true);
            UpdateBadge();
        }
        else
        {
            mNormalCombine.gameObject.SetActive(true);
            mBadgeCombine.gameObject.SetActive(false);
            UpdateName();
            UpdateMatList();
            UpdateMatMode();
            UpdateItemDepth();
            // UpdateMode must come before UpdateCombineBtn, which draws the button from the mMode
            // value it sets.
            UpdateMode();
            UpdateCombineBtn();
        }
    }
    protected override void OnOpen()
    {
        Invalidate();
    }

    /// <summary>
    /// Hides this panel; if the reinforce side panel is still visible, its detail view is rebuilt
    /// and shown again.
    /// </summary>
    private void OnClickMask(GameObject go)
    {
        SetVisible(false);
        if (UI.GetPanel<Panel_EquipReInforceLeft>().IsVisible())
        {
            UI.GetPanel<Panel_EquipReInforceLeft>().InitDetail();
            UI.GetPanel<Panel_EquipReInforceLeft>().mDetail.gameObject.SetActive(true);
        }
    }
    //////////////////////////////////////////////////////////////////////////
    public void OnClickCombine( GameObject go )
    {
        // Same argument order as OnClickSimpleCombine: the ID comes first and the count
        // second.
        NET.GAME_REQ.Request_ItemCombine(ItemID, 1);
    }
    public void OnClickSimpleCombine(GameObject go)
    {
        NET.GAME_REQ.Request_ItemCombine(ItemID, mCanCombineNum);
    }
    //刷新合成按钮样
    private void UpdateCombineBtn()
    {
        // All four elements are hidden first so that only one sprite and one label stay visible
        // for the current mode.
        mSprites["CombineEnable"].gameObject.SetActive(false);
        mSprites["CombineDisable"].gameObject.SetActive(false);
        mLabels["Combine"].gameObject.SetActive(false);
        mLabels["SimpleCombine"].gameObject.SetActive(false);
        if (mMode == CombineMode.Combine)
        {
            mSprites["CombineEnable"].gameObject.SetActive(true);
            mLabels["Combine"].gameObject.SetActive(true);
        }
        else if (mMode == CombineMode.SimpleCombine)
        {
            mSprites["CombineEnable"].gameObject.SetActive(true);
            mLabels["SimpleCombine"].gameObject.SetActive(true);
        }
        else
        {
            // In None the disabled sprite carries the ordinary Combine label; CombineDisable has
            // no click handler, so nothing is sent.
            mSprites["CombineDisable"].gameObject.SetActive(true);
            mLabels["Combine"].gameObject.SetActive(true); ;
        }
    }
    //刷新大图标
    private void UpdateMatList()
    {
        // Mat1 to Mat3 form a breadcrumb: only the slot at the current Depth receives the current
        // item, and lower slots keep the IDs written when they were current and are only redrawn.
        // At Depth 2, for example, Mat1 still holds the first item opened and Mat2 gets this item,
        // while a Depth outside 1 to 3 shows Mat1 and updates nothing.
        mMat1.gameObject.SetActive(true);
        if (Depth == 1)
        {
            mMat2.gameObject.SetActive(false);
            mMat3.gameObject.SetActive(false);

            // -1 is passed where no required count applies, unlike the Bottom slots in
            // UpdateItemDepth, which get the recipe counts.
            UpdateItemInfo(mMat1.GetComponent<ListItem_EquipReInforceItem>(), 1, mItemData.ID, -1);
            mMat1.GetComponent<ListItem_EquipReInforceItem>().OnInvalidate();
        }
        else if (Depth == 2)
        {
            mMat2.gameObject.SetActive(true);
            mMat3.gameObject.SetActive(false);

            mMat1.GetComponent<ListItem_EquipReInforceItem>().OnInvalidate();

            UpdateItemInfo(mMat2.GetComponent<ListItem_EquipReInforceItem>(), 2, mItemData.ID, -1);
            mMat2.GetComponent<ListItem_EquipReInforceItem>().OnInvalidate();
        }
        else if (Depth == 3)
        {
            mMat2.gameObject.SetActive(true);
            mMat3.gameObject.SetActive(true);

            UpdateItemInfo(mMat3.GetComponent<ListItem_EquipReInforceItem>(), 3, mItemData.ID, -1);
            mMat1.GetComponent<ListItem_EquipReInforceItem>().OnInvalidate();
            mMat2.GetComponent<ListItem_EquipReInforceItem>().OnInvalidate();
            mMat3.GetComponent<ListItem_EquipReInforceItem>().OnInvalidate();
        }
    }

    /// <summary>
    /// Entry point for a finished combine; the work runs as a coroutine so it can wait before
    /// refreshing.
    /// </summary>
    public void CombineSuccess()
    {
        StartCoroutine(SwitchDepth());
    }
    IEnumerator SwitchDepth()
    {
        yield return new WaitForSeconds(0.1f);

        // Steps one level up the breadcrumb: from Depth 3, Depth becomes 2, ItemID is read back
        // from Mat2 (the item stored there when that level was current) and the panel refreshes.
        // At Depth 1 there is no parent, so the panel closes the same way a mask click does.
        if (Depth > 1)
        {
            Depth--;

            Transform mMatList = mNormalCombine.FindChild("MatList");
            ItemID = mMatList.FindChild("Mat" + Depth).GetComponent<ListItem_EquipReInforceItem>().ItemID;

            Invalidate();
        }
        else
        {
            OnClickMask(null);
        }
    }
    private void UpdateDataInfo()
    {
        // Both lookups use ItemID and either may return null: OnInvalidate checks the Card row and
        // UpdateMode checks the recipe.
        mItemCombin = DataListManager.inst.GetData("CardCombin",ItemID);
        mItemData = DataListManager.inst.GetData("Card",ItemID);
        // If the recipe is missing, mSubMatCnt is cleared so no layout is chosen; UpdateMode reports the
        // missing entry.
        if (mItemCombin != null)
        {
            mSubMatCnt = mItemCombin.GetInt("item_cnt");
        }
        else
        {
            mSubMatCnt = 0;
        }
    }
    private void UpdateName()
    {
        mLabels["CurMatName"].text = mItemData.GetString("ItemName");
    }
    //刷新材料的信息
    private void UpdateItemInfo( ListItem_EquipReInforceItem item, int depth, int itemID, int needCount)
    {
        // The slot is redrawn immediately after its level, item and needed count are written, so
        // callers get an up-to-date slot from this one call.
        item.Depth = depth;
        item.ItemID = itemID;
        item.NeedCnt = needCount;
        item.OnInvalidate();
    }
    //刷新多个需要材料
    private void UpdateItemDepth()
    {
        // Fills the layout that UpdateMatMode shows: Above shows the result at the current Depth,
        // and each Bottom slot shows a sub-material at Depth + 1 read from the recipe columns
        // itemN and countN. With two sub-materials, for example, Bottom1 takes item1/count1 and
        // Bottom2 takes item2/count2.
        if (mSubMatCnt == 1)
        {
            UpdateItemInfo(mMode1.FindChild("Above").GetComponent<ListItem_EquipReInforceItem>(), Depth, mItemCombin.ID, -1);
            UpdateItemInfo(mMode1.FindChild("Bottom").GetComponent<ListItem_EquipReInforceItem>(), Depth + 1, mItemCombin.GetInt("item1"), mItemCombin.GetInt("count1"));
        }
        else if (mSubMatCnt == 2)
        {
            UpdateItemInfo(mMode2.FindChild("Above").GetComponent<ListItem_EquipReInforceItem>(), Depth, mItemCombin.ID, -1);
            UpdateItemInfo(mMode2.FindChild("Bottom1").GetComponent<ListItem_EquipReInforceItem>(), Depth + 1, mItemCombin.GetInt("item1"), mItemCombin.GetInt("count1"));
            UpdateItemInfo(mMode2.FindChild("Bottom2").GetComponent<ListItem_EquipReInforceItem>(), Depth + 1, mItemCombin.GetInt("item2"), mItemCombin.GetInt("count2"));
        }
        else if (mSubMatCnt == 3)
        {
            UpdateItemInfo(mMode3.FindChild("Above").GetComponent<ListItem_EquipReInforceItem>(), Depth, mItemCombin.ID, -1);
            UpdateItemInfo(mMode3.FindChild("Bottom1").GetComponent<ListItem_EquipReInforceItem>(), Depth + 1, mItemCombin.GetInt("item1"), mItemCombin.GetInt("count1"));
            UpdateItemInfo(mMode3.FindChild("Bottom2").GetComponent<ListItem_EquipReInforceItem>(), Depth + 1, mItemCombin.GetInt("item2"), mItemCombin.GetInt("count2"));
            UpdateItemInfo(mMode3.FindChild("Bottom3").GetComponent<ListItem_EquipReInforceItem>(), Depth + 1, mItemCombin.GetInt("item3"), mItemCombin.GetInt("count3"));
        }
    }
    //刷新制作界面合成的模式
    private void UpdateMatMode()
    {
        // All three layouts are hidden first, so switching between recipes with different material
        // counts leaves only the matching one visible.
        mMode1.gameObject.SetActive(false);
        mMode2.gameObject.SetActive(false);
        mMode3.gameObject.SetActive(false);

        if (mSubMatCnt == 1)
        {
            mMode1.gameObject.SetActive(true);
        }
        else if (mSubMatCnt == 2)
        {
            mMode2.gameObject.SetActive(true);
        }
        else if (mSubMatCnt == 3)
        {
            mMode3.gameObject.SetActive(true);
        }
    }
    //刷新合成接钮以及价格
    private void UpdateMode()
    {
        // -1 means no known price, and it stays -1 only when the recipe is missing.
        int price = -1;
        if (mItemCombin != null)
        {
            if (MaterialEnough)
            {
                mMode = CombineMode.Combine;   
                price = mItemCombin.GetInt("price");
                mLabels["CostVal"].text = price.ToString();
            }
            else
            {
                // When materials are short, CheckItemCombin decides whether gold alone can finish
                // the combine and returns that price through out. A true result with 500 gives
                // SimpleCombine and shows 500, while a returned 0 gives None and shows the
                // recipe's own price instead.
                if (PLAYER.CheckItemCombin(out price, ItemID) && price != 0)
                    mMode = CombineMode.SimpleCombine;
                else
                    mMode = CombineMode.None;
                if (price == 0)
                {
                    price = mItemCombin.GetInt("price");
                }
                mLabels["CostVal"].text = price.ToString();
            }
        }
        else
        {

            UI.FloatingBox("Can't find material in xml",100,default(Color),400,"UI","Sound/system/button_click_2");
        }
        // Runs for every mode, so a price above the player's gold turns Combine or SimpleCombine
        // into None and shows the cost in red; a price of -1 cannot trigger it unless gold is
        // negative.
        if (PLAYER.Currrencise[CurrenciesType.GOLD] < price)
        {
            mMode = CombineMode.None;
            mLabels["Cost"].text = TEXT.LABEL("NeedCost");
            mLabels["Cost"].color = COLOR.LightRedColor;
            mLabels["CostVal"].color = COLOR.LightRedColor;
        }
        else
        {
            mLabels["Cost"].color = COLOR.CostYellowColor;
            mLabels["CostVal"].color = COLOR.CostYellowColor;
        }
    }
    //勋章界面刷新左面
    private void UpdateBadgeSrc(int ownNum, int needCnt)
    {
        // Icon and description come from ChildID, while the owned count passed in was gathered for
        // the recipe's item1.
        Data childBadgeData = DataListManager.inst.GetData("Card", ChildID);
        UI.UpdateItemIconSprite(mSprites["BadgeSrc"], childBadgeData.GetString("AtlasName"), childBadgeData.GetString("icon"));
        UI.UpdateItemIconSprite(mSprites["BadgeBGSrc"], childBadgeData.GetString("AtlasName"), "edge");
        if (ownNum < needCnt)
            mLabels["BadgeNum"].text =  COLOR.NRed + ownNum + COLOR.NEnd + "/" + needCnt;
        else
            mLabels["BadgeNum"].text =  COLOR.NGreen + ownNum + COLOR.NEnd +"/" + needCnt;
        // Integer division: owning 7 with 3 needed gives 2 combines, and any remainder is dropped.
        mCanCombineNum = ownNum / needCnt;
        mLabels["Des"].text = childBadgeData.GetString("Description");
    }
    //勋章界面刷新右面
    private void UpdateBadgeDst(Data nextData)
    {
        UI.UpdateItemIconSprite(mSprites["BadgeDst"], nextData.GetString("AtlasName"), nextData.GetString("icon"));
        UI.UpdateItemIconSprite(mSprites["BadgeBGDst"], nextData.GetString("AtlasName"), "edge");
    }
    //合成勋章的时候，刷新界面
    private void UpdateBadge()
    {
        // Owned badges are summed over pileNum of every inventory stack whose type matches the
        // recipe's item1, so several partial stacks add up.
        int ownNum = 0; //当前拥有的勋章数量
        int needCnt = 0; //需要的勋章数量
        // A missing Card row only shows the floating message, so the badge layout keeps whatever
        // it showed before.
        if (mItemData == null)
        {
            UI.FloatingBox("Already in last phase",100,default(Color),400,"UI","Sound/system/button_click_2");
            return;
        }
        needCnt = mItemCombin.GetInt("count1");
        foreach (Share.CardInfo i in PLAYER.inven.Values)
            if (i.type_id == mItemCombin.GetInt("item1"))
                ownNum = ownNum + i.pileNum;

        if (ownNum >= needCnt)
        {
            // The BoxCollider is what makes the button clickable, and disabling it with too few
            // badges stops OnClickSimpleCombine from firing.
            mSprites["Btn"].spriteName = "btn5";
            mSprites["Btn"].transform.GetComponent<BoxCollider>().enabled = true;
            mLabels["Btn"].effectColor = COLOR.EffColor_Red;
        }
        else
        {
            mSprites["Btn"].spriteName = "btn3";
            mSprites["Btn"].transform.GetComponent<BoxCollider>().enabled = false;
            mLabels["Btn"].effectColor = COLOR.EffColor_Gray;
        }
        UpdateBadgeSrc(ownNum, needCnt);
        UpdateBadgeDst(mItemData);
    }
}
