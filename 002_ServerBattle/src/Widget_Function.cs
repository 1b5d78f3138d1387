/*
 * Drives the main-screen function bar: a toggle button that expands or collapses a drop-down menu
 * of feature entries, each click handler opening a panel or sending a request. Awake caches
 * sprites and labels by key, wires every click handler and sets up particle effects, after which
 * outside callers drive refreshes through OnInvalidate and the Check/Update/Show methods.
 * UpdateMenuItems sets which entries are active from Verification.Verify limit ids and game state,
 * and RedDotInvalidate then reads those active states to decide which red dots show. Each
 * visibility change is followed by a UIGrid.Reposition so the remaining entries close up. A
 * coroutine counts down the GoddessPool timer label and hides that entry when it ends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using Util;
using static NET;
using Share;

public class Widget_Function : MonoBehaviour
{
    /// <summary>
    /// Static callback holder whose Done delegate, when set, is invoked after the Job, Arena and
    /// Dun entries open their panels; being static, it is shared by every instance.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();
    public static GuideCallBackWrapper GuideBackList = new GuideCallBackWrapper();
    /// <summary>
    /// Keyed sprites and labels of this widget's hierarchy, filled once in Awake; every lookup
    /// below throws KeyNotFoundException if its key is absent.
    /// </summary>
    private Dictionary<string, UISprite> mSprites;
    private Dictionary<string, UILabel> mLabels;
    private GameObject menuGO;      // 下拉菜单模块
    /// <summary>
    /// Sprites collected under the menu in Awake, iterated by UpdateMenuItems to apply limit
    /// checks.
    /// </summary>
    private UISprite[] mStored;
    /// <summary>
    /// Scratch value written by CheckItem and read right after by UpdateItem for the same sprite.
    /// </summary>
    private int m_limitId;
    /// <summary>
    /// Starts true to match the menu being forced active in Awake.
    /// </summary>
    private bool isMenuVisible = true;

    void Awake()
    {
        this.menuGO = this.transform.Find("menu").gameObject;
        // The menu is activated before the sprite scan below because GetComponentsInChildren
        // without includeInactive skips inactive objects, so a hidden menu would leave mStored
        // empty.
        this.menuGO.SetActive(true);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mLabels = UI.GetUIElement<UILabel>(transform);

        // Only sprites active at this point are stored; an entry whose own object starts inactive
        // is never limit-checked by UpdateMenuItems.
        this.mStored = this.menuGO.transform.GetComponentsInChildren<UISprite>();

        UIEventListener.Get(mSprites["Function"].gameObject).onClick += this.OnToggleClick;
        UIEventListener.Get(mSprites["Mail"].gameObject).onClick += this.OnMailClick;
        UIEventListener.Get(mSprites["Dun"].gameObject).onClick += this.OnDunClick;
        UIEventListener.Get(mSprites["Job"].gameObject).onClick += this.OnJobClick;
        UIEventListener.Get(mSprites["welfare"].gameObject).onClick += this.OnWelfareClick;
        UIEventListener.Get(mSprites["Arena"].gameObject).onClick += this.OnArenaClick;
        UIEventListener.Get(mSprites["Journal"].gameObject).onClick += this.OnJournalClick;
        UIEventListener.Get(mSprites["Activity"].gameObject).onClick += this.OnActivityClick;
        UIEventListener.Get(mSprites["Shop"].gameObject).onClick += this.OnShopClick;
        UIEventListener.Get(mSprites["Mount"].gameObject).onClick += this.OnMountClick;
        UIEventListener.Get(mSprites["GoddessPool"].gameObject).onClick += this.OnGoddessClick;
        UIEventListener.Get(mSprites["Discount"].gameObject).onClick += this.OnDiscountClick;
        UIEventListener.Get(mSprites["LuckyDraw"].gameObject).onClick += this.OnLuckyDrawClick;
        UIEventListener.Get(mSprites["DiamondLuckyDraw"].gameObject).onClick += this.OnDiamondLuckyDrawClick;
        UIEventListener.Get(mSprites["BonusTreasure"].gameObject).onClick += this.OnBonusTreasureClick;
        UIEventListener.Get(mSprites["ChristmasActivity"].gameObject).onClick += this.OnChristmasActivityClick;

        UIEventListener.Get(mSprites["VIP"].gameObject).onClick += this.OnVIPClick;
        
		UIEventListener.Get(mSprites["Recharge"].gameObject).onClick += this.OnRechargeClick;
        UIEventListener.Get(mSprites["Stronger"].gameObject).onClick += this.OnStrongerClick;
        UIEventListener.Get(mSprites["WorldMap"].gameObject).onClick += this.OnWorldMapClick;

        // Lays out the currency row once, after the hierarchy has been cached.
        transform.FindChild("menu/Money").GetComponent<UIGrid>().Reposition();

        // GoddessPool and Discount start hidden; ShowGoddessPool and CheckDiscount turn them on
        // later.
        mSprites["GoddessPool"].gameObject.SetActive(false);
        mSprites["Discount"].gameObject.SetActive(false);

        // Each effect under an entry is passed to UIAdapterUtil so the particles fit the screen
        // adaptation; setEff later toggles these same three objects.
        GameObject go = transform.Find("menu/Money/Sprite_Recharge/eff_ui_meirichongzhi").gameObject;
        if (go != null)
        {
            UIAdapterUtil.SetParticleEffectAdapter(go);
        }
        go = transform.Find("menu/grid1/Sprite_GoddessPool/eff_ui_xuyuanchi").gameObject;
        if (go != null)
        {
            UIAdapterUtil.SetParticleEffectAdapter(go);
        }

        go = transform.Find("menu/grid1/Sprite_ChristmasActivity/UI_effect_shengdanxianli").gameObject;
        if (go != null)
        {
            UIAdapterUtil.SetParticleEffectAdapter(go);
        }
    }

    /// <summary>
    /// Places the Job icon so it stays at a fixed screen offset whatever the screen width. With a
    /// design width of 1280 and a full-screen width of 1280, dWidth is 640 and tempWidth is 640 +
    /// 430 - 750 = 320, so posX = 320 - 640 - transform.localPosition.x = -320 - localPosition.x.
    /// Subtracting this widget's own x turns the result into a position local to this transform.
    /// </summary>
    public void UpdateJobPos()
    {
        float dWidth = UIAdapterUtil.designWidth / 2f;
        float tempWidth = dWidth + 430f - 750f;//播放坐标和显示坐标的偏移
        float posX = tempWidth - (UIAdapterUtil.GetFullScreenSize().x / 2) - transform.localPosition.x;
        Vector3 localPos = mSprites["Job"].transform.localPosition;
        localPos.x = posX;
        mSprites["Job"].transform.localPosition = localPos;
    }

    void OnEnable()
    {
        // Run on every enable, so the GoddessPool and Christmas entries are re-evaluated each time
        // the widget comes back.
        GoddessPool.CheckVisible();
        CheckChristmasActivity();
    }

    public void OnInit()
    {
    }

    /// <summary>
    /// Discount shows only when the actor passes discountLimit and GameManager reports the discount
    /// as enabled; the grid is repositioned in both branches so a hidden entry leaves no gap.
    /// </summary>
    public void CheckDiscount()
    {
        if (Verification.Verify(discountLimit, PLAYER.CurrentActor))
        {
            mSprites["Discount"].gameObject.SetActive(Singleton<GameManager>.inst.IsDiscountEnable);
        }
        else
        {
            mSprites["Discount"].gameObject.SetActive(false);
        }
        RePosGrid1();
    }

    /// <summary>
    /// Only the sprite component is toggled here; the GameObject's active state is set separately
    /// by UpdateMenuItems through limit 119, the same value as strongLimit.
    /// </summary>
    public void CheckStronger()
    {
        if (Verification.Verify(strongLimit, PLAYER.CurrentActor))
        {
             mSprites["Stronger"].enabled = true;
        }
        else
        {
            mSprites["Stronger"].enabled = false;
        }
    }

    /// <summary>
    /// Menu items are updated first because the red-dot pass checks the active state of each
    /// entry's object and of its parent.
    /// </summary>
    public void OnInvalidate()
    {
        // 动态菜单
        UpdateMenuItems();

        // 全局的红点标示
        RedDotInvalidate();
    }

    /// <summary>
    /// Sets the red dot on the toggle button directly; RedDotInvalidate overwrites it on its next
    /// run.
    /// </summary>
    public void SetHideRed(bool enable)
    {
        UISprite function = this.mSprites["Function"].transform.Find("event").GetComponent<UISprite>();
        function.enabled = enable;
    }

    /// <summary>
    /// The str argument is a child path relative to "menu", and the dot is the "event" child under
    /// it.
    /// </summary>
    public void SetItemRed(string str, bool enable)
    {
        transform.Find("menu/" + str + "/event").GetComponent<UISprite>().enabled = enable;
    }

    /// <summary>
    /// The discount is cast to int before formatting, which truncates toward zero: 7.8 is shown as
    /// "7".
    /// </summary>
    public void SetShopTip(float minDiscount)
    {
        mSprites["Shop"].transform.FindChild("ListItem_ShopTip").gameObject.SetActive(true);

        ListItem_ShopTip script = mSprites["Shop"].transform.FindChild("ListItem_ShopTip").GetComponent<ListItem_ShopTip>();
        script.SetParam(((int)(minDiscount)).ToString("G"));
    }

    /// <summary>
    /// The recharge effect is always switched, while the GoddessPool and Christmas effects are only
    /// switched when their entry is active, so a hidden entry's effect keeps its previous state.
    /// </summary>
    public void setEff(bool enable)
    {
        transform.Find("menu/Money/Sprite_Recharge/eff_ui_meirichongzhi").gameObject.SetActive(enable);
        if (mSprites["GoddessPool"].gameObject.activeSelf)
        {
            transform.Find("menu/grid1/Sprite_GoddessPool/eff_ui_xuyuanchi").gameObject.SetActive(enable);
        }

        if (mSprites["ChristmasActivity"].gameObject.activeSelf)
        {
            transform.Find("menu/grid1/Sprite_ChristmasActivity/UI_effect_shengdanxianli").gameObject.SetActive(enable);
        }
    }



    /// <summary>
    /// 红点标示
    /// </summary>
    public void RedDotInvalidate()
    {
        // The dot on the toggle button is the "event" child of the Function sprite.
        UISprite function = this.mSprites["Function"].transform.Find("event").GetComponent<UISprite>();

        // While the menu is expanded, each entry shows its own dots and the toggle carries none;
        // while it is collapsed, the toggle summarises all entry dots through CheckMenuItems.
        if (isMenuVisible)  // 如果菜单没有关闭
        {
            // 将主菜单的“下拉按钮”的红点去除
            function.enabled = false;

            // 检测邮件是否有红点
            UISprite redDot = mSprites["Mail"].transform.Find("event").GetComponent<UISprite>();
            UILabel label = mSprites["Mail"].transform.Find("Label").GetComponent<UILabel>();
            // Mail dot: if the email panel exists and is visible, the dot is hidden and the count
            // label cleared. Otherwise the dot follows EmailManager.IsHaveRedPoint, and any
            // non-empty unread count forces both the Mail sprite and its dot on, even when
            // IsHaveRedPoint is false.
            if (UI.GetPanelExist<Panel_Email>() != null && UI.GetPanel<Panel_Email>().IsVisible()) //当界面可见的时候
            {
                //不显示红点
                redDot.enabled = false;
                label.text = string.Empty;
            }
            else
            {
                //显示红点
                mSprites["Mail"].enabled = EmailManager.IsHaveRedPoint;
                redDot.enabled = EmailManager.IsHaveRedPoint;
                label.text = EmailManager.UnreadCnt;
                if (label.text != string.Empty)
                {
                    //显示红点
                    mSprites["Mail"].enabled = true;
                    redDot.enabled = true;
                }
            }            

            // 转职菜单
            UISprite jobRedDot = mSprites["Job"].transform.Find("event").GetComponent<UISprite>();
            // The Job entry is hidden entirely, with dot, icon, background and arrow all disabled,
            // when the job-change panel is open or the actor fails limit 89. Otherwise the icon
            // name comes from the actor's jobData "Icon" and all four parts follow
            // CheckJobConditionPassed together.
            if (UI.GetPanelExist<Panel_JobChangingNew>() != null && UI.GetPanel<Panel_JobChangingNew>().IsVisible() ||
                !(Verification.Verify(89, PLAYER.CurrentActor)))
            {
                //不显示转职菜单红点
                jobRedDot.enabled = false;
                mSprites["Job"].enabled = false;
                mSprites["jobBg"].enabled = false;
                mSprites["up"].enabled = false;
            }
            else
            {
                //显示红点
                bool bJobEnabled = PLAYER.CheckJobConditionPassed();
                jobRedDot.enabled = bJobEnabled;
                mSprites["Job"].spriteName = PLAYER.CurrentActor.jobData.GetString("Icon");
                mSprites["Job"].enabled = bJobEnabled;
                mSprites["jobBg"].enabled = bJobEnabled;
                mSprites["up"].enabled = bJobEnabled;
            }     
        }
        else
        {
            // Collapsed branch: the toggle's dot mirrors whether any entry under the menu still
            // has an active, enabled dot.
            bool result = false;

            result = CheckMenuItems();

            if (result)
            {
                function.enabled = true;
            }
            else
            {
                function.enabled = false;
            }
        }
    }


    /// <summary>
    /// 检测下拉菜单栏是否出现了红点
    /// </summary>
    private bool CheckMenuItems()
    {
        // Inactive objects are included so the check also works while the menu is collapsed;
        // only dots whose own object and entry are active count.
        foreach (UISprite item in menuGO.GetComponentsInChildren<UISprite>(true))
        {
            // A dot counts only when its sprite is enabled, its own object is active and its entry
            // is active.
            if (item != null && item.gameObject.name == "event" && item.enabled == true &&
                item.gameObject.activeSelf && item.transform.parent.gameObject.activeSelf)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 展开或收起下拉菜单
    /// </summary>
    public void OnToggleClick(GameObject go)
    {
        // The flag is flipped and red dots are recomputed before the menu's active state changes;
        // because CheckMenuItems includes inactive children, the result does not depend on this
        // order.
        this.isMenuVisible = !this.isMenuVisible;
        this.RedDotInvalidate();
        this.menuGO.SetActive(isMenuVisible);

        // 控制一下向上下箭头
        if (isMenuVisible)
        {
            // The toggle arrow turns 180 degrees around z while the menu is collapsed and points
            // back to 0 when it is expanded.
            this.mSprites["Function"].transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
        }
        else
        {
            this.mSprites["Function"].transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
        }
    }   

    private void UpdateMenuItems()
    {
        foreach (UISprite sprite in mStored)
        {
            // These names skip the limit check: event and tip are marker sprites inside entries,
            // and Discount, GoddessPool, LuckyDraw, DiamondLuckyDraw and BonusTreasure have their
            // visibility set by their own methods in this class.
            if (sprite.name != "Sprite_Discount" && sprite.name != "Sprite_GoddessPool" && sprite.name != "Sprite_Mail" && sprite.name != "Sprite_Job" &&
                sprite.name != "Sprite_welfare" && sprite.name != "event" && sprite.name != "tip" && sprite.name != "Sprite_LuckyDraw" &&
                sprite.name != "Sprite_DiamondLuckyDraw" && sprite.name != "Sprite_BonusTreasure")
            {
                // CheckItem and UpdateItem must run as a pair for each sprite, since they pass the
                // id through the shared m_limitId field.
                CheckItem(sprite);
                UpdateItem(m_limitId, sprite);
            }
        }

        //更新坐骑
        UpdateGiftMount();

        //更新幸运抽奖
        UpdateLuckyDraw();
        // The diamond draw is refreshed after the normal draw; both reposition grid1 only when
        // their entry actually changed.
        UpdateDiamondLuckyDraw();

        // 更新圣诞节活动
        CheckChristmasActivity();
    }

    /// <summary>
    /// Shows the diamond draw entry only when LuckDraw reports it open and the player meets both
    /// the VIP and the level limit from its data. If the data is missing, the entry is hidden
    /// without a grid reposition; if there is no current actor, it is left as it is.
    /// </summary>
    public void UpdateDiamondLuckyDraw()
    {
        DataProperty.Data data = LuckDraw.DiamondLuckDrawData;
        if (data != null)
        {
            int VIPConditionID = data.GetInt("DiamondVIPLimit");
            int LevelConditionID = data.GetInt("DiamondLevelLimit");

            if(PLAYER.CurrentActor != null)
            {
                bool updated = false;

                if (LuckDraw.Inst.IsDiamondOpen == true)
                {
                    bool result = false;
                    // Both conditions are required here, unlike UpdateLuckyDraw. With
                    // DiamondVIPLimit 3 and DiamondLevelLimit 20, a player at VIP 1 and level 25
                    // fails, while VIP 3 at level 20 passes.
                    if (VIPManager.Inst.VIPLevel >= VIPConditionID && PLAYER.CurrentActorInfo.level >= LevelConditionID)
                    {
                        result = true;
                    }

                    if (result != false)
                    {
                        if (mSprites["DiamondLuckyDraw"].gameObject.activeSelf == false)
                        {
                            mSprites["DiamondLuckyDraw"].gameObject.SetActive(true);
                            updated = true;
                        }
                    }
                    else
                    {
                        if (mSprites["DiamondLuckyDraw"].gameObject.activeSelf != false)
                        {
                            mSprites["DiamondLuckyDraw"].gameObject.SetActive(false);
                            updated = true;
                        }
                    }
                }
                else
                {
                    if (mSprites["DiamondLuckyDraw"].gameObject.activeSelf != false)
                    {
                        mSprites["DiamondLuckyDraw"].gameObject.SetActive(false);
                        updated = true;
                    }
                }

                // Reposition runs only when an activation state changed, so repeated refreshes do
                // not relayout the grid.
                if (updated == true)
                {
                    transform.Find("menu/grid1").GetComponent<UIGrid>().Reposition();
                }
            }
        }
        else
        {
            mSprites["DiamondLuckyDraw"].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same flow as UpdateDiamondLuckyDraw but with the VIPLimit and LevelLimit fields and the
    /// IsOpen flag.
    /// </summary>
    public void UpdateLuckyDraw()
    {
        DataProperty.Data data = LuckDraw.LuckDrawData;
        if (data != null)
        {
            int VIPConditionID = data.GetInt("VIPLimit");
            int LevelConditionID = data.GetInt("LevelLimit");

            if(PLAYER.CurrentActor != null)
            {
                bool updated = false;

                if (LuckDraw.Inst.IsOpen == true)
                {
                    bool result = false;
                    // Either condition suffices: with VIPLimit 3 and LevelLimit 20, a VIP 1 player
                    // at level 25 passes through the else-if branch.
                    if (VIPManager.Inst.VIPLevel >= VIPConditionID)
                    {
                        result = true;
                    }
                    else if (PLAYER.CurrentActorInfo.level >= LevelConditionID)
                    {
                        result = true;
                    }

                    if (result != false)
                    {
                        if (mSprites["LuckyDraw"].gameObject.activeSelf == false)
                        {
                            mSprites["LuckyDraw"].gameObject.SetActive(true);
                            updated = true;
                        }

                    }
                    else
                    {
                        if (mSprites["LuckyDraw"].gameObject.activeSelf != false)
                        {
                            mSprites["LuckyDraw"].gameObject.SetActive(false);
                            updated = true;
                        }
                    }
                }
                else
                {
                    if (mSprites["LuckyDraw"].gameObject.activeSelf != false)
                    {
                        mSprites["LuckyDraw"].gameObject.SetActive(false);
                        updated = true;
                    }
                }

                if (updated == true)
                {
                    transform.Find("menu/grid1").GetComponent<UIGrid>().Reposition();
                }
            }
        }
        else
        {
            mSprites["LuckyDraw"].gameObject.SetActive(false);
        }
    }

    public void UpdateGiftMount()
    {
        // The grid is repositioned both before and after the state changes; the early return below
        // leaves only this first reposition.
        transform.Find("menu/grid").GetComponent<UIGrid>().Reposition();
        // The entry is hidden outright only when the actor fails both mountLimit and petLimit;
        // passing either one keeps it eligible.
        if (!Verification.Verify(mountLimit, PLAYER.CurrentActor) && !Verification.Verify(petLimit, PLAYER.CurrentActor))
        {
            mSprites["Mount"].gameObject.SetActive(false);
            return;
        }

	    // The slot first offers the mount, then the pet. Pet states are considered only after the
	    // mount state is neither Lock nor Unlock. The entry is hidden only when both gifts are
	    // Got.
	    if (PLAYER.GiftMountGot == PLAYER.GiftMountMode.Got && PLAYER.GiftPetGot == PLAYER.GiftMountMode.Got)
	    {
	        mSprites["Mount"].gameObject.SetActive(false);
	    }
        else if (PLAYER.GiftMountGot == PLAYER.GiftMountMode.Lock)          //点击显示坐骑界面
        {
			mSprites["Mount"].gameObject.SetActive(true);
            mSprites["Mount"].spriteName = string.Empty;
            // Each state sets the entry's own sprite name to empty and shows its artwork through
            // the tip child instead, with a different sprite name for each of the four states.
            mSprites["Mount"].transform.FindChild("tip").GetComponent<UISprite>().spriteName = "main_img_xyzq";       
        }
		else if (PLAYER.GiftMountGot == PLAYER.GiftMountMode.Unlock)		//领取重新刷新
        {
			mSprites["Mount"].gameObject.SetActive(true);
            mSprites["Mount"].spriteName = string.Empty;
            mSprites["Mount"].transform.FindChild("tip").GetComponent<UISprite>().spriteName = "main_img_djlq";
        }
        else if (PLAYER.GiftPetGot == PLAYER.GiftMountMode.Lock)            //点击显示宠物
        {
            mSprites["Mount"].gameObject.SetActive(true);
            mSprites["Mount"].spriteName = string.Empty;
            mSprites["Mount"].transform.FindChild("tip").GetComponent<UISprite>().spriteName = "main_btn_box";
        }
        else if (PLAYER.GiftPetGot == PLAYER.GiftMountMode.Unlock)          //领取重新刷新
        {
            mSprites["Mount"].gameObject.SetActive(true);
            mSprites["Mount"].spriteName = string.Empty;
            mSprites["Mount"].transform.FindChild("tip").GetComponent<UISprite>().spriteName = "main_btn_box1";
        }
        transform.Find("menu/grid").GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Maps an entry's object name to the limit id that UpdateItem checks. A sprite whose name has
    /// no case leaves m_limitId unchanged, so UpdateItem checks it against the id of the sprite
    /// processed before it; Recharge and VIP share id 8.
    /// </summary>
    void CheckItem(UISprite sprite)
    {
        switch (sprite.name)
        {
            case "Sprite_Dun":
                m_limitId = 59;
                break;

            case "Sprite_Journal":
                m_limitId = 11;
                break;

            case "Sprite_Shop":
                m_limitId = 20;
                break;

            case "Sprite_Activity":
                m_limitId = 90;
                break;

            case "Sprite_Arena":
				m_limitId = 12;
                break;

            case "Sprite_Mount":
                m_limitId = 110;
                break;

            case "Sprite_Recharge":
                m_limitId = 8;
                break;

            case "Sprite_VIP":
                m_limitId = 8;
                break;

            case "Sprite_Stronger":
                m_limitId = 119;
                break;

            case "Sprite_WorldMap":
                m_limitId = 159;
                break;   
        }
    }

    /// <summary>
    /// The entry's object is activated exactly when Verification.Verify passes for the current
    /// actor.
    /// </summary>
    void UpdateItem(int limitID, UISprite sprite)
    {
        if (Verification.Verify(limitID, PLAYER.CurrentActor))
        {
            sprite.gameObject.SetActive(true);
        }
        else
        {
            sprite.gameObject.SetActive(false);
        }
    }

    void OnFriendsClick(GameObject go)
    {
        Panel_Friends panelFriends = UI.GetPanel<Panel_Friends>();
        panelFriends.SetVisible(true);

        // 点击后去掉红点标示
        mSprites["Friends"].transform.Find("event").GetComponent<UISprite>().enabled = false;
    }

    void OnRankClick(GameObject go)
    {
    }

    void OnJobClick(GameObject go)
    {
        // The panel is opened before the guide callback so that the guide step completes with the
        // panel already showing.
        Panel_JobChangingNew panelJob = UI.GetPanel<Panel_JobChangingNew>();
        panelJob.SetVisible(true);
        if (GuideDoneList.Done != null)
        {
            GuideDoneList.Done();
        }
    }

    void OnArenaClick(GameObject go)
    {
        // Being in a team blocks the arena: a floating message is shown and nothing else runs.
        if (TeamManager.InTeam == true)
        {
            UI.FloatingBox(TEXT.MESSAGE("TeamLeaveDungeon"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        // 取消一切挂机

        PLAYER.DisableAutoHuntMode();

        if (UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
        {
			PLAYER.ResetAuto(false);
        }

        // The arena entry opens nothing directly; the flow continues through
        // PLAYER.CheckEnableJJC.
        PLAYER.CheckEnableJJC(); 

        if (GuideDoneList.Done != null)
        {
            GuideDoneList.Done();
        }
    }

    void OnWelfareClick(GameObject go)
    {
        Panel_Welfare panelWelfare = UI.GetPanel<Panel_Welfare>();
        panelWelfare.SetVisible(true);
    }


    void OnDunClick(GameObject go)
    {
        // Popups are closed first, so they close even when one of the guards below refuses entry.
        UI.ClosePopupAll();

        // Dungeon mode and transformer state each block opening the battle panel, with a floating
        // message; the dungeon message is a fixed string rather than a TEXT lookup.
        if (PLAYER.IsInDungeonMode() == true)
        {
            UI.FloatingBox("Can't enter other battle in Dungeon", 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }
        else if (PLAYER.CurrentActor.isTransformer == true)
        {
            UI.FloatingBox(TEXT.MESSAGE("Dun_isTransformer"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            return;
        }

        Panel_Battle panelDun = UI.GetPanel<Panel_Battle>();
        panelDun.SetVisible(true);
        if (GuideDoneList.Done != null)
        {
            GuideDoneList.Done();
        }
    }

    void OnVIPClick(GameObject go)
    {
        Panel_VIP panelVIP = UI.GetPanel<Panel_VIP>();
        // The VIP panel is initialised to its Normal state before being shown.
        panelVIP.Init(Panel_VIP.State.Normal);
        panelVIP.SetVisible(true);
    }

    void OnStrongerClick(GameObject go)
    {
        Panel_Stronger panelStronger = UI.GetPanel<Panel_Stronger>();
        panelStronger.SetVisible(true);
    }

    void OnWorldMapClick(GameObject go)
    {
        Panel_EnterWorldMap panelWorldMap = UI.GetPanel<Panel_EnterWorldMap>();
        panelWorldMap.SetVisible(true);
    }

    void OnRechargeClick(GameObject go)
    {
        Panel_WelfareActivity panelRecharge = UI.GetPanel<Panel_WelfareActivity>();
        panelRecharge.SetVisible(true);
    }

    void OnMountClick(GameObject go)
    {
        Panel_PetPreviewNew panelMount = UI.GetPanel<Panel_PetPreviewNew>();
        // The click follows the same priority as UpdateGiftMount, except that a Unlock state for
        // either gift requests a refresh from the server instead of opening a panel.
        if(PLAYER.GiftMountGot == PLAYER.GiftMountMode.Lock)					//显示坐骑面板
        {
            panelMount.Init(PLAYER.GiftMount, false, false, false);
            panelMount.GiftMountMode = 1;
            panelMount.SetVisible(true, true);
        }
		else if(PLAYER.GiftMountGot == PLAYER.GiftMountMode.Unlock || PLAYER.GiftPetGot == PLAYER.GiftMountMode.Unlock)			//领取重新刷新界面
        {
            NET.GAME_REQ.Request_GetMount();
        }
        else if (PLAYER.GiftPetGot == PLAYER.GiftMountMode.Lock)			//显示宠物面板
        {
            // The pet preview reads the LegendPets id from PetConfig row 1, then builds a CardInfo
            // from that Card row and shows it in the item detail panel at a fixed local position.
            DataProperty.Data data = DataProperty.DataListManager.inst.GetData("PetConfig", 1);
            int legendPetId = data.GetInt("LegendPets");
            CardInfo card = new CardInfo(DataProperty.DataListManager.inst.GetData("Card", legendPetId));

            Panel_ItemDetail pd = UI.GetPanel<Panel_ItemDetail>();
            pd.SetVisible(true);
            pd.Init(card, new Vector3(-20f, 265f, 0), null);
        }
    }

    void OnLuckyDrawClick(GameObject go)
    {
        // The normal and diamond draw entries send the same request with different arguments, 1
        // and 3; the entry opens nothing itself.
        LuckDraw.Inst.RequestRewardsList(1);
    }

    void OnDiamondLuckyDrawClick(GameObject go)
    {
        LuckDraw.Inst.RequestRewardsList(3);
    }

    void OnBonusTreasureClick(GameObject go)
    {
        // BonusTreasure state is refreshed before its panel becomes visible.
        BonusTreasure.Update();
        Panel_BonusTreasure panel = UI.GetPanel<Panel_BonusTreasure>();
        panel.SetVisible(true);
    }

    void OnGoddessClick(GameObject go)
    {
        Panel_GoddessPool panel = UI.GetPanel<Panel_GoddessPool>();
        panel.SetVisible(true);
    }

    void OnDiscountClick(GameObject go)
    {
        // Discount display is delegated to GameManager rather than a panel fetched here.
        Singleton<GameManager>.inst.ShowDiscountPanel();
    }

    void OnShopClick(GameObject go)
    {
        Panel_ShopSystem panel = UI.GetPanel<Panel_ShopSystem>();
        panel.Init(1);
        panel.SetVisible(true);
    }


    void OnJournalClick(GameObject go)
    {
        Panel_Activity panel = UI.GetPanel<Panel_Activity>();
        panel.SetVisible(true);
    }

    void OnActivityClick(GameObject go)
    {
        Panel_ActivityEntry panel = UI.GetPanel<Panel_ActivityEntry>();
        panel.SetVisible(true);
    }

    void OnMailClick(GameObject go)
    {
        Panel_Email email = UI.GetPanel<Panel_Email>();
        email.SetVisible(true);
    }

    /// <summary>
    /// Clears only the Mail dot; the next RedDotInvalidate recomputes it from EmailManager.
    /// </summary>
    public void HideEmailRedDot()
    {
        mSprites["Mail"].transform.Find("event").GetComponent<UISprite>().enabled = false;
    }

    void OnOptionClick(GameObject go)
    {
        UI.SetVisiblePanel<Panel_QuitToBarrack>(true);
    }

    /// <summary>
    /// Lets other code read whether the drop-down menu is expanded.
    /// </summary>
    public bool IsMenuVisible()
    {
        return isMenuVisible;
    }

    /// <summary>
    /// 其他场景隐藏该页面
    /// </summary>
    /// <param name="isVisible"></param>
    public void SetVisible(bool isVisible)
    {
        // Hides by alpha instead of deactivating, so Awake-time wiring, coroutines such as DoTimer
        // and OnEnable checks are not disturbed by scene changes.
        this.GetComponent<UIWidget>().alpha = isVisible ? 1f : 0f;
    }

    /// <summary>
    /// Counts down the GoddessPool label once per second of Time.time, yielding every frame. A
    /// non-positive TimeSpan starts at 0:00:00, skips the loop and goes straight to the end. Only
    /// the hour, minute and second parts are read, so a span of a day or more loses its days. The
    /// date parts only serve to format HH:mm:ss.
    /// </summary>
    IEnumerator DoTimer(TimeSpan ts)
    {
        float lastTime = Time.time;

        // 减！
        int hour = ts.TotalSeconds > 0 ? ts.Hours : 0;
        int minute = ts.TotalSeconds > 0 ? ts.Minutes : 0;
        int second = ts.TotalSeconds > 0 ? ts.Seconds : 0;

        DateTime now = DateTime.Now;
        DateTime dt = new DateTime(now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);
        mLabels["GoddessTimer"].text = string.Format("{0:HH:mm:ss}", dt);
        // The loop runs until all three parts reach zero. Starting from 1:00:00, the first tick
        // takes second to -1, which wraps to 59 and takes minute to -1, which wraps to 59 and
        // takes hour to 0, giving 0:59:59.
        while (hour > 0 || minute > 0 || second > 0)
        {
            if (Time.time - lastTime >= 1f)
            {
                second -= 1;
                if (second < 0)
                {
                    second = 59;
                    minute -= 1;
                }
                if (minute < 0)
                {
                    minute = 59;
                    hour -= 1;
                }
                // Once hour is 0 it is held at 0 while minute and second keep counting down to
                // zero.
                if (hour < 0)
                {
                    hour = 0;
                }

                lastTime = Time.time;
	              
                now = DateTime.Now;
                dt = new DateTime(now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minute, second);
                mLabels["GoddessTimer"].text = string.Format("{0:HH:mm:ss}", dt);
            }
            yield return new WaitForEndOfFrame();
        }
        // When the countdown ends the label is cleared, and the entry is hidden and the pool
        // closed only if GoddessPool.CanClose allows it.
        mLabels["GoddessTimer"].text = string.Empty;
		if (GoddessPool.CanClose)
		{
			HideGoddessPool();
	        GoddessPool.Close();
		}
    }

    /// <summary>
    /// grid1 holds the activity entries such as GoddessPool, LuckyDraw and ChristmasActivity, so it
    /// must be repositioned after any of them changes visibility.
    /// </summary>
    public void RePosGrid1()
    { 
        transform.Find("menu/grid1").GetComponent<UIGrid>().Reposition();
    }

    public void HideGoddessPool()
    {
        mSprites["GoddessPool"].gameObject.SetActive(false);
        RePosGrid1();
    }

    /// <summary>
    /// 显示许愿池入口
    /// </summary>
    /// <param name="ts"></param>
    public void ShowGoddessPool(TimeSpan ts)
    {
        // The entry is shown and laid out first. If GoddessPool.NeedStartTimer is false, any
        // running DoTimer is stopped and a new one started for a positive span; StopCoroutine by
        // name only stops coroutines started by name, as here. If it is true, the timer label is
        // cleared and no countdown runs.
        mSprites["GoddessPool"].gameObject.SetActive(true);
        RePosGrid1();
        if (GoddessPool.NeedStartTimer == false)
        {
            StopCoroutine("DoTimer");
            if (ts.TotalSeconds > 0)
            {
                StartCoroutine("DoTimer", ts);
            }
        }
        else
        {
            mLabels["GoddessTimer"].text = string.Empty;
        }
    }

    /// <summary>
    /// 显示或隐藏寻宝入口
    /// </summary>
    /// <param name="isVisible"></param>
    public void ShowBonusTreasure(bool isVisible)
    {
        // Repositions the entry's parent grid, whichever grid that is, instead of a fixed path.
        mSprites["BonusTreasure"].gameObject.SetActive(isVisible);
        mSprites["BonusTreasure"].transform.parent.GetComponent<UIGrid>().Reposition();
    }



    /// <summary>
    /// 检测许愿池是否有红点
    /// </summary>
    public void CheckRedDot()
    {
        // The GoddessPool dot simply mirrors GoddessPool.ShowRedDot and is not updated by
        // RedDotInvalidate.
        mSprites["GoddessPool"].transform.Find("event").GetComponent<UISprite>().enabled = GoddessPool.ShowRedDot;
    }


    void OnChristmasActivityClick(GameObject go)
    {
        Panel_ChristmasActivity panel = UI.GetPanel<Panel_ChristmasActivity>();
        panel.SetVisible(true);
    }

    //检测是否有圣诞节活动
    void CheckChristmasActivity()
    {
        // Christmas visibility requires limit 129 and GameManager.ChristmasActivityCheck; grid1 is
        // repositioned only on the passing branch, so hiding through the else branch leaves the
        // layout as it is.
        if (Verification.Verify(129, PLAYER.CurrentActor))
        {
            mSprites["ChristmasActivity"].gameObject.SetActive( Singleton<GameManager>.inst.ChristmasActivityCheck());
            RePosGrid1();
        }
        else
        {
            mSprites["ChristmasActivity"].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Limit ids passed to Verification.Verify: discountLimit by CheckDiscount, strongLimit by
    /// CheckStronger, and mountLimit with petLimit by UpdateGiftMount.
    /// </summary>
    private const int discountLimit = 120;
    private const int strongLimit = 119;
    private const int mountLimit = 110;
    private const int petLimit = 118;



    /// <summary>
    /// 获取职业logo x坐标
    /// </summary>
    /// <returns></returns>
    public float GetJobSpriteX()
    {
        // Returns the Job icon's local x, the value UpdateJobPos writes.
        return mSprites["Job"].transform.localPosition.x;
    }
}
