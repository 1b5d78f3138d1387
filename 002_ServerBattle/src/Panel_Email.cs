/*
 * Drives a two-tab mail panel: one tab lists mails from EmailManager.emailList and the other lists
 * claimable rewards from EmailManager.rewardList, both built as ListItem_Email rows in the same
 * grid. Setting CurItem records a mail's index, the Left/Right buttons move that index and request
 * the mail's detail, and DetailResult swaps the grid for a detail view sized to its text and
 * attachments. Claims go through EmailManager (Receive or GetAllReward) after a pack-capacity
 * check, and their success callbacks call Invalidate, whose OnInvalidate rebuilds whichever tab is
 * selected. Closing resets the tabs, clears the grid and empties emailList.
 */
using DataProperty;
using Message.Server.Game.Protocol.ZC;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Panel_Email : IPanel
{
    #region Panel自身变量
    private ListItem_Email curItem;
    /// <summary>
    /// The setter looks up the item's position with EmailManager.GetEmailIdx, so curIndex matches
    /// the list that Left/Right and DetailResult index into; it reads value.myInfo, so assigning
    /// null throws.
    /// </summary>
    public ListItem_Email CurItem
    {
        get
        {
            return curItem;
        }
        set
        {
            curItem = value;
            curIndex = EmailManager.GetEmailIdx(curItem.myInfo);
        }
    }

    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    Transform grid;
    Transform rewardRoot;
    Transform mailDetail;
    Transform tabGroup;
    Vector3 svOriginPos;
    /// <summary>
    /// Index into EmailManager.emailList of the mail shown in detail; the Left/Right handlers keep
    /// it within 0..Count-1 when they step past either end.
    /// </summary>
    private int curIndex=0;
    #endregion
    protected override void OnAwake()
    {
        UI.AddPanel(this);
        tabGroup = transform.Find("TabGroup");
        grid = transform.Find("ScrollView/grid");
        mailDetail = transform.Find("EmailDetail");
        rewardRoot = mailDetail.Find("ScrollView");
        // The detail node is briefly activated around the GetUIElement calls and then hidden, so
        // its widgets end up in mLabels and mSprites while the panel starts in list mode.
        mailDetail.gameObject.SetActive(true);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mailDetail.gameObject.SetActive(false);
        // Saved so that Init and InitWuZi can put the scroll view back at the top each time they
        // rebuild the grid.
        svOriginPos = grid.parent.localPosition;
        //关闭窗口
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
        UIEventListener.Get(mSprites["FuncBtn"].gameObject).onClick = OnFuncBtnClick;
        UIEventListener.Get(mSprites["DetailMask"].gameObject).onClick = OnMaskBtnClick;
        UIEventListener.Get(mSprites["GetAllBtn"].gameObject).onClick = OnGetAllBtnClick;
        UIEventListener.Get(mSprites["Left"].gameObject).onClick = OnLeftClick;
        UIEventListener.Get(mSprites["Right"].gameObject).onClick = OnRightClick;
        UIEventListener.Get(mSprites["BindWXBtn"].gameObject).onClick = OnBindWXClick;
    }
    /// <summary>
    /// 左键
    /// </summary>
    /// <param name="go"></param>
    void OnLeftClick(GameObject go)
    {
        // At the first mail the decrement gives -1, so the index is put back to 0 and a message
        // shows instead of a detail request.
        curIndex -= 1;
        if (curIndex < 0)
        {
            curIndex = 0;
            UI.FloatingBox(TEXT.MESSAGE("FirstEmail"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
        else
        {
            // The wait indicator is released in DetailResult when the reply arrives.
            UI.Wait();
            EmailManager.emailList[curIndex].GetDetail(DetailResult);
        }
    }
    /// <summary>
    /// 右键
    /// </summary>
    /// <param name="go"></param>
    void OnRightClick(GameObject go)
    {
        curIndex += 1;
        // With 5 mails, stepping right from index 4 gives 5, which equals Count, so the index
        // returns to 4 and the last-mail message shows.
        if (curIndex == EmailManager.emailList.Count)
        {
            curIndex = EmailManager.emailList.Count - 1;
            UI.FloatingBox(TEXT.MESSAGE("LastEmail"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
        else
        {
            UI.Wait();
            EmailManager.emailList[curIndex].GetDetail(DetailResult);
        }
    }


    #region 邮件公告
    /// <summary>
    /// 点击邮件公告后触发
    /// </summary>
    public void ShowGongGao()
    {
        // The handler runs for both the select and deselect of the tab; the sprite is hidden while
        // selected and only the select case loads data.
        mSprites["Tab1"].enabled = !UIToggle.current.value;
        if (UIToggle.current.value)
        {
            // Init first draws an empty list with a count of 0; OpenResult calls Init again once
            // EmailManager.Open has answered.
            if (EmailManager.emailList.Count == 0)
            {
                //创建邮件列表
                Init();
            }
            EmailManager.Open(OpenResult);
        }
    }
    #endregion
    #region 物资领取
    /// <summary>
    /// 点击物资领取触发
    /// </summary>
    public void ShowWuZi()
    {
        mSprites["Tab2"].enabled = !UIToggle.current.value;
        if (UIToggle.current.value)
        {
            InitWuZi();
        }
    }

    /// <summary>
    /// Same rebuild as Init but from rewardList, with the reward description and the claim-all
    /// button shown.
    /// </summary>
    void InitWuZi()
    {
        ClearGrid(grid);
        grid.parent.localPosition = svOriginPos;
        grid.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        mLabels["MailCnt"].text = EmailManager.rewardList.Count.ToString();
        mLabels["MailDesc"].text = TEXT.LABEL(5101);
        mSprites["GetAllBtn"].gameObject.SetActive(true);
        foreach (IEmail rward in EmailManager.rewardList)
        {
            ListItem_Email item = UI.CreateListItem<ListItem_Email>(grid, Vector3.zero);
            item.Init(this, rward);
        }
        grid.GetComponent<UIGrid>().Reposition();
    }

    void OnGetAllBtnClick(GameObject go)
    {
        // Claiming is refused once the pack already holds PackCntMax items.
        if (PLAYER.GetPackgeItemCnt() >= PLAYER.PackCntMax)
        {
            //包裹已满
            UI.FloatingBox(TEXT.MESSAGE("PackFullMap"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
        }
        else
        {
            EmailManager.GetAllReward(OnGetAllReward);
        }
    }

    /// <summary>
    /// Invalidate rebuilds the selected tab and refreshes the tab red dots through OnInvalidate.
    /// </summary>
    public void OnGetAllReward(PKS_ZC_UPDATE_EMAILITEMS msg)
    {
        UI.TradeCompleteBox(TRADE_TYPE.BoxGetSuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.BuySuccess);
        Invalidate();
    }
    #endregion

    /// <summary>
    /// 关闭窗口
    /// </summary>
    /// <param name="go"></param>
    void OnCloseClick(GameObject go)
    {
        // optionCanBeNone is lifted only while each toggle is switched off, since a grouped toggle
        // otherwise keeps at least one option on; the panel then closes with no tab selected.
        UIToggle[] toggles = tabGroup.GetComponentsInChildren<UIToggle>();
        foreach (UIToggle toggle in toggles)
        {
            toggle.optionCanBeNone = true;
            toggle.value = false;
            toggle.optionCanBeNone = false;
        }
        
        SetVisible(false);
        ClearGrid(grid);
        // The red-dot check runs before emailList and the unread counter are reset.
        EmailManager.CheckRedDot();
        EmailManager.emailList.Clear();
        EmailManager.isEmailRedCnt = 0;
    }
    /// <summary>
    /// 详情模式->关闭详情返回列表模式
    /// </summary>
    /// <param name="go"></param>
    void OnMaskBtnClick(GameObject go)
    {
        // Returns to list mode: hides the detail, destroys its reward rows, then clears emailList
        // and reopens so the list is reloaded; Init shows an empty list until OpenResult arrives.
        mailDetail.gameObject.SetActive(false);
        Transform resGrid = mailDetail.Find("ResGrid");
        Transform itemGrid = mailDetail.Find("ItemGrid");
        ClearGrid(resGrid);
        ClearGrid(itemGrid);
        grid.gameObject.SetActive(true);

        EmailManager.emailList.Clear();
        Init();
        EmailManager.Open(OpenResult);
    }
    /// <summary>
    /// 详情模式->领取
    /// </summary>
    /// <param name="go"></param>
    void OnFuncBtnClick(GameObject go)
    {
        if (EmailManager.curEmail != null)
        {
            // Type 0 mails carry no attachments (DetailResult shows a close button for them), so
            // the button just goes back to the list; other types are claimed after the pack check.
            if (EmailManager.curEmail.Type == 0)
            {
                OnMaskBtnClick(null);
            }
            else
            {
                if (PLAYER.GetPackgeItemCnt() >= PLAYER.PackCntMax)
                {
                    //包裹已满
                    UI.FloatingBox(TEXT.MESSAGE("PackFullMap"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
                    // Returning here skips showing the grid, so the detail view stays up when the
                    // pack is full.
                    return;
                }
                else
                {
                    EmailManager.curEmail.Receive(ReceiveResult);
                }
            }
        }

        // Also runs when curEmail is null and right after Receive is sent, before its reply.
        grid.gameObject.SetActive(true);
    }

    public void ReceiveResult(PKS_ZC_ATTACHMENT_PICKUP msg)
    {
        // Only a successful pickup is handled; any other result leaves the detail view as it is.
        if (msg.Result == PKS_ZC_ATTACHMENT_PICKUP.Results.RES_SUCC)
        {
            UI.TradeCompleteBox(TRADE_TYPE.BoxGetSuccess, 100, COLOR.LightGreenColor, "img_01", SOUND_PATH.BuySuccess);
            Invalidate();
            OnMaskBtnClick(null);
        }
    }

    /// <summary>
    /// Coroutine that shows one floating message per rewarded resource, then one per item, one
    /// second apart; isAll takes the totals from EmailManager instead of the current mail.
    /// </summary>
    IEnumerator DoMsg(bool isAll)
    {
        Dictionary<int, int> resRewardDic = isAll ? EmailManager.resRewardDic : EmailManager.curEmail.ResRewardDic;
        Dictionary<int, int> itemRewardDic = isAll ? EmailManager.itemRewardDic : EmailManager.curEmail.ItemRewardDic;
        
        foreach (var child in resRewardDic)
        {
            string msg = string.Format(TEXT.MESSAGE("GetCoin"), child.Value, GetResName(child.Key));
            // Depth two above the list's panel draws the message over the list.
            UI.FloatingBox(msg, grid.parent.GetComponent<UIPanel>().depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
            yield return new WaitForSeconds(1);
        }
        foreach (var child in itemRewardDic)
        {
            // Item names come from the "Card" table, looked up by the reward's item id.
            Data data = DataListManager.inst.GetData("Card", child.Key);
            string msg = string.Format(TEXT.MESSAGE("GetCoin"), child.Value, data.GetString("ItemName"));
            UI.FloatingBox(msg, grid.parent.GetComponent<UIPanel>().depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Maps a RES_TYPE id to its localised currency label; an id not listed returns an empty
    /// string.
    /// </summary>
    private string GetResName(int id)
    {
        string resName = string.Empty;
        switch (id)
        {
            case (int)RES_TYPE.Gold:
                resName = TEXT.LABEL("Coin1");
                break;
            case (int)RES_TYPE.Diam:
                resName = TEXT.LABEL("Coin2");
                break;
            case (int)RES_TYPE.Honour:
                resName = TEXT.LABEL("Coin3");
                break;
            case (int)RES_TYPE.Coupons:
                resName = TEXT.LABEL("Coin4");
                break;
            case (int)RES_TYPE.CopyPoints:
                resName = TEXT.LABEL("Coin5");
                break;
            case (int)RES_TYPE.CoupleCard:
                resName = TEXT.LABEL("Coin6");
                break;
            case (int)RES_TYPE.ArenaCoin:
                resName = TEXT.LABEL("Coin7");
                break;
        }
        return resName;
    }

    private void ClearGrid(Transform curGrid)
    {
        // Child 0 is removed until none remain; DestroyImmediate is needed because Destroy would
        // leave the child counted until the frame ends, and this loop would never finish.
        while (curGrid.childCount > 0)
        {
            DestroyImmediate(curGrid.GetChild(0).gameObject);
        }
    }

    protected override void OnInvalidate()
    {
        // The first child of TabGroup is the mail tab; its toggle decides which list is rebuilt.
        if (tabGroup.GetChild(0).GetComponent<UIToggle>().value)
        {
            Init();
        }
        else
        {
            InitWuZi();
        }

        UpdateTabRed();
    }

    protected override void OnOpen()
    {
        // The mail tab is selected on every open, and the red dots are refreshed from
        // EmailManager's counters.
        tabGroup.GetChild(0).GetComponent<UIToggle>().value = true;
        UpdateTabRed();
    }

    /// <summary>
    /// Reply to EmailManager.Open; rebuilds the list from the now-filled emailList.
    /// </summary>
    private void OpenResult(PKS_ZC_EMAIL_OPENE_BOX msg)
    {
        Init();
    }

    /// <summary>
    /// 初始化邮箱列表界面数据
    /// </summary>
    void Init()
    {
        ClearGrid(grid);
        grid.parent.localPosition = svOriginPos;
        grid.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        mLabels["MailCnt"].text = EmailManager.emailList.Count.ToString();
        mLabels["MailDesc"].text = TEXT.LABEL(5100);
        // The claim-all button belongs to the rewards tab only.
        mSprites["GetAllBtn"].gameObject.SetActive(false);
        foreach (IEmail email in EmailManager.emailList)
        {
            ListItem_Email item = UI.CreateListItem<ListItem_Email>(grid, Vector3.zero);
            item.Init(this, email);
        }
        grid.GetComponent<UIGrid>().Reposition();
    }

    void UpdateTabRed()
    {
        // Tab 1 carries the unread-mail dot and tab 2 the unclaimed-reward dot.
        if (EmailManager.isEmailRedCnt > 0)
        {
            SetTabRed(1, true);
        }
        else
        {
            SetTabRed(1, false);
        }

        if (EmailManager.isRewardRedCnt > 0)
        {
            SetTabRed(2, true);
        }
        else
        {
            SetTabRed(2, false);
        }
    }

    public void SetTabRed(int index, bool enable)
    {
        // Builds the child path from the index, e.g. 2 gives "TabGroup/Tab2/red".
        transform.Find("TabGroup/Tab" + index + "/red").GetComponent<UISprite>().enabled = enable;
    }
    /// <summary>
    /// 单个邮件内容获取回调
    /// </summary>
    /// <param name="msg"></param>
    public void DetailResult(PKS_ZC_EMAIL_READ msg)
    {
        UI.ReleaseWait();
        // The bind button is shown only for a mail whose title equals this fixed string.
        if (EmailManager.emailList[curIndex].Title == "微信绑定认证")
        {
            mSprites["BindWXBtn"].enabled = true;
        }
        else
        {
            mSprites["BindWXBtn"].enabled = false;
        }
        grid.gameObject.SetActive(false);
        mailDetail.gameObject.SetActive(true);
        mLabels["TitleText"].text = EmailManager.emailList[curIndex].Title;
        mLabels["Detail"].text = EmailManager.emailList[curIndex].Detail;

        // The background is the detail text's height plus an 8-unit margin, e.g. text bounds 120
        // high give 128.
        int height = 8;
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(mLabels["Detail"].transform);
        mSprites["SVBg"].height = (int)b.size.y + height;

        Transform resGrid = mailDetail.Find("ResGrid");
        Transform itemGrid = mailDetail.Find("ItemGrid");
        ClearGrid(resGrid);
        ClearGrid(itemGrid);
        if (EmailManager.emailList[curIndex].Type == 0)
        {
            mSprites["FuncText"].spriteName = "btnClose";
            mLabels["RewardTitle"].enabled = false;
            mSprites["EmailItembg"].gameObject.SetActive(false);
        }
        else
        {
            // Adds the reward title's height, then 30 plus one cell per resource row if there are
            // resources, then one cell for items; e.g. title 24 and two resource rows with
            // cellHeight 40 give 24+30+80=134, and items raise it to 174.
            int totalHeight = 0;
            mLabels["RewardTitle"].enabled = true;
            mLabels["RewardTitle"].text = TEXT.LABEL("EmailReward");
            totalHeight += mLabels["RewardTitle"].height;
            if (EmailManager.emailList[curIndex].ResRewardDic.Count > 0)
            {
                totalHeight += 30;
                foreach (var child in EmailManager.emailList[curIndex].ResRewardDic)
                {
                    ListItem_EmailReward item = UI.CreateListItem<ListItem_EmailReward>(resGrid, Vector3.zero);
                    item.Init((int)ATTACH_TYPE.Resource, child.Key, child.Value);
                }
                resGrid.GetComponent<UIGrid>().Reposition();
                // Each resource entry is one child row, so the rows' height is childCount times
                // cellHeight.
                totalHeight += (int)resGrid.GetComponent<UIGrid>().cellHeight * resGrid.childCount;
                if(!mSprites["EmailItembg"].gameObject.activeSelf)
                {
                    mSprites["EmailItembg"].gameObject.SetActive(true);
                }
                
                
            }
            if (EmailManager.emailList[curIndex].ItemRewardDic.Count > 0)
            {
                foreach (var child in EmailManager.emailList[curIndex].ItemRewardDic)
                {
                    ListItem_EmailReward item = UI.CreateListItem<ListItem_EmailReward>(itemGrid, Vector3.zero);
                    item.Init((int)ATTACH_TYPE.Item, child.Key, child.Value);
                }
                itemGrid.GetComponent<UIGrid>().Reposition();
                // Only one cell height is added however many item entries there are.
                totalHeight += (int)itemGrid.GetComponent<UIGrid>().cellHeight;
                if (!mSprites["EmailItembg"].gameObject.activeSelf)
                {
                    mSprites["EmailItembg"].gameObject.SetActive(true);
                }
            }
            mSprites["FuncText"].spriteName = "get_title";
            // The attachment height is added onto the text-based height set earlier.
            mSprites["SVBg"].height += totalHeight;
        }
    }
    public void OnBindWXClick(GameObject go)
    {
        StartCoroutine(DoBindWX());
    }

    IEnumerator DoBindWX()
    {
        Data data = DataListManager.inst.GetData("ConstConfig", 1);
        // Every '|' in the configured template becomes '&' before the four values fill
        // placeholders {0} to {3}.
        string url = data.GetString("WXBindURL").Replace("|","&");
        string gameId = "GAME_ID_PLACEHOLDER";
        // Role id is the server's RealID followed by the uid as text, e.g. 12 and 3456 give
        // "123456".
        string roleId = ServerManager.Instance.CurServer.RealID + "" + PLAYER.CurrentActorInfo.uid;
        string serverId = ServerManager.Instance.CurServer.RealID.ToString();
        string roleName = PLAYER.CurrentActorInfo.name;

        url = string.Format(url, gameId, roleId, serverId, roleName);
        WWW www = new WWW(url);
        yield return www;
        // Nothing is shown when the request fails.
        if (string.IsNullOrEmpty(www.error))
        {
            // Keeps the text after the first ':' and strips quotes, e.g. a reply {"k":"1"} becomes
            // 1}, which is matched below.
            string result = www.text.Split(':')[1];
            result = result.Replace("\"", string.Empty);
            // 0} is success and also notifies the game server, 1} means already bound, -1} means
            // failure; any other reply shows nothing.
            if ("0}" == result)
            {
                //绑定成功
                UI.FloatingBox(TEXT.MESSAGE("BindSuccess"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
                NET.GAME_REQ.Request_BindLanretixWeChat();
            }
            else if ("1}" == result)
            {
                //已绑定
                UI.FloatingBox(TEXT.MESSAGE("AlreadyBind"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
            else if ("-1}" == result)
            {
                //绑定失败
                UI.FloatingBox(TEXT.MESSAGE("BindFail"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
        }
    }
}
