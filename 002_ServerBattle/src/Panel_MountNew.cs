/*
 * Runs the mount selection panel: it lists the player's mounts, shows the selected one's stats and
 * 3D model, and turns the player's choices into activation, purchase, mount and upgrade actions.
 * OnAwake caches the labels and sprites by name and wires the buttons. Each OnOpen rebuilds the
 * list and selects one entry. Selecting an entry runs OnTogValueChanged, which stores the item in
 * curMount and calls OnInvalidate to redraw the details, the preview and the button state. The
 * click handlers all read curMount, so they assume a selection exists. SetCurMount stores an ID
 * that the next OnOpen selects once and then clears.
 */
using DataProperty;
using Share;
using System.Collections.Generic;
using static UI;
using UnityEngine;
using Util;

public class Panel_MountNew : IPanel
{

    /// <summary>
    /// Lookup tables keyed by element name, filled once in OnAwake; every lookup below assumes the
    /// prefab contains an element with that exact name.
    /// </summary>
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

	public Transform grid;
	Transform mainModel;
	Transform detail;
	/// <summary>
	/// The selected list item, set only by OnTogValueChanged; OnInvalidate and every click handler
	/// dereference it without a null check.
	/// </summary>
	public ListItem_MountNew curMount;
	/// <summary>
	/// The single preview model under mainModel; each preview method destroys it before building a
	/// new one, so only one model exists at a time.
	/// </summary>
	GameObject actorObj;
	/// <summary>
	/// Stored as a string because GetCurItem compares it with ID.ToString(); null means no pending
	/// request.
	/// </summary>
	private string specificMountID;
    /// <summary>
    /// Static, so every instance of the panel shares it; Done is invoked after an activation or a
    /// mount request, and only when something has set it.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();
    #region 初始化
    public void ShowModel(bool isVisible)
    {
        mainModel.gameObject.SetActive(isVisible);
    }
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_MountNew>(this);
        // Both lookups must come before any mSprites or mLabels access below.
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        grid = transform.Find("Scroll View/Grid");
        detail = transform.Find("DetailPanel");
        mainModel = transform.Find("MainModel");
        // The help panel starts hidden and is shown only by OnDetailBtnClick.
        detail.gameObject.SetActive(false);
        UIEventListener.Get(mSprites["Exit"].gameObject).onClick = OnClickClose;
        UIEventListener.Get(mSprites["I"].gameObject).onClick = OnDetailBtnClick;
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnMaskClick;
        UIEventListener.Get(mSprites["GreenBtn"].gameObject).onClick = OnGreenBtnClick;
        UIEventListener.Get(mSprites["Upgrade"].gameObject).onClick = OnUpgradeClick;
        GameObject bg_eff = UI.AddEffect(transform, "Eff_Xuanren_beijing");
        bg_eff.transform.localScale = new Vector3(40, 40, 1);

        Vector2 screenSize = UIAdapterUtil.GetFullScreenSize();
        // The side effects are repositioned only when the screen is no taller than the manual
        // height and its width differs from the design width; otherwise the prefab positions are
        // kept.
        if (screenSize.y <= UIAdapterUtil.GetManualHeight() && screenSize.x != UIAdapterUtil.designWidth)
        {
            //调整左右背景及火焰的位置
            Vector2 vv;
            Transform leftEff = transform.Find("EffNode/left");
            vv = leftEff.localPosition;
            // The left offset is a fixed fraction of the design width, scaled to the real width.
            // For example, with a design width of 1280 and a screen 1600 wide: diffX = 120/1280 =
            // 0.09375, so x = -800 + 150 = -650.
            float diffX = 120f / UIAdapterUtil.designWidth;
            // Screen x runs from -width/2 to +width/2 around the panel centre, so the left effect
            // is placed measured from the left edge.
            vv.x = -screenSize.x / 2 + diffX * screenSize.x;
            leftEff.localPosition = vv;

            Transform rightEff = transform.Find("EffNode/right");
            vv = rightEff.localPosition;
            diffX = 110f / UIAdapterUtil.designWidth;
            // This mirrors the left side with a 110-unit design offset, measured in from the right
            // edge.
            vv.x = screenSize.x / 2 - diffX * screenSize.x;
            rightEff.localPosition = vv;

            // DelaySetBgPos runs 0.01 seconds later through Invoke, which finds the method by its
            // name string, so renaming the method breaks this call.
            Invoke("DelaySetBgPos", 0.01f);

            GameObject left_eff = UI.AddEffect(leftEff, "Eff_Xuanren_huoyan");
            left_eff.transform.localScale = new Vector3(40, 40, 1);

            GameObject right_eff = UI.AddEffect(rightEff, "Eff_Xuanren_huoyan");
            right_eff.transform.localScale = new Vector3(40, 40, 1);

            //关掉第一个火焰
            for (int i = 0; i < bg_eff.transform.childCount; i++)
            {
                if (bg_eff.transform.GetChild(i).name == "Eff_huoyan_01")
                    bg_eff.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    private void DelaySetBgPos()
    {
        UITexture bgTexture = transform.Find("BG_Texture").GetComponent<UITexture>();
        Vector2 vv = bgTexture.transform.localPosition;
        // The subtraction is integer math and the division is float. For example, a height of 1200
        // gives (1200 - 960) / 4 = 60, and a texture 960 high stays at y = 0.
        vv.y = (bgTexture.height - 960) / 4f;
        bgTexture.transform.localPosition = vv;
    }

    #endregion

   

    #region 打开界面
    protected override void OnOpen()
    {
        // Old items must be gone before new ones are created, because GetCurItem and the
        // grid.GetChild(0) fallback both rely on the grid holding only this pass's items.
        ClearGrid();
        foreach (KeyValuePair<int,IPetInfo> item in PetTree.Pets)
        {
            // Unique mounts the player doesn't own are skipped, and so is any mount whose
            // LevelLimit is above the actor's level; for example, LevelLimit 40 against level 35
            // is not listed.
            if ((item.Value.IsUnique && !item.Value.IsHave) || item.Value.LevelLimit > PLAYER.CurrentActor.Level)
            {
                continue;
            }
            ListItem_MountNew itemMountNew = UI.CreateListItem<ListItem_MountNew>(grid, Vector3.zero);
            itemMountNew.Init(item.Value);
            UIToggle toggle = itemMountNew.GetComponent<UIToggle>();
            List<EventDelegate> eventDelegates = new List<EventDelegate>();
            eventDelegates.Add(new EventDelegate(OnTogValueChanged));
            // Assigning a new list replaces any onChange delegates the item already had, so each
            // toggle calls OnTogValueChanged exactly once.
            toggle.onChange = eventDelegates;
        }

        // Reposition lays out the items that were just created, so it has to run after the loop.
        grid.GetComponent<UIGrid>().Reposition();

        // A search is done only when a mount is equipped or an ID was requested; otherwise the
        // first item is selected.
        if (PLAYER.CurrentActorInfo.mountId > 0 || specificMountID != null)
        {
            int num = 0;
            ListItem_MountNew button = GetCurItem(out num);

            if (button)
            {
                // Setting the toggle value fires its onChange, which runs OnTogValueChanged and
                // then OnInvalidate, so the details panel is filled here.
                button.GetComponent<UIToggle>().value = true;
                // The scroll target is four rows above the selected item, clamped at zero. For
                // example, index 6 scrolls by 2 rows, and indices 0 to 4 all scroll by 0.
                num -= 4;
                num = Mathf.Clamp(num, 0, int.MaxValue);
                StartCoroutine(DoSVPos(num));
            }
            else
            {
                // The fallback when the search finds nothing, for example when the requested ID
                // isn't among the listed items.
                grid.GetChild(0).GetComponent<UIToggle>().value = true;
                StartCoroutine(DoSVPos(0));
            }
        }
        else
        {
            grid.GetChild(0).GetComponent<UIToggle>().value = true;
            StartCoroutine(DoSVPos(0));
        }
        RefreshRedDot();
    }

    /// <summary>
    /// 坐骑升级按钮红点
    /// </summary>
    private void RefreshRedDot()
    {
        // This evaluates as (Verify(126) && MountCondition1()) || MountCondition2(), so
        // MountCondition2 alone is enough to light the dot.
        if (Verification.Verify(126, PLAYER.CurrentActor, null) && PLAYER.MountCondition1() || PLAYER.MountCondition2())
        {
            mSprites["Upgrade"].transform.Find("redDot").GetComponent<UISprite>().enabled = true;
        }
        else
        {
            mSprites["Upgrade"].transform.Find("redDot").GetComponent<UISprite>().enabled = false;
        }
    }

    /// <summary>
    /// The panel is scrolled by moving the clip offset and the panel position together by the same
    /// amount h. For example, cellHeight 100 and cnt 3 give h = (100 + 4) * 3 = 312.
    /// </summary>
    public System.Collections.IEnumerator DoSVPos(int cnt)
    {
        UIPanel panel = grid.parent.GetComponent<UIPanel>();
        float h = (grid.GetComponent<UIGrid>().cellHeight + 4) * cnt;

        panel.clipOffset = Vector2.up * -h;
        // The Vector3 constructor with two arguments sets z to 0; x is kept.
        panel.transform.localPosition = new Vector3(panel.transform.localPosition.x, h);

        yield return new WaitForEndOfFrame();

        // After the frame ends, the scroll view is given a small scroll so that it acts on the new
        // position.
        panel.GetComponent<UIScrollView>().Scroll(0.01f);

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// count returns the zero-based index of the found item; when nothing matches, it returns the
    /// number of items checked.
    /// </summary>
    private ListItem_MountNew GetCurItem(out int count)
    {
        ListItem_MountNew[] items = grid.GetComponentsInChildren<ListItem_MountNew>();
        int index = 0;
        if (specificMountID != null)
        {

            foreach (ListItem_MountNew item in items)
            {
                // IDs are compared as strings against the value stored by SetCurMount.
                if (item.petInfo.ID.ToString() == specificMountID)
                {
                    count = index;
                    // A request is used up only when it is found; an ID that isn't found stays set
                    // for the next OnOpen.
                    specificMountID = null;
                    return item;
                }
                index++;
            }
        }
        else
        {
            foreach (ListItem_MountNew item in items)
            {
                // Without a requested ID, the first item whose IsEquip is 1 is chosen.
                if (item.petInfo.IsEquip == 1)
                {
                    count = index;
                    return item;
                }
                index++;
            }
        }
        count = index;
        return null;
    }

    private void ClearGrid()
    {
        // DestroyImmediate removes the child at once, so childCount falls and the loop ends;
        // Destroy is deferred, so with it the same child would stay at index 0 and the loop would
        // not end.
        while (grid.childCount > 0)
        {
            DestroyImmediate(grid.GetChild(0).gameObject);
        }
    }
    #endregion

    #region 关闭
    public void OnClickClose(GameObject go)
    {
        ClearGrid();
        SetVisible(false, false);
        // Flags the mount entry in RedEventManager as changed once the panel closes.
        Singleton<RedEventManager>.inst.EventDic[RedEventManager.EventType.Mount].Changed = true;
    }
    #endregion


    /// <summary>
    /// 切换坐骑回调
    /// </summary>
    public void OnTogValueChanged()
    {
        // UIToggle fires onChange both when a toggle turns on and when it turns off; only the item
        // being switched on is handled.
        if (UIToggle.current.value)
        {
			curMount = UIToggle.current.GetComponent<ListItem_MountNew>();
			// PLAYER.curPetInfo is kept in step with the selection, so code outside this panel
			// sees the mount being viewed.
			PLAYER.curPetInfo = curMount.petInfo;
			
			// 保存最后一次装备的坐骑
			if (PLAYER.curPetInfo.IsEquip == 1) PLAYER.CurrentActorInfo.lastMount = PLAYER.curPetInfo.ID;
			
			mLabels["Detail1"].text = curMount.petInfo.PetData.GetString("Description");
			mLabels["Detail2"].text = TEXT.LABEL("MountScore") + curMount.petInfo.Score;
			mLabels["Detail2"].color = curMount.petInfo.QualityColor;

			OnInvalidate();
        }
    }


    protected override void OnInvalidate()
    {
		
		// Requires curMount, so this runs only after a toggle has been selected.
		curMount.Refresh();
		// 当前坐骑的3D模型

        if (curMount.petInfo.ID == PLAYER.CurrentActorInfo.mountId) {
            CreateCharacterPreview(Vector3.up * -209, 260);
            mSprites["Upgrade"].gameObject.SetActive(true);
            mSprites["Bg"].height = 602;
        }else{
            CreatePetPreview(Vector3.up * -209, 260);
            mSprites["Upgrade"].gameObject.SetActive(false);
            mSprites["Bg"].height = 499;
        }
		
	
		

        // 点亮/未点亮显示
        if (curMount.petInfo.IsHave)
        {
            // For owned mounts, GreenBtn switches between ride and dismount according to IsEquip,
            // and RedBtn is hidden.
            mLabels["ActiveLimit1"].text = mLabels["ActiveLimit2"].text = "";
            mSprites["GreenBtn"].gameObject.SetActive(true);
            mSprites["RedBtn"].gameObject.SetActive(false);

			if(curMount.petInfo.IsEquip == 1){
				mSprites["GreenBtn"].spriteName = "red_btn";
				mSprites["ico"].spriteName = "ride_off";
			}else{
				mSprites["GreenBtn"].spriteName = "tip_btn_green";
				mSprites["ico"].spriteName = "ride_on";
			}
			
        }
        else
        {
            mSprites["GreenBtn"].gameObject.SetActive(false);
            mSprites["RedBtn"].gameObject.SetActive(true);

            // 1、等级限制
            if (curMount.petInfo.LevelCondition)
            {
                // 2、是否直接开启
                int type = curMount.petInfo.PetData.GetInt("ActivateType");

                // ActivateType 0 shows a green activate button with no cost shown.
                if (type == 0)// 直接开启
                {
                    mSprites["Diamond"].enabled = false;
                    mLabels["ActiveLimit1"].text = "";
                    mSprites["Buy"].enabled = false;
                    mLabels["Diamond"].text = "";
                    mSprites["RedBtn"].spriteName = "tip_btn_green";
                    mSprites["RedBtn"].collider.enabled = true;
                    mSprites["RedBtnTxt"].enabled = true;
                    mSprites["RedBtnTxt"].spriteName = "activeG";
                    mLabels["RedBtn"].text = "";
                    // Assigning onClick with = replaces any handler from a previously viewed
                    // mount, so RedBtn runs only the action chosen here.
                    UIEventListener.Get(mSprites["RedBtn"].gameObject).onClick = OnActiveClick;
                }
                else // 购买开启
                {
					// The lovers mount ID is read from WeddingConfig row 1 on every redraw and
					// compared with the condition key.
					int lovePet = DataListManager.inst.GetData("WeddingConfig",1).GetInt("LoversMount");
				
                    // Keys 3, 4, 36, 38, 54002, any key IsHolidayMount accepts, and the lovers
                    // mount key all show a price: the coin sprite from GetCoinSpriteName and the
                    // amount from ConditionKVP.Value.
                    if (curMount.petInfo.ConditionKVP.Key == 4 || 
						curMount.petInfo.ConditionKVP.Key == 3 || 
						curMount.petInfo.ConditionKVP.Key == 36 ||
						curMount.petInfo.ConditionKVP.Key == 38 || 
						curMount.petInfo.ConditionKVP.Key == 54002 || 
						Singleton<GameManager>.inst.IsHolidayMount(curMount.petInfo.ConditionKVP.Key) ||
						curMount.petInfo.ConditionKVP.Key == lovePet)
                    {
                        mSprites["RedBtn"].gameObject.SetActive(true);
                        mSprites["RedBtn"].spriteName = "red_btn";
                        mSprites["RedBtn"].collider.enabled = true;
                        mSprites["Diamond"].enabled = true;
                        mSprites["Diamond"].spriteName = GetCoinSpriteName(curMount.petInfo.ConditionKVP.Key);
                        mLabels["RedBtn"].text = "";
                        mSprites["RedBtnTxt"].enabled = false;
                        mLabels["Diamond"].text = curMount.petInfo.ConditionKVP.Value.ToString();
                        mSprites["Buy"].enabled = true;
                        mLabels["Diamond"].effectColor = COLOR.EffColor_Red;
                        mLabels["ActiveLimit1"].text = mLabels["ActiveLimit2"].text = "";
                        // Only the item-based keys add a progress line that fills the required
                        // amount and the owned count from PLAYER.GetItemNum into the message.
                        if (curMount.petInfo.ConditionKVP.Key == 54002)
                        {
                            mLabels["ActiveLimit1"].text = string.Format(TEXT.MESSAGE("NeedDebris"), curMount.petInfo.ConditionKVP.Value, PLAYER.GetItemNum(54002));
                        }
                        else if (Singleton<GameManager>.inst.IsHolidayMount(curMount.petInfo.ConditionKVP.Key))
                        {
                            mLabels["ActiveLimit1"].text = string.Format(TEXT.MESSAGE("NeedHolidayMount"), curMount.petInfo.ConditionKVP.Value, PLAYER.GetItemNum(curMount.petInfo.ConditionKVP.Key));
                        }
                        else if (curMount.petInfo.ConditionKVP.Key == lovePet)
                        {
                            mLabels["ActiveLimit1"].text = string.Format(TEXT.MESSAGE("NeedLoversMount"), curMount.petInfo.ConditionKVP.Value, PLAYER.GetItemNum(lovePet));
                        }
                        UIEventListener.Get(mSprites["RedBtn"].gameObject).onClick = OnBuyClick;
                    }
                    else if (curMount.petInfo.ConditionKVP.Key == 1)
                    {
                        mSprites["Diamond"].enabled = false;
                        mLabels["Diamond"].text = "";
                        mSprites["Buy"].enabled = false;
                        mSprites["RedBtn"].collider.enabled = true;
                        if (curMount.petInfo.OtherCondition)
                        {
                            UIEventListener.Get(mSprites["RedBtn"].gameObject).onClick = OnActiveClick;
                            mLabels["ActiveLimit1"].text = mLabels["ActiveLimit2"].text = "";
                            mSprites["RedBtn"].spriteName = "tip_btn_green";
                            mSprites["RedBtnTxt"].spriteName = "activeG";
                            mSprites["RedBtnTxt"].enabled = true;
                            mLabels["RedBtn"].text = "";

                        }
                        else
                        {
                            UIEventListener.Get(mSprites["RedBtn"].gameObject).onClick = OnPayClick;
                            mSprites["RedBtn"].spriteName = "red_btn";
                            mLabels["ActiveLimit1"].text = string.Format(TEXT.MESSAGE("NeedVIP"), curMount.petInfo.ConditionKVP.Value);
                            mLabels["ActiveLimit2"].text = "";
                            mSprites["RedBtnTxt"].spriteName = "activeR";
                            mSprites["RedBtnTxt"].enabled = true;
                            mLabels["RedBtn"].text = "";
                        }
                    }
                    else if (curMount.petInfo.ConditionKVP.Key == 2)
                    {
                        mSprites["Diamond"].enabled = false;
                        mLabels["Diamond"].text = "";
                        mSprites["Buy"].enabled = false;
                        mSprites["RedBtn"].collider.enabled = true;
                        UIEventListener.Get(mSprites["RedBtn"].gameObject).onClick = OnActiveClick;
                        if (curMount.petInfo.OtherCondition)
                        {
                            mSprites["RedBtnTxt"].spriteName = "activeG";
                            mSprites["RedBtnTxt"].enabled = true;
                            mLabels["RedBtn"].text = "";
                            mLabels["ActiveLimit1"].text = mLabels["ActiveLimit2"].text = "";
                            mSprites["RedBtn"].spriteName = "tip_btn_green";
                        }
                        else
                        {
                            mSprites["RedBtnTxt"].spriteName = "activeR";
                            mSprites["RedBtnTxt"].enabled = true;
                            mLabels["RedBtn"].text = "";
                            mSprites["RedBtn"].spriteName = "red_btn";
                            mLabels["ActiveLimit1"].text = TEXT.MESSAGE("NeedCampLeader");
                            mLabels["ActiveLimit2"].text = "";
                        }
                    }
                    else if (type == 100)//如果为100 则无法激活 需要通过其他方式激活 
                    {
                        mSprites["Diamond"].enabled = false;
                        mLabels["Diamond"].text = "";
                        mSprites["Buy"].enabled = false;
                        mSprites["RedBtn"].spriteName = "red_btn";
                        mSprites["RedBtn"].collider.enabled = true;
                        mSprites["RedBtnTxt"].spriteName = "activeR";
                        mSprites["RedBtnTxt"].enabled = true;
                        mLabels["RedBtn"].text = "";
                        UIEventListener.Get(mSprites["RedBtn"].gameObject).onClick = OnActiveClick;
                        mLabels["ActiveLimit1"].text = TEXT.MESSAGE("ActivityMount");
                    }
                    else
                    {
                        // Fallback: a key found in the welfare list shows a time-out label, and
                        // the button shows a message whose key is built from "HolidayMount" plus
                        // the condition key. A key not in the list leaves the button as it was set
                        // before.
                        List<int> list = CFG.GetWelfarePets();
                        if (list != null && list.Count > 0)
                        {
                            for (int i = 0; i < list.Count; i++)
                            {
                                if (curMount.petInfo.ConditionKVP.Key == list[i])
                                {
                                    mSprites["RedBtn"].spriteName = "red_btn";
                                    mSprites["RedBtn"].collider.enabled = true;
                                    mSprites["Diamond"].enabled = false;
                                    mSprites["RedBtnTxt"].enabled = false;
                                    mLabels["RedBtn"].text = TEXT.LABEL("HolidayMountTimeOut");
                                    mLabels["Diamond"].text = "";
                                    mSprites["Buy"].enabled = false;
                                    mLabels["ActiveLimit1"].text = "";
                                    UIEventListener.Get(mSprites["RedBtn"].gameObject).onClick = (GameObject go) =>
                                    {
                                        // The lambda reads curMount when clicked, not when
                                        // assigned; because each redraw replaces onClick, the two
                                        // still match.
                                        UI.FloatingBox(TEXT.MESSAGE("HolidayMount" + curMount.petInfo.ConditionKVP.Key), 100);
                                    };
                                    break;
                                }
                            }
                        }
                    }

                }
            }
            else
            {
                mSprites["Diamond"].enabled = false;
                mLabels["Diamond"].text = "";
                mSprites["Buy"].enabled = false;
                // With the level requirement unmet, the collider is disabled so the button can't
                // be clicked, and ActiveLimit1 shows the required level.
                mSprites["RedBtn"].collider.enabled = false;
                mSprites["RedBtn"].spriteName = "red_btn";
                mSprites["RedBtnTxt"].enabled = true;
                mSprites["RedBtnTxt"].spriteName = "activeR";
                mLabels["RedBtn"].text = "";
                mLabels["ActiveLimit1"].text = string.Format(TEXT.MESSAGE("MountLvLimit"), curMount.petInfo.LevelLimit);
                int type = curMount.petInfo.PetData.GetInt("ActivateType");
				int lovePet = DataListManager.inst.GetData("WeddingConfig",1).GetInt("LoversMount");
                // When ActivateType is above 0, ActiveLimit2 also names the secondary requirement,
                // so the player sees both the level and the activation condition.
                if (type > 0)
                {
                    if (curMount.petInfo.ConditionKVP.Key == 4)
                    {
                        mLabels["ActiveLimit2"].text = string.Format(TEXT.MESSAGE("NeedDiamondBuy"), curMount.petInfo.ConditionKVP.Value);
                    }
                    else if (curMount.petInfo.ConditionKVP.Key == 1)
                    {
                        mLabels["ActiveLimit2"].text = string.Format(TEXT.MESSAGE("NeedVIP"), curMount.petInfo.ConditionKVP.Value);
                    }
                    else if (curMount.petInfo.ConditionKVP.Key == 2)
                    {
                        mLabels["ActiveLimit2"].text = TEXT.MESSAGE("NeedCampLeader");
                    }
                    else if (curMount.petInfo.ConditionKVP.Key == 54002)
                    {
                        mLabels["ActiveLimit2"].text = string.Format(TEXT.MESSAGE("NeedDebris"), curMount.petInfo.ConditionKVP.Value, PLAYER.GetItemNum(54002));
                    }
                    else if (Singleton<GameManager>.inst.IsHolidayMount(curMount.petInfo.ConditionKVP.Key))
                    {
                        mLabels["ActiveLimit2"].text = string.Format(TEXT.MESSAGE("NeedHolidayMount"), curMount.petInfo.ConditionKVP.Value, PLAYER.GetItemNum(curMount.petInfo.ConditionKVP.Key));
                    }
                    else if(curMount.petInfo.ConditionKVP.Key == lovePet){
                        mLabels["ActiveLimit2"].text = TEXT.MESSAGE("LoversActivityMount");
                    }
                }

            }
			
        }
        mLabels["Name"].text = curMount.petInfo.Name;
        mLabels["Name"].color = curMount.petInfo.QualityColor;
        mSprites["Border"].spriteName = curMount.petInfo.QualityBorder;
        

        // Both properties are parsed into (property ID, value) pairs; mount stats fill Prop21 to
        // Prop24 and companion stats fill Prop11 to Prop13.
        List<KeyValuePair<int, int>> Mountlist = Util.Parse.ParseInt_Int(curMount.petInfo.PetData.GetString("MountNature"));
        List<KeyValuePair<int, int>> Companylist = Util.Parse.ParseInt_Int(curMount.petInfo.PetData.GetString("CompanyNature"));
        int index = 1;

        foreach (KeyValuePair<int, int> kvp in Mountlist)
        {
            // The fourth mount stat is shown as a percentage using integer division by 100. For
            // example, a value of 250 shows as "+2%".
            if (index == 4)
            {
                // The [RRGGBB]...[-] markers are NGUI colour tags inside the label text.
                mLabels["Prop2" + index].text = "[469E42]" + PLAYER.GetPropCNNameByID(Mountlist[index - 1].Key) + "[-][CFC340]         +" + Mountlist[index - 1].Value / 100 + "%";
            }
            else
            {
                mLabels["Prop2" + index].text = "[B39C91]" + PLAYER.GetPropCNNameByID(Mountlist[index - 1].Key) + "[-][CFC340]         +" + Mountlist[index - 1].Value;
            }

            index++;
        }
        // Clears the mount stat labels left after the last written one, up to Prop24, so a mount
        // with fewer stats doesn't show the previous mount's values.
        for (int i = index; i < 5; i++)
        {
            mLabels["Prop2" + i].text = "";
        }
        // The immunity line shows the sum of this mount's ImmuneTime and the shared ImmuneTimeExt,
        // and appears when either one is positive.
        if (curMount.petInfo.ImmuneTime > 0 || Share.PetInfo.ImmuneTimeExt() > 0)
        {
            mLabels["Prop25"].text = "[FC7C3C]" + TEXT.LABEL("MountImmune") + "[-][CFC340]       +" + (curMount.petInfo.ImmuneTime + Share.PetInfo.ImmuneTimeExt()) + TEXT.LABEL("Second");
        }
        else
        {
            mLabels["Prop25"].text = "";
        }

        index = 1;

        foreach (KeyValuePair<int, int> kvp in Companylist)
        {
            mLabels["Prop1" + index].text = "[B39C91]" + PLAYER.GetPropCNNameByID(Companylist[index - 1].Key) + "[-][CFC340]         +" + Companylist[index - 1].Value;
            index++;
        }
        // Clears the unused companion labels up to Prop13.
        for (int i = index; i < 4; i++)
        {
            mLabels["Prop1" + i].text = "";
        }

        // The upgrade dot is checked again after every redraw, as well as in OnOpen.
        RefreshRedDot();
    }

    public void OnActiveClick(GameObject go)
    {
        // Key 2 requires camp leadership; a leader passes straight on to activation.
        if (!CampManager.IsCampLeader)
        {
            if (curMount.petInfo.ConditionKVP.Key == 2)
            {
                UI.FloatingBox(TEXT.MESSAGE("NeedCampLeader"), 100);
                return;
            }
        }
        // A condition key of 100 shows the activity message and does not activate.
        if (curMount.petInfo.ConditionKVP.Key == 100)
        {
            UI.FloatingBox(TEXT.MESSAGE("ActivityMount"), 100);
            return;
        }
        // Activation is delegated to the pet info; this panel doesn't redraw itself here.
        curMount.petInfo.Activate();
        if (null != GuideDoneList.Done)
        {
            GuideDoneList.Done();
        }
    }
    public void OnBuyClick(GameObject go)
    {
        // OtherCondition decides between a purchase confirmation and a prompt that tells the
        // player how to get what is missing.
        if (curMount.petInfo.OtherCondition)
        {
            SOUND.PlaySound(SOUND_PATH.BtnClick6);
            string desc = string.Empty;
            // desc is the cost name placed into the BuyMount message; a key with no case and no
            // override stays empty.
            switch (curMount.petInfo.ConditionKVP.Key)
            {
                case 3:
                    desc = "%M001";
                    break;
                case 4:
                    desc = "%M002";
                    break;
                case 36:
                    desc = "%M005";
                    break;
                case 38:
                    desc = "%M007";
                    break;
                case 54002:
                    desc = TEXT.LABEL("MountStone");
                    break;
            }
            // Holiday and lovers mounts use the same MountStone label as key 54002.
            if (Singleton<GameManager>.inst.IsHolidayMount(curMount.petInfo.ConditionKVP.Key) ||
                curMount.petInfo.ConditionKVP.Key == DataListManager.inst.GetData("WeddingConfig", 1).GetInt("LoversMount"))
            {
                desc = TEXT.LABEL("MountStone");
            }
            string str = string.Format(TEXT.MESSAGE("BuyMount"), desc, curMount.petInfo.ConditionKVP.Value, curMount.petInfo.Name);
            // Activation waits for the confirmation: MsgBoxCallBack activates only when the player
            // answers yes.
            UI.MessageBoxInfo1(str, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", MsgBoxCallBack);
        }
        else
        {
            SOUND.PlaySound(SOUND_PATH.BtnClick6);
			int lovePet = DataListManager.inst.GetData("WeddingConfig",1).GetInt("LoversMount");
            if (curMount.petInfo.ConditionKVP.Key == 1)
            {
                UI.MessageBox_YesNo(TEXT.LABEL("VIPLevelNotEnough"), "MESSAGE_YES", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
            }
            else if (curMount.petInfo.ConditionKVP.Key == 4)
            {
                UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
            }
            else if (curMount.petInfo.ConditionKVP.Key == 3)
            {
                UI.MessageBox_YesNo(TEXT.LABEL("NOT_ENOUGH_GOLD"), "MESSAGE_YES", "MESSAGE_NO", UI.MsgBoxCallback, null);
            }
            else if (curMount.petInfo.ConditionKVP.Key == 36)
            {
                // Keys 36 and 38 open the material-source panel from shop entries 8 and 7;
                // prevPanel lets that panel refer back to this one.
                IShop shopInfo = PLAYER.Shoplist[8];
                Panel_GetMaterialNew getMatWin = UI.GetPanel<Panel_GetMaterialNew>();
                getMatWin.prevPanel = this;
                getMatWin.Init(shopInfo.CoinDropInfo);
                getMatWin.SetVisible(true, false);
            }
            else if (curMount.petInfo.ConditionKVP.Key == 38)
            {
                IShop shopInfo = PLAYER.Shoplist[7];
                Panel_GetMaterialNew getMatWin = UI.GetPanel<Panel_GetMaterialNew>();
                getMatWin.prevPanel = this;
                getMatWin.Init(shopInfo.CoinDropInfo);
                getMatWin.SetVisible(true, false);
            }else if(curMount.petInfo.ConditionKVP.Key == 54002){
                Panel_GetMaterialNew getMatWin = UI.GetPanel<Panel_GetMaterialNew>();
                getMatWin.prevPanel = this;
                // The item-based keys build drop info from the Card row whose ID is the condition
                // key.
                getMatWin.Init(new Share.CardInfo(DataListManager.inst.GetData("Card", 54002)).dropInfo);
                getMatWin.SetVisible(true, false);
            }
            else if (Singleton<GameManager>.inst.IsHolidayMount(curMount.petInfo.ConditionKVP.Key))
            {
                Panel_GetMaterialNew getMatWin = UI.GetPanel<Panel_GetMaterialNew>();
                getMatWin.prevPanel = this;
                getMatWin.Init(new Share.CardInfo(DataListManager.inst.GetData("Card", curMount.petInfo.ConditionKVP.Key)).dropInfo);
                getMatWin.SetVisible(true, false);
            }
			else if(curMount.petInfo.ConditionKVP.Key == lovePet){
				Panel_GetMaterialNew getMatWin = UI.GetPanel<Panel_GetMaterialNew>();
                getMatWin.prevPanel = this;
                getMatWin.Init(new Share.CardInfo(DataListManager.inst.GetData("Card", lovePet)).dropInfo);
                getMatWin.SetVisible(true, false);
			}
        }
    }

    /// <summary>
    /// Maps a condition key to the cost icon's sprite name; holiday and lovers mounts use their ID
    /// as the sprite name, and any other key returns an empty string.
    /// </summary>
    private string GetCoinSpriteName(int id)
    {
        switch (id)
        {
            case 3:
                return "gold";
            case 4:
                return "diamond";
            case 36:
                return "wonderland";
            case 38:
                return "camp";
            case 54002:
                return "54002";
            default:
                if (Singleton<GameManager>.inst.IsHolidayMount(id))
                {
                    return id.ToString();
                }
				int lovePet = DataListManager.inst.GetData("WeddingConfig",1).GetInt("LoversMount");
				if(id == lovePet){
					return lovePet.ToString();	
				}
                return string.Empty;
        }
        
    }

    private void MsgBoxCallBack(bool isYes)
    {
        if (isYes)
        {
			curMount.petInfo.Activate();
        }
    }

    /// <summary>
    /// Does something only when OtherCondition fails; it is wired only when the VIP hint is shown.
    /// </summary>
    public void OnPayClick(GameObject go)
    {
        if (!curMount.petInfo.OtherCondition)
        {
            UI.MessageBox_YesNo(TEXT.MESSAGE("VIPLevelNotEnough"), "MESSAGE_YES", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
        }
    }
	private void CreateCharacterPreview(Vector3 localPos, float scaleFactor)
	{
		// The previous model is removed at once, before the new one is parented under mainModel.
		DestroyImmediate(actorObj);
		
		// The equipment info is passed to MakePreviewCharacter along with the job ID, so the
		// preview uses the actor's current gear.
		int[] equipInfo = PLAYER.GetCharacterEquipInfo();
		
		actorObj = ZooUtil.MakePreviewCharacter(PLAYER.CurrentActorInfo.jobID, equipInfo, mainModel, true , true);
		
		actorObj.transform.localPosition = localPos;
		actorObj.transform.localScale = Vector3.one * scaleFactor;
		// Both preview methods use the same placement: y offset -209, scale 260 and a -30 degree
		// turn about Y.
		actorObj.transform.localRotation = Quaternion.Euler(new Vector3(0, -30, 0));
		
		// Removes the BoxCollider from the preview's root object, if it has one.
		DestroyImmediate(actorObj.GetComponent<BoxCollider>());

         // Preview effects start only if a MountEffect exists somewhere under the model.
         MountEffect mount = actorObj.GetComponentInChildren<MountEffect>();
         if (mount != null)
             mount.ShowPreviewEffect();
    }
	
	private void CreatePetPreview(Vector3 localPos, float scaleFactor)
	{
		DestroyImmediate(actorObj);
		
		// The pet preview is built from the selected mount's data name, not from the player's
		// character.
		actorObj = ZooUtil.MakePreviewPet(curMount.petInfo.PetData.Name, mainModel, true , true);
		actorObj.transform.localPosition = localPos;
		actorObj.transform.localScale = Vector3.one * scaleFactor;
		actorObj.transform.localRotation = Quaternion.Euler(new Vector3(0, -30, 0));
		
		DestroyImmediate(actorObj.GetComponent<BoxCollider>());
        MountEffect mount = actorObj.GetComponentInChildren<MountEffect>();
        if (mount != null)
            mount.ShowPreviewEffect();
	}

    public void OnDetailBtnClick(GameObject go)
    {
        // The help panel stays open until OnMaskClick hides it.
        detail.gameObject.SetActive(true);
        mLabels["DetailTitle"].text = TEXT.LABEL("MountHelpTitle");
        mLabels["Detail"].text = TEXT.LABEL("MountHelpContent");
    }
    public void OnMaskClick(GameObject go)
    {
        detail.gameObject.SetActive(false);
    }

    public void OnUpgradeClick(GameObject go)
    {
        // The same check 126 gates the red dot; on failure, the required level is read from Limit
        // row 126 for the message.
        bool verify = Verification.Verify(126, PLAYER.CurrentActor, null);
        Data data = DataListManager.inst.GetData("Limit", 126);
        if (verify)
        {
            Panel_MountLevel win = UI.GetPanel<Panel_MountLevel>();
            // The upgrade panel is given the selected mount's info before it is shown.
            win.petInfo = curMount.petInfo;
            win.SetVisible(true, false);
        }
        else
        {
            UI.FloatingBox(string.Format(TEXT.MESSAGE("MountLevelOpenLevel"), data.GetInt("level")), 100);
        }
    }

    public void OnGreenBtnClick(GameObject go)
    {
        // IsEquip 1 means a dismount request; otherwise a mount request is sent for the actor's
        // ID.
        if (curMount.petInfo.IsEquip == 1)
        {
            // Dismounting is refused outside town, and that refusal returns before the guide
            // callback.
            if (!Singleton<MapManager>.inst.IsTown())
            {
                UI.FloatingBox(TEXT.MESSAGE("CantDismount"), 100);
                return;
            }
            NET.GAME_REQ.Request_Mount(curMount.petInfo.ID, false, PLAYER.CurrentActor.Info.id);
        }
            
        else
            NET.GAME_REQ.Request_Mount(curMount.petInfo.ID, true, PLAYER.CurrentActor.Info.id);
        // The guide callback runs right after the request is sent, without waiting for the
        // server's reply.
        if (null != GuideDoneList.Done)
        {
            GuideDoneList.Done();
        }
    }

    public void OnCultureClick(GameObject go)
    {
        UI.FloatingBox(TEXT.MESSAGE("Function_Closed"), 100);
    }

    /// <summary>
    /// Must be called before the panel opens: OnOpen reads the ID through GetCurItem and clears it
    /// once the item is found.
    /// </summary>
    public void SetCurMount(int ID)
    {
        specificMountID = ID.ToString();
    }
}
