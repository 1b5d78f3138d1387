/*
 * Shows one of two family views: an application list for a player with no family, or a detail view
 * for a member, with the rank, shop and party buttons shown only to members. Awake looks up every
 * child and connects the click handlers, so Init and the other public methods depend on Awake
 * having run first. Panel refreshes are delayed through coroutines on this component. Store and
 * rank clicks hide Panel_Camp before opening their own panel, and closing the shop reopens the
 * camp panel through showFamily.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FamilyParent : MonoBehaviour
{
    Panel_FamilyApply mApplyPanel;
    Panel_FamilyDetail mDetailPanel;

    Transform mApply;
    Transform mDetail;

    UITexture FamilyShopIcon;

    private void Awake()
    {
        // Children are found by fixed names. If a child is renamed, Find returns null and the
        // GetComponent call on it throws.
        FamilyShopIcon = transform.Find("Texture_FamilyShop").GetComponent<UITexture>();

        mApply = transform.Find("Apply");
        mDetail = transform.Find("Detail");

        mApplyPanel = mApply.FindChild("Panel_FamilyApply").GetComponent<Panel_FamilyApply>();
        mDetailPanel = mDetail.FindChild("Panel_FamilyDetail").GetComponent<Panel_FamilyDetail>();

        mRank = transform.Find("Sprite_Rank").GetComponent<UISprite>();
        mParty = transform.Find("Sprite_Party").GetComponent<UISprite>();

        UIEventListener.Get(mRank.gameObject).onClick = OnRankClick;
        UIEventListener.Get(mParty.gameObject).onClick = OnPartyClick;

        UIEventListener.Get(FamilyShopIcon.gameObject).onClick = OnStoreClick;
    }

    UISprite mRank;
    UISprite mParty;

    /// <summary>
    /// With alreadyJoin false, the apply view gets the family list sorted by contribution, and its
    /// grid refreshes 0.1 s later. With true, the detail view shows FamilyManager.Inst.CurInfo.
    /// Each branch sets both containers and all three buttons, so calling it again switches cleanly
    /// between the views.
    /// </summary>
    public void Init(bool alreadyJoin)
    {
        if (!alreadyJoin)
        {
            mApply.gameObject.SetActive(true);
            mDetail.gameObject.SetActive(false);

            List<FamilyInfo> list = FamilyManager.Inst.GetFamilyList();
            FamilyManager.Inst.ContributionSort(list);
            mApplyPanel.SetVisible(true);
            mApplyPanel.gameObject.SetActive(true);
            mApplyPanel.Init(list);
            // A coroutine stops if this GameObject is deactivated before the 0.1 s wait ends, and
            // then the grid refresh never runs.
            StartCoroutine(ReflushApplyList());

            mRank.gameObject.SetActive(false);
            FamilyShopIcon.gameObject.SetActive(false);

            mParty.gameObject.SetActive(false);
        }
        else
        {
            mApply.gameObject.SetActive(false);
            mDetail.gameObject.SetActive(true);

            mDetailPanel.SetVisible(true);
            mDetailPanel.Init(FamilyManager.Inst.CurInfo);

            mRank.gameObject.SetActive(true);
            FamilyShopIcon.gameObject.SetActive(true);

            mParty.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// This is an iterator, so it does nothing unless a caller starts it with StartCoroutine. It
    /// then refreshes the member list after 0.5 s.
    /// </summary>
    public IEnumerator ReflushMemList()
    {
        yield return new WaitForSeconds(0.5f);
        mDetailPanel.RefreshMemList();
    }

    public IEnumerator ReflushApplyList()
    {
        yield return new WaitForSeconds(0.1f);
        mApplyPanel.RefreshGrid();
    }

    /// <summary>
    /// Search results always go to the apply panel. isEnermy defaults to false and is passed as
    /// that panel's first argument.
    /// </summary>
    public void UpdateSearchInfo(List<FamilyInfo> list, bool isEnermy = false)
    {
        mApplyPanel.OnSearchResult(isEnermy, list);
    }

    void OnStoreClick(GameObject obj)
    {
        DataProperty.Data data;
        
        // The same id from PLAYER.GetOpenID(11) is used for the unlock check and for the "Limit"
        // row lookup. The row's "level" field fills the floating message that is shown instead of
        // the shop.
        if (!Util.Verification.Verify(PLAYER.GetOpenID(11), PLAYER.CurrentActor))
        {
            data = DataProperty.DataListManager.inst.GetData("Limit", PLAYER.GetOpenID(11));
            UI.FloatingBox(string.Format(TEXT.MESSAGE("MonsterCardSlotLevelLimit"), data.GetInt("level")), 100, default(Color), 400, "UI", "Sound/system/button_click_2");

            return;
        }
        UI.GetPanel<Panel_Camp>().SetVisible(false);

        Panel_ShopSystem panel = UI.GetPanel<Panel_ShopSystem>();
        // OnCloseEvent is set on every click, so closing the shop always calls showFamily and
        // returns to the family screen.
        panel.Init(13);
        panel.SetVisible(true);
        panel.OnCloseEvent = showFamily;
    }
    void showFamily()
    {
        // Init(1) runs before SetVisible so the camp panel opens already set up.
        Panel_Camp Famliy = UI.GetPanel<Panel_Camp>();
        Famliy.Init(1);
        Famliy.SetVisible(true);
    }
    public void ResetSelectFamilyScroll()
    {
        // The apply panel is found again by path instead of using the cached mApplyPanel. The null
        // check on mApply covers calls made before Awake.
        if (mApply != null && mApply.transform.Find("Panel_FamilyApply").GetComponent<Panel_FamilyApply>() != null)
        {
            mApply.transform.Find("Panel_FamilyApply").GetComponent<Panel_FamilyApply>().ResetScrollPos();
        }
    }

    public void UpdateFamilyDungeonRedEvent()
    {
        if (mDetailPanel != null)
        {
            mDetailPanel.UpdateFamilyDungeonRedEvent();
        }
    }

    public void ResetDetailScroll()
    {
        // The Find result is checked before GetComponent, so a missing child skips the reset
        // instead of throwing.
        if (mDetail != null && mDetail.transform.Find("Panel_FamilyDetail") != null && mDetail.transform.Find("Panel_FamilyDetail").GetComponent<Panel_FamilyDetail>() != null)
        {
            mDetail.transform.Find("Panel_FamilyDetail").GetComponent<Panel_FamilyDetail>().ResetScrollPos();
        }
    }

    void OnPartyClick(GameObject obj)
    {
        // If the feature is unlocked, the button enters the party when one can be joined and
        // otherwise shows the start time. If it is locked, the button shows the required level
        // from GetLimitLevel for the same id.
        bool isOpen = Util.Verification.Verify(127, PLAYER.CurrentActor);
        if (isOpen)
        {
            //点击派对按钮则显示时间
            if (Singleton<GameManager>.inst.CanJoinFamilyParty())
            {
                NET.GAME_REQ.Request_EnterFamilyBar();
            }
            else
            {
                UI.FloatingBox(Singleton<GameManager>.inst.GetFamilyPartyStartTime(), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
        }
        else
        {
            //开启等级限制
            int level = Util.Verification.GetLimitLevel(127);
            UI.FloatingBox(string.Format(TEXT.MESSAGE("MonsterCardSlotLevelLimit"), level), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
    }

    void OnRankClick(GameObject obj)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);

        UI.GetPanel<Panel_Camp>().SetVisible(false);
        var panel = UI.GetPanel<Panel_Ranks>();
        panel.SetMode(Panel_Ranks.Mode.Family);
        panel.SetVisible(true);

        // Only the Freedom and Main camp types preselect a tab. For any other camp type the ranks
        // panel keeps its previous selection.
        if (PLAYER.campType == Util.CampType.F_Freedom)
        {
            panel.SetSelect("Family", "Freedom", "Family");
        }
        else if (PLAYER.campType == Util.CampType.F_Main)
        {
            panel.SetSelect("Family", "Royal", "Family");
        }

    }

    #region 设置按钮事件

    public void SetApplyBtnEvent(bool enable)
    {
        // This always goes to the detail panel, even while the apply view is showing.
        mDetailPanel.UpdateApplyBtnEvent(enable);
    }

    #endregion
}
