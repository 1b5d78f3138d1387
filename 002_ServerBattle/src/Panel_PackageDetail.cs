/*
 * Shows a detail popup for one inventory item and a sliding quantity sub-panel for selling or
 * using part of its stack. InitDetail fills the card from mItem and picks an action button layout
 * through SetBtn. The choice rests on the item's Type, its cost and saletype, and, for Type 1
 * items, the linked quest's state in PLAYER.fashionQuestList. Buttons send equip, unequip, use or
 * quest-complete requests, or hand off to Panel_EquipCombine. The quantity sub-panel keeps its
 * count in sellNum, and InitSell redraws it and rebinds its confirm button according to isUse.
 * OnAwake must have cached the element dictionaries before InitDetail or InitSell runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Panel_PackageDetail : IPanel {

    /// <summary>
    /// Child labels and sprites keyed by string; every lookup below uses the Dictionary indexer, so
    /// a key absent from the prefab throws KeyNotFoundException.
    /// </summary>
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    /// <summary>
    /// mDetail is the info card, mSell the quantity sub-panel (the "Sell" sprite's transform), and
    /// mMissionDes the parent of the mission label, toggled as one block.
    /// </summary>
    Transform mDetail, mSell, mMissionDes;   
    /// <summary>
    /// The item on display; InitDetail keeps this value when called with null, so a refresh can
    /// pass nothing.
    /// </summary>
    public Share.CardInfo mItem;
    /// <summary>
    /// Chooses whether the quantity sub-panel uses (true) or sells (false); OnClickSell and
    /// OnClickUse set it before InitSell reads it.
    /// </summary>
    public bool isUse = false;
	/// <summary>
	/// Static, so one callback slot is shared by every instance of this panel; Done runs when an
	/// item is used straight away from OnClickUse.
	/// </summary>
	public static GuideCallBackWrapper	GuideDoneList	=  new GuideCallBackWrapper();
    /// <summary>
    /// Count picked in the quantity sub-panel; reset to 1 each time the sub-panel opens.
    /// </summary>
    int sellNum;

    /// <summary>
    /// Wires the mask and quantity buttons once here; the action buttons are rebound on every
    /// InitDetail through SetBtn.
    /// </summary>
    protected override void OnAwake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mDetail = transform.Find("Detail");
        mSell = mSprites["Sell"].transform;
        mMissionDes = mLabels["MissionDes"].transform.parent;
        // Both stay hidden until InitDetail or OnClickSell/OnClickUse shows them.
        mDetail.gameObject.SetActive(false);
        mSell.gameObject.SetActive(false);
     
        UIEventListener mask = UIEventListener.Get(mSprites["MaskDetail"].gameObject);
        mask.onClick = OnClickMask;
        UIEventListener Reduce = UIEventListener.Get(mSprites["Reduce"].gameObject);
        Reduce.onClick = OnClickReduce;
        UIEventListener Add = UIEventListener.Get(mSprites["Add"].gameObject);
        Add.onClick = OnClickAdd;
        UIEventListener MaxBtn = UIEventListener.Get(mSprites["MaxBtn"].gameObject);
        MaxBtn.onClick = OnClickMax;        
    }

    public void InitDetail(Share.CardInfo m = null)
    {
        if (m != null)
        {
            mItem = m;
        }
        mDetail.gameObject.SetActive(true);
        mLabels["Name"].text = mItem.Name;
        mLabels["Num"].text = string.Format(TEXT.MESSAGE("HaveNum"), mItem.pileNum);
        UI.UpdateItemIconSprite(mSprites["IconDetail"], mItem.AtlasName, mItem.IconName);
        // Type 2 items with ItemType 3 get the piece frame and background; all others get the
        // plain edge sprites.
        if (mItem.Type == 2 && mItem.ItemType == 3)
        {
            UI.UpdateItemIconSprite(mSprites["IconEdge"], mItem.AtlasName, "edge_piece");
            UI.UpdateItemIconSprite(mSprites["IconBg"], mItem.AtlasName, "edge_piece_bg");
        }
        else
        {
            UI.UpdateItemIconSprite(mSprites["IconEdge"], mItem.AtlasName, "edge");
            UI.UpdateItemIconSprite(mSprites["IconBg"], mItem.AtlasName, "edge_bg");
        }
        UI.UpdateItemIconSprite(mSprites["IconDetail"], mItem.AtlasName, mItem.IconName);
        mLabels["Des"].text = mItem.ItemDescription;
        // Type 1 items show the linked quest's objective and progress in place of the special
        // description.
        if (mItem.Type == 1)
        {
            mLabels["SpeDes"].enabled = false;
            mMissionDes.gameObject.SetActive(true);
            mLabels["MissionReqVal"].text = GetQuestContent();
            GetQuestStatus(mLabels["MissionStatusVal"]);
        }
        else
        {
            mLabels["SpeDes"].enabled = true;
            mLabels["SpeDes"].text = mItem.specDescription;
            mMissionDes.gameObject.SetActive(false);
        }
        // Items with no sale price (cost 0 or -7, or saletype -7) hide the coin row and show a
        // single action button through layout 3 or the reward button through layout 5. Types other
        // than 1, 2, 5 and 6 call no SetBtn here.
        if (mItem.cost == 0 || mItem.cost == -7 || mItem.saletype == -7)
        {
            mSprites["Coin"].gameObject.SetActive(false);
            if (mItem.Type == 1)
            {
                // A completed linked quest takes priority: the only button becomes claim-reward,
                // ahead of equip or unequip.
                if (GetQuestRes())
                {
                    SetBtn(5, TEXT.LABEL("AbtainReward"), -99);
                }
                else if (!mItem.IsEquipped)
                {
                    SetBtn(3, TEXT.LABEL("PackBtn1"), 1);
                }
                else
                {
                    SetBtn(3, TEXT.LABEL("PackBtn4"), 4);
                }
            }
            else if (mItem.Type == 6)
            {
                SetBtn(3, TEXT.LABEL("PackBtn2"), 2);
            }
            else if (mItem.Type == 2)
            {
                SetBtn(3, TEXT.LABEL("PackBtn3"), 3);
            }
            else if (mItem.Type == 5)
            {
                SetBtn(3, TEXT.LABEL("PackBtn2"), 2);
            }
        }
        else
        {
            mSprites["Coin"].gameObject.SetActive(true);
            if( mItem.saletype != -7 )
            {
                 // Price text joins the cost with the "describe" field of the Currencies row whose
                 // ID is saletype.
                 mLabels["CoinNumDetail"].text = string.Format(TEXT.MESSAGE("SellCoin"), mItem.cost, DataProperty.DataListManager.inst.GetData("Currencies",mItem.saletype).GetString("describe"));
            }
            else
            {
                mSprites["Coin"].gameObject.SetActive(false);
            }
                        
            // Type 3 items with an ItemType other than 2 or 3 get sell only (layout 2). Type 3
            // items with ItemType 2 or 3 fall through to the later Type 3 branch and get sell plus
            // combine.
            if (mItem.Type == 3 && mItem.ItemType != 3 && mItem.ItemType != 2)
            {
                SetBtn(2, string.Empty);
            }
            else if (mItem.Type == 1)
            {
                if (!mItem.IsEquipped)
                {
                    SetBtn(1, TEXT.LABEL("PackBtn1"), 1);
                }
                else
                {
                    SetBtn(1, TEXT.LABEL("PackBtn4"), 4);                   
                }                   
                    
            }
            else if (mItem.Type == 2)
            {
                SetBtn(1, TEXT.LABEL("PackBtn2"), 2);
            }
            else if (mItem.Type == 3)
            {
                SetBtn(1, TEXT.LABEL("PackBtn3"), 3);
            }
            else if (mItem.Type == 4)
            {
                SetBtn(1, TEXT.LABEL("PackBtn2"), 2);
            }
        }       
    }

    /// <summary>
    /// Clicking the backdrop closes the whole panel at once.
    /// </summary>
    public void OnClickMask(GameObject go)
    {
        SetVisible(false, false, false);
    }

    /// <summary>
    /// Slides the sub-panel back over 0.1 seconds and then hides the panel; backSell runs alongside
    /// the wait in slow.
    /// </summary>
    public void OnSlowClose()
    {       
        StartCoroutine(slow(0.1f));
    }

    IEnumerator slow(float time)
    {
        StartCoroutine(backSell(time));
        yield return new WaitForSeconds(time);
        SetVisible(false, false, false);
    }

    /// <summary>
    /// Tweens the card and sub-panel to their resting positions and, once time has passed, hides
    /// the sub-panel and turns the mask collider back on. OnOpen passes 0 so this reset happens as
    /// soon as the coroutine resumes.
    /// </summary>
    IEnumerator backSell(float time)
    {
        TweenPosition.Begin(mDetail.gameObject, time, new Vector2(-4.921f, 18.26f));
        TweenPosition.Begin(mSell.gameObject, time, new Vector2(-186, 93));
        yield return new WaitForSeconds(time);
        mSell.gameObject.SetActive(false);        
        mSprites["MaskDetail"].GetComponent<BoxCollider>().enabled = true;
    }

    int GetRelationQuestID()
    {
        return mItem.questID;
    }

    /// <summary>
    /// Returns an empty string when no quest is linked (questID 0 or below); otherwise returns the
    /// quest table's caption_objective.
    /// </summary>
    string GetQuestContent()
    {
        if (mItem.questID <= 0)
        {
            return string.Empty;
        }
        DataProperty.Data questData = DataProperty.DataListManager.inst.GetData("Quest", mItem.questID);
        return questData.GetString("caption_objective");
    }
    /// <summary>
    /// True only when an entry with the same quest ID is marked complete; a missing entry gives
    /// false.
    /// </summary>
    bool GetQuestRes()
    {
        bool questresule = false;
        foreach (Message.Server.Game.Protocol.ZC.PKS_ZC_QUEST item in PLAYER.fashionQuestList)
        {
            if (mItem.questID == item.quest_id &&
                item.is_complete)
            {
                questresule = true;
                break;
            }
        }
        return questresule;
    }
    /// <summary>
    /// Returns the first entry matching mItem.questID, or null when the list holds none.
    /// </summary>
    Message.Server.Game.Protocol.ZC.PKS_ZC_QUEST GetCurQuest()
    {
        Message.Server.Game.Protocol.ZC.PKS_ZC_QUEST quest = null;
        foreach (Message.Server.Game.Protocol.ZC.PKS_ZC_QUEST item in PLAYER.fashionQuestList)
        {
            if (mItem.questID == item.quest_id)
            {
                quest = item;
                break;
            }
        }
        return quest;
    }
    /// <summary>
    /// A quest absent from the list is shown as finished, the same as a completed one.
    /// </summary>
    void GetQuestStatus(UILabel label)
    {
        Message.Server.Game.Protocol.ZC.PKS_ZC_QUEST quest = GetCurQuest();
        if (quest == null)
        {
            label.color = COLOR.LightGreenColor;
            label.text = TEXT.LABEL("MissionFinish");
            return;
        }
        if (quest.is_complete)
        {
            label.color = COLOR.LightGreenColor;
            label.text = TEXT.LABEL("MissionFinish");
        }
        else
        {
            DataProperty.Data questData = DataProperty.DataListManager.inst.GetData("Quest", quest.quest_id);
            string task1 = questData.GetString("prog_type1");
            // Countable goals show progress as complete_count/prog_arg1, for example 3/10 with the
            // 3 in red. LEVEL and JOB goals only show the not-finished text.
            if (task1 != "LEVEL" && task1 != "JOB")
            {
                label.color = Color.white;
                label.text = COLOR.NSkillInventoryRed + quest.complete_count + COLOR.NEnd +
                    "/" + COLOR.NPackageDetailNormal + questData.GetInt("prog_arg1") + COLOR.NEnd;
            }
            else
            {
                label.color = Color.white;
                label.text = COLOR.NSkillInventoryRed + TEXT.LABEL("MissionNotFinish") + COLOR.NEnd;
            }
        }
    }
    /// <summary>
    /// 出售 使用（特殊道具）
    /// </summary>
    void SetBtn(int num, string type = "", int s = -99)
    {
        // num picks the layout: 1 shows Btn1 (sell) and writes type on Btn2's label, 2 shows only
        // Btn3 (sell), 3 shows only Btn4 and 5 shows only Btn5 (reward). s picks the action
        // handler: 1 equip, 2 use, 3 combine, 4 unequip. Any other s or an empty type leaves the
        // earlier handler in place.
        switch (num)
        {
            case 1:
                mSprites["Btn1"].gameObject.SetActive(true);
                mSprites["Btn3"].gameObject.SetActive(false);
                mSprites["Btn4"].gameObject.SetActive(false);
                mSprites["Btn5"].gameObject.SetActive(false);
                // Assigning onClick replaces the listener's delegate rather than adding to it, so
                // rebinding on every InitDetail does not stack handlers.
                UIEventListener btn1 = UIEventListener.Get(mSprites["Btn1"].gameObject);
			    btn1.onClick = OnClickSell;
                if (type != string.Empty)
                {
                    mLabels["Btn2"].text = type;
                    if (s == 1)
                    {
                        UIEventListener btn2 = UIEventListener.Get(mSprites["Btn2"].gameObject);
                        btn2.onClick = OnClickDress;
                    }
                    else if (s == 4)
                    {
                        UIEventListener btn2 = UIEventListener.Get(mSprites["Btn2"].gameObject);
                        btn2.onClick = OnClickUniDress;
                    }
                    else if (s == 3)
                    {
                        UIEventListener btn2 = UIEventListener.Get(mSprites["Btn2"].gameObject);
                        btn2.onClick = OnClickCombine;
                    }
                    else if (s == 2)
                    {
                        UIEventListener btn2 = UIEventListener.Get(mSprites["Btn2"].gameObject);
                        btn2.onClick = OnClickUse;
                    }
                }
                break;
            case 2:
                mSprites["Btn1"].gameObject.SetActive(false);
                mSprites["Btn3"].gameObject.SetActive(true);
                mSprites["Btn4"].gameObject.SetActive(false);
                mSprites["Btn5"].gameObject.SetActive(false);
                UIEventListener sin = UIEventListener.Get(mSprites["Btn3"].gameObject);
                sin.onClick = OnClickSell;
                break;
            case 3:
                mSprites["Btn1"].gameObject.SetActive(false);
                mSprites["Btn3"].gameObject.SetActive(false);
                mSprites["Btn4"].gameObject.SetActive(true);
                mSprites["Btn5"].gameObject.SetActive(false);
                if (type != string.Empty)
                {
                    mLabels["Btn4"].text = type;
                    if (s == 1)
                    {
                        UIEventListener btn2 = UIEventListener.Get(mSprites["Btn4"].gameObject);
                        btn2.onClick = OnClickDress;
                    }
                    else if (s == 4)
                    {
                        UIEventListener btn2 = UIEventListener.Get(mSprites["Btn4"].gameObject);
                        btn2.onClick = OnClickUniDress;
                    }
                    else if (s == 3)
                    {
                        UIEventListener btn2 = UIEventListener.Get(mSprites["Btn4"].gameObject);
                        btn2.onClick = OnClickCombine;
                    }
                    else if (s == 2)
                    {
                        UIEventListener btn2 = UIEventListener.Get(mSprites["Btn4"].gameObject);
                        btn2.onClick = OnClickUse;
                    }
                }
                break;
            case 5:
                mSprites["Btn1"].gameObject.SetActive(false);
                mSprites["Btn3"].gameObject.SetActive(false);
                mSprites["Btn4"].gameObject.SetActive(false);
                mSprites["Btn5"].gameObject.SetActive(true);
                UIEventListener finish = UIEventListener.Get(mSprites["Btn5"].gameObject);
                finish.onClick = OnClickAbtainReward;
                break;
        }
    }

    /// <summary>
    /// Sends QuestComplete only when the quest is found, but shows the wait indicator and closes
    /// the panel either way.
    /// </summary>
    void OnClickAbtainReward(GameObject go)
    {
        Message.Server.Game.Protocol.ZC.PKS_ZC_QUEST quest = GetCurQuest();
        if (quest != null)
        {
            NET.GAME_REQ.QuestComplete(quest.quest_id);
        }
        UI.Wait(true);
        SetVisible(false, false, false);
    }
    
    /// <summary>
    /// Slides the card left and the sub-panel in over 0.2 seconds, then draws the sub-panel in sell
    /// mode with a count of 1.
    /// </summary>
    void OnClickSell(GameObject go)
    {
        isUse = false;
        mSell.gameObject.SetActive(true);
        TweenPosition.Begin(mDetail.gameObject, 0.2f, new Vector2(-180, 18.26f));
        TweenPosition.Begin(mSell.gameObject, 0.2f, new Vector2(10, 93));
        sellNum = 1;
        InitSell(-99);
    }

    void OnClickUse(GameObject go)
    {
        // A single item, or any Type 6 item, is used at once with a count of 1 after firing the
        // guide callback; larger stacks open the sub-panel in use mode.
        if (mItem.pileNum == 1 || mItem.Type == 6) //特殊道具
        {
            if (GuideDoneList.Done != null)
            {
                GuideDoneList.Done();
            }
            NET.GAME_REQ.ItemUse(mItem.uid, 1, 0);
            return;
        }
        isUse = true;
        mSell.gameObject.SetActive(true);
        TweenPosition.Begin(mDetail.gameObject, 0.2f, new Vector2(-180, 18.26f));
        TweenPosition.Begin(mSell.gameObject, 0.2f, new Vector2(10, 93));
        sellNum = 1;
        InitSell(-99);
    }
    /// <summary>
    /// 卸下
    /// </summary>
    void OnClickUniDress(GameObject go)
    {        
        // Sends the request and closes without waiting for a reply.
        NET.GAME_REQ.UnEquip(mItem.uid);
        SetVisible(false, false, false);
    }

    void OnClickDress(GameObject go)
    {
        NET.GAME_REQ.EquipItem(mItem.uid);
        SetVisible(false, false, false);
    }
    /// <summary>
    /// Reduce and Add step one at a time and stop at 1 and at pileNum.
    /// </summary>
    void OnClickReduce(GameObject go)
    {
        if (sellNum > 1)
        {
            sellNum--;
            InitSell(-99);
        }
    }
    void OnClickAdd(GameObject go)
    {
        if (sellNum < mItem.pileNum)
        {
            sellNum++;
            InitSell(-99);
        }
    }
    /// <summary>
    /// Jumps straight to the whole stack.
    /// </summary>
    void OnClickMax(GameObject go)
    {
        sellNum = mItem.pileNum;
        InitSell(-99);
    }

    /// <summary>
    /// With s at -99 sellNum is kept; with 0 the panel is hidden; with any other value sellNum is
    /// replaced. After that the labels are redrawn for the current count and mode.
    /// </summary>
    public void InitSell(int s = -99)
    {
        if (s != -99)
        {
            if (s == 0)
            {
                SetVisible(false, false, false);
            }
            else
            {
                sellNum = s;
            }
        }
        mLabels["SellLabel"].text = !isUse ? TEXT.LABEL("PackBtn5") : TEXT.LABEL("PackBtn6");
        mLabels["SellName"].text = mItem.Name;
        mLabels["CoinNum"].text = sellNum + "/" + mItem.pileNum;
        // Payout is cost times count, for example cost 5 and sellNum 3 gives 15 in the GetCoin
        // message. It is only written for priced items with a nonzero saletype, so other items
        // keep the earlier text.
        if (mItem.cost != 0 && mItem.cost != -7 && mItem.saletype != -7 && mItem.saletype!=0)
        {
            mLabels["SellCoinNum"].text = string.Format(TEXT.MESSAGE("GetCoin"), sellNum * (mItem.cost), DataProperty.DataListManager.inst.GetData("Currencies", mItem.saletype).GetString("describe"));
        }
        // Use mode hides the payout row and points the confirm button at OnClickUseSure; sell mode
        // shows it and points to OnClickSure.
        if (isUse)
        {
            mSprites["SellCoin"].gameObject.SetActive(false);
            UIEventListener Sure = UIEventListener.Get(mSprites["SellBtn"].gameObject);
            Sure.onClick = OnClickUseSure;
        }
        else
        {
            mSprites["SellCoin"].gameObject.SetActive(true);
		    UIEventListener Sure = UIEventListener.Get(mSprites["SellBtn"].gameObject);
            Sure.onClick = OnClickSure;
        }
    }
 
    void OnClickSure(GameObject go)
    {
    }
    void OnClickUseSure(GameObject go)
    {
        // Uses the chosen count of this stack by its uid.
        NET.GAME_REQ.ItemUse(mItem.uid, sellNum, 0);
    }

    /// <summary>
    /// Gives the combine panel the recipe row found by GetParentId and this item's ID, opens it,
    /// and hides this panel.
    /// </summary>
    void OnClickCombine(GameObject go)
    {
        Panel_EquipCombine panel = UI.GetPanel<Panel_EquipCombine>();
        panel.Depth = 1;
        panel.ItemID = GetParentId();
        panel.ChildID = mItem.ID;
        panel.SetVisible(true, false, false);
        SetVisible(false, false, false);
    }

    /// <summary>
    /// Scans the CardCombin table in order and returns the ID of the first row whose item1 equals
    /// the item's type_id, or 0 when no row matches.
    /// </summary>
    int GetParentId()
    {
        DataProperty.DataList dlist = DataProperty.DataListManager.inst.GetDataList("CardCombin");
        for (int i = 0; i < dlist.Count; i++)
        {
            DataProperty.Data d = dlist.GetByIndex(i);
            int item1 = (int)d.GetInt("item1");
            if (item1 == mItem.type_id)
            {
                return d.ID;
            }
        }        
        return 0;
    }

    protected override void OnOpen()
    {
        // Each open snaps the card and sub-panel back to their resting layout.
        StartCoroutine(backSell(0));
    }


    static UIAtlas GetAtlas(string Atlas)
    {
        // Loads the prefab under UI/ItemUI/ named by Atlas and returns its UIAtlas component.
        return (Singleton<ResManager>.inst.ResLoad("UI/ItemUI/" + Atlas, typeof(GameObject)) as GameObject).GetComponent<UIAtlas>();
    }
}
