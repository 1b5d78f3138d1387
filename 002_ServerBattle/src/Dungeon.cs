/*
 * Defines the NGUI panels for a wedding flow (choosing a host gift, sending a trumpet
 * announcement, answering an invitation, registering with the priest) and a stage map for the
 * wonder land. Each panel registers itself with UI in OnAwake, caches its labels and sprites by
 * object name, and wires click handlers through UIEventListener. The wedding panels share state
 * through WeddingManager.inst, above all weddingTime, and compare costs with the diamond balance
 * in PLAYER.Currrencise before sending a request. Panels that read fields set by Init in OnOpen
 * need Init to run first. The map unlocks its eight stage buttons from
 * PLAYER.ProcessingWLInfo.StageID and opens Panel_WonderLandStage on the page for the chosen
 * stage.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DataProperty;

/// <summary>
/// Offers three gifts for a wedding stage and sends the index of the checked one once the player
/// has enough diamonds.
/// </summary>
public class Panel_WeddingSelectHostItem : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    /// <summary>
    /// Toggles under Sprite_bg0 in child order, so toggle 0 to 2 matches gift and cost index 0 to
    /// 2.
    /// </summary>
    private UIToggle[] itemSelectToggle;
    private string[] items;
    private string[] cost;

    protected override void OnAwake()
    {
        UI.AddPanel(this);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        itemSelectToggle = transform.Find("Sprite_bg0").GetComponentsInChildren<UIToggle>();

        UIEventListener UIEventListenerResponse = UIEventListener.Get(mSprites["Sure"].gameObject);
        UIEventListenerResponse.onClick = OnClickSure;
    }

    /// <summary>
    /// Takes the groom or bride gift list for the stage, and a cost list that is the same for both
    /// roles; OnOpen reads both arrays.
    /// </summary>
    public void Init(bool isGroom, int stage)
    {
        if (isGroom)
        {
            items = WeddingManager.inst.GetGroomGiftList(stage);
        }
        else
        {
            items = WeddingManager.inst.GetBrideGiftList(stage);
        }
        var item = WeddingManager.inst;
        cost = item.GetHostGiftCostList(stage);
    }

    protected override void OnOpen()
    {
        // Name labels are numbered 1 to 3, while cost labels below are Cost0 to Cost2; both arrays
        // need at least three entries.
        mLabels["Name1"].text = items[0];
        mLabels["Name2"].text = items[1];
        mLabels["Name3"].text = items[2];
        for (int i = 0; i < 3; i++)
        {
            // Costs the player cannot pay are wrapped in NGUI colour markup, e.g. 100 diamonds
            // against cost "120" shows "[ff0000]120[-]".
            if (PLAYER.Currrencise[CurrenciesType.Diamond] >= ZALVEROUtil.ToInt(cost[i]))
            {
                mLabels["Cost" + i.ToString()].text = cost[i];
            }
            else
            {
                mLabels["Cost" + i.ToString()].text = "[ff0000]" + cost[i] + "[-]";
            }
        }
    }

    public void UpdateRemainTime(string time)
    {
        mLabels["RemianTime"].text = time;
    }

    /// <summary>
    /// The first toggle in order 0, 1, 2 that is both active and checked wins; with none, index
    /// stays -1 and the click does nothing, leaving the panel open.
    /// </summary>
    public void OnClickSure(GameObject go)
    {
        int index = -1;
        if (itemSelectToggle[0].gameObject.activeSelf
            && itemSelectToggle[0].value == true)
        {
           
            index = 0;
        }
        else if (itemSelectToggle[1].gameObject.activeSelf
            && itemSelectToggle[1].value == true)
        {
      
            index = 1;
        }
        else if (itemSelectToggle[2].gameObject.activeSelf
            && itemSelectToggle[2].value == true)
        {
        
            index = 2;
        }
        var item = WeddingManager.inst;
        if (index >= 0)
        {
            // The balance is checked again at click time, so a change since OnOpen is taken into
            // account; on shortfall the panel stays open.
            if (PLAYER.Currrencise[CurrenciesType.Diamond] >= ZALVEROUtil.ToInt(cost[index]))
            {
                item.SendSelectWeddingItem(index);
                Close();
            }
            else
            {
                UI.FloatingBox(TEXT.LABEL("DiamondNotEnough"));
            }
            
        }       
    }

    void OnClickClose(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        Close();
    }

    /// <summary>
    /// Unregisters from UI before destroying the GameObject.
    /// </summary>
    public void Close()
    {
        UI.RemovePanel(this);
        Destroy(gameObject);
    }
}

public class Panel_WeddingTrumpet : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private string trumpetCost;
    protected override void OnAwake()
    {
        UI.AddPanel(this);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        UIEventListener UIEventListenerResponse = UIEventListener.Get(mSprites["Close"].gameObject);
        UIEventListenerResponse.onClick = OnClickClose;

        UIEventListener UIEventResponse = UIEventListener.Get(mSprites["SendTrumpet"].gameObject);
        UIEventResponse.onClick = OnClickSendTrumpet;
    }

    /// <summary>
    /// The date is split on ':' into two parts for the date format, and only the part after the
    /// first ':' of cost is kept, e.g. cost "3:50" gives trumpetCost "50".
    /// </summary>
    public void Init(string date, string cost)
    {
        string[] items = date.Split(':');
        trumpetCost = cost.Split(':')[1];
       
        string time = string.Format(TEXT.LABEL("WeddingDateFormat"), items[0], items[1]);
        mLabels["Tip1"].text = string.Format(TEXT.LABEL("WeddingTip"), time);
        mLabels["Money"].text = trumpetCost;
    }

    void Close()
    {
        UI.RemovePanel(this);
        Destroy(gameObject);
    }

    void OnClickClose(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        Close();
    }

   
    void OnClickSendTrumpet(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        // trumpetCost must be a plain integer string here because it goes through int.Parse.
        if (PLAYER.Currrencise[CurrenciesType.Diamond] < int.Parse(trumpetCost))
        {
            // Too few diamonds opens the pay prompt and leaves this panel open; no trumpet is
            // sent.
            UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
            return;
        }
        WeddingManager.inst.SendWeddingTrumpet();
        Close();
    }
}


/// <summary>
/// Shows who invited the player and when, and sends the yes or no answer back through
/// WeddingManager.
/// </summary>
public class Panel_WeddingInvite : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private string senderName;
    private string date;
    protected override void OnAwake()
    {
        UI.AddPanel(this);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        UIEventListener UIEventListenerResponse = UIEventListener.Get(mSprites["Willing"].gameObject);
        UIEventListenerResponse.onClick = OnClickWilling;

        UIEventListener UIEventListenerNoResponse = UIEventListener.Get(mSprites["NotWilling"].gameObject);
        UIEventListenerNoResponse.onClick = OnClickNotWilling;
    }

    /// <summary>
    /// Stores the sender and date that OnOpen displays and both reply handlers send back.
    /// </summary>
    public void Init(string name, string date)
    {
        senderName = name;
        this.date = date;
    }

    protected override void OnOpen()
    {
        string time = date;
        mLabels["Name"].text = senderName;
        // The date is split on ':' and its first two parts fill the time format, prefixed with a
        // yellow NGUI colour tag.
        mLabels["Time"].text = "[ffcc00]" + string.Format(TEXT.LABEL("WeddingTimeListEntity"), time.Split(':')[0], time.Split(':')[1]);
    }

    public void OnClickWilling(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        // The reply echoes the same date and sender name it was opened with, then the panel
        // closes.
        WeddingManager.inst.SendGetMarriedMessage(true, date, senderName);
        Close();
    }

    public void OnClickNotWilling(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        WeddingManager.inst.SendGetMarriedMessage(false, date, senderName);
        Close();
    }

    void Close()
    {
        UI.RemovePanel(this);
        Destroy(gameObject);
    }
}

/// <summary>
/// Registration screen: the partner comes from the player's team and the date from
/// WeddingManager.weddingTime, and the registry button checks both before sending the marriage
/// request.
/// </summary>
public class Panel_WeddingPriestCheck : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private UITexture npcTexture;

    protected override void OnAwake()
    {
        UI.AddPanel(this);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        npcTexture = transform.Find("Texture").GetComponent<UITexture>();
        // The NPC portrait material is loaded through ResManager and assigned to the Texture
        // child.
        npcTexture.material = Singleton<ResManager>.inst.ResLoad("UI/Texture/npc_lihui/deacon_b1", typeof(Material)) as Material;

        UIEventListener UIEventListenerResponse = UIEventListener.Get(mSprites["Registry"].gameObject);
        UIEventListenerResponse.onClick = OnClickRegistry;

        UIEventListener UIEventListenerChooseResponse = UIEventListener.Get(mSprites["ChooseDate"].gameObject);
        UIEventListenerChooseResponse.onClick = OnClickChooseDate;

        UIEventListener UIEventListenerCloseResponse = UIEventListener.Get(mSprites["Mask"].gameObject);
        UIEventListenerCloseResponse.onClick = OnClickClose;
    }

    protected override void OnOpen()
    {

    }

    protected override void OnInvalidate()
    {
        UpdatePanel();
    }

    public void UpdatePanel()
    {
        Team team = TeamManager.myTeam;
        TeamMember member = null;
        // The messages in OnClickRegistry treat a count of 0 as alone and above 1 as too many, so
        // only a count of 1 yields a partner.
        if (team.GetMemberCnt() == 1)
        {
            member = team.WeddingGetOtherTeamMember();
        }
        string time = WeddingManager.inst.weddingTime;
        mLabels["PartnerName"].text = member == null ? TEXT.LABEL("WeddingPartnerEmpty") : member.name;

        if (member != null)
        {
            mLabels["PartnerName"].text = member.name;
            mLabels["Time"].text = time == string.Empty ? TEXT.LABEL("WeddingTimeEmpty") : string.Format(TEXT.LABEL("WeddingTimeListEntity"), time.Split(':')[0], time.Split(':')[1]);
        }
        else
        {
            mLabels["PartnerName"].text = TEXT.LABEL("WeddingPartnerEmpty");
            // Without a partner any chosen time is cleared in WeddingManager, so a stale time
            // cannot be registered later.
            WeddingManager.inst.weddingTime = string.Empty;
            mLabels["Time"].text = TEXT.LABEL("WeddingTimeEmpty");
        }
    }
    public void OnClickRegistry(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        Team team = TeamManager.myTeam;
        // The time check comes before the team size checks, so an empty time with no partner shows
        // only the time message.
        if (team.GetMemberCnt() == 1 && WeddingManager.inst.weddingTime != string.Empty)
        {
            TeamMember member = team.WeddingGetOtherTeamMember();
            // Same-gender pairs are refused only when the wedding config value GayAllow is 0.
            if (WeddingManager.inst.CheckSameGender(member) && WeddingManager.inst.weddingConfig.GetInt("GayAllow") == 0)
            {
                UI.FloatingBox(TEXT.MESSAGE("LoverSameGender"));
            }
            else
            {
                WeddingManager.inst.GetMarriedRequest(member.uid, WeddingManager.inst.weddingTime);
            }
        }
        else if (WeddingManager.inst.weddingTime == string.Empty)
        {
            UI.FloatingBox(TEXT.MESSAGE("WeddingTimeChooseFail"));
        }
        else if (team.GetMemberCnt() == 0)
        {
            UI.FloatingBox(TEXT.MESSAGE("WeddingSinglePerson"));
        }
        else if (team.GetMemberCnt() > 1)
        {
            UI.FloatingBox(TEXT.MESSAGE("WeddingMoreThanTwo"));
        }

        // The panel closes on every path, including failures, and Close also clears weddingTime.
        Close();
    }

    public void OnClickChooseDate(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);

        // Only asks WeddingManager for the wedding time; this panel reads weddingTime again when
        // UpdatePanel runs.
        WeddingManager.inst.GetWeddingTime();
    }

    void OnClickClose(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        Close();
    }

    void Close()
    {
        // Clearing the shared time here means the next registration panel starts with no date
        // chosen.
        WeddingManager.inst.weddingTime = string.Empty;
        UI.RemovePanel(this);
        Destroy(gameObject);
    }
}

/// <summary>
/// Stage map with eight entries; stages up to the current progress are open, the next is shown
/// locked and later ones are hidden.
/// </summary>
public class Panel_WonderLandMap : IPanel
{

	Dictionary<string, UILabel> mLabels;
	Dictionary<string, UISprite> mSprites;
	/// <summary>
	/// Filled with eight entries by InitTempMapInfo; index is set to 1 for every entry, only
	/// starCnt varies, and the list count drives the stage loops.
	/// </summary>
	List<Info> mMapInfo = new List<Info>();
	DataList mDataList;
	GameObject EffXuanWo;
	/// <summary>
	/// 1-based stage number; stays -1 until OnInvalidate or a stage click sets it, and OnClickEnter
	/// ignores clicks while it is negative.
	/// </summary>
	int curStageIdx = -1;
	bool mPrayLocked = true;
	bool isDrag = false;
	public string test;

    /// <summary>
    /// Set in OnOpen and cleared on close; DoOpen waits on it.
    /// </summary>
    private bool isOpened;
	public struct Info
	{
		public int index;
		public int starCnt;	
	}

    /// <summary>
    /// Static guide hooks shared by every map instance, called on stage selection, entry and close.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();
    public static GuideCallBackWrapper GuideBackList = new GuideCallBackWrapper();

    public void OpenForPet()
    {
        StartCoroutine(DoOpen());
    }

    /// <summary>
    /// Keeps the scroll panel one depth above the map panel.
    /// </summary>
    protected override void OnSetDepth()
    {
        transform.Find("ScrollPanel").GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 1;
    }

    /// <summary>
    /// Waits frame by frame until OnOpen has run, then fixes the depths at 40 and 42 and moves the
    /// panel to z -400.
    /// </summary>
    System.Collections.IEnumerator DoOpen()
    {
        while (!isOpened)
        {
            yield return new WaitForEndOfFrame();
        }
        
        GetComponent<UIPanel>().depth = 40;
        transform.Find("ScrollPanel").GetComponent<UIPanel>().depth = 42;
        transform.localPosition = Vector3.forward * -400;
    }

	protected override void OnAwake()
	{
		UI.AddPanel(this);

		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);

		UIEventListener UIEventHelpResponse = UIEventListener.Get(mSprites["Close"].gameObject);
		UIEventHelpResponse.onClick += OnClickClose;

        UIEventListener UIEventShopResponse = UIEventListener.Get(transform.Find("Sprite_Shop").gameObject);
        UIEventShopResponse.onClick = OnClickShop;

		UIEventListener UIEventResponse = UIEventListener.Get(mSprites["Enter"].gameObject);
		UIEventResponse.onClick += OnClickEnter;

		// The vortex effect is created hidden under the Enter button and shown in OnInvalidate
		// when the stage panel is not visible.
		EffXuanWo = OBJ.CreateObject("Effect/UI/effect/UI_effect/UI_effect_huanjigxuanwo", mSprites["Enter"].transform);
		EffXuanWo.gameObject.SetActive(false);

        mDataList = DataListManager.inst.GetDataList("WonderLandMap");
		// Must run before InitStages, which loops over mMapInfo.Count.
		InitTempMapInfo();
		InitStages();
	}

	protected override void OnOpen()
    {
        isOpened = true;

        SOUND.PlayBGM("Boss_1", 1.0f);
        SOUND.PlaySound("Sound/BGM/WonderLand_leisheng", true, null, 0.2f);

        // Opening the map turns off auto hunt, and resets auto mode when the info panel reports it
        // active.
        PLAYER.DisableAutoHuntMode();
        if (UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
            PLAYER.ResetAuto(false);
	}

	protected override void OnInvalidate()
	{
        UnityEngine.Debug.Log("PLAYER.ProcessingWLInfo.StageID: " + PLAYER.ProcessingWLInfo.StageID);
		// From StageID 7 upward the stage buttons pass drags to the scroll view, e.g. StageID 7
		// enables dragging on all of them.
		if (PLAYER.ProcessingWLInfo.StageID >= 7)
		{
			isDrag = true;
		}
		else
		{
			isDrag = false;
		}

		for (int i = 0; i < mMapInfo.Count; i++)
		{
						
			// UpdateStages takes 1-based stage numbers.
			UpdateStages(i + 1);
		}
		if (!UI.GetPanel<Panel_WonderLandStage>().IsVisible())
		{
			EffXuanWo.gameObject.SetActive(true);
		}
		// Each refresh resets the selection to the current progress stage.
		curStageIdx = PLAYER.ProcessingWLInfo.StageID;

		SwitchStage(curStageIdx);
	}

	void InitTempMapInfo()
	{
		Panel_WonderLandStage wonderMapUI = UI.GetPanel<Panel_WonderLandStage>();
		// Gives the stage panel the dungeon info in progress before the map is built.
		wonderMapUI.CurDungeon = PLAYER.ProcessingWLInfo;
		// Star counts for map indices 0 to 7 fill the eight entries.
		for (int i = 0; i < 8; ++i)
		{
			Info temp = new Info();
			temp.index = 1;
			temp.starCnt = PLAYER.GetWonderLandMapStarCnt(i);
			mMapInfo.Add(temp);
		}
	}

	void OnClickClose(GameObject go)
	{
        // The map is hidden rather than destroyed; all sounds pause and the zone BGM is restored
        // when the Zone row exists.
        PLAYER.IsFromWonder = false;
        if (GuideBackList.Back != null)
        {
            GuideBackList.Back((int)GUIDE_STEP.WONDERLAND_MAP);
        }
        SetVisible(false, false, false);
        isOpened = false;
        SOUND.PauseAllSound();
        DataProperty.Data data = DataListManager.inst.GetData("Zone", Singleton<MapManager>.inst.zoneID);
        if (data != null)
        {
            SOUND.PlayBGM(data.GetString("BGM"));
        }
	}

	/// <summary>
	/// Clears Checkmark1 to Checkmark8 and shows the one for the 1-based index; curstage holds the
	/// 0-based form, e.g. index 3 shows Checkmark3 and sets curstage to 2.
	/// </summary>
	public void SwitchStage(int index)
	{
		for (int i = 1; i < 9; ++i)
		{
			mSprites["Checkmark" + i].alpha = 0;
		}

		mSprites["Checkmark" + index].alpha = 1;
        curstage = index - 1;
	}

    public int curstage;
	void OnClickStage(GameObject go)
	{
		// The stage number is the last character of the clicked object's name, e.g. "Stage5" gives
		// 5; stages beyond current progress are not opened.
		curStageIdx = int.Parse(go.name.Substring(go.name.Length - 1, 1));
		if (curStageIdx > PLAYER.ProcessingWLInfo.StageID)
		{
			return;
		}
        if (GuideDoneList.Done != null)
            GuideDoneList.Done();
		SwitchStage(curStageIdx);
		Panel_WonderLandStage stageUI = UI.GetPanel<Panel_WonderLandStage>();
		// PageIndex is 0-based, one less than the stage number.
		stageUI.PageIndex = curStageIdx - 1;
		curstage = curStageIdx -1;
		UI.SetVisiblePanel<Panel_WonderLandStage>(true);
		stageUI.SetDepth(GetComponent<UIPanel>().depth + 2);
	}
    private Action TempCloseEvent;
    void OnClickShop(GameObject go)
    {
        // OnCloseEvent is stashed and cleared before the map closes for the shop, then put back by
        // showWonder when the shop closes.
        TempCloseEvent = OnCloseEvent;
        OnCloseEvent = null;
        OnClickClose(null);
        Panel_ShopSystem shop = UI.GetPanel<Panel_ShopSystem>();
        shop.Init(8);
        shop.SetVisible(true,false,false);
        shop.OnCloseEvent = showWonder;
        
    }
    /// <summary>
    /// Shop close callback: shows the map again and restores the stashed close event.
    /// </summary>
    private void showWonder()
    {
        SetVisible(true, false, false);
        OnCloseEvent = TempCloseEvent;
    }

	/// <summary>
	/// Opens the stage panel on the selected page, two depths above where OnClickStage puts it,
	/// moved 400 units toward the camera and with the resources bar shown.
	/// </summary>
	void OnClickEnter(GameObject go)
	{
        if (curStageIdx < 0)
            return;
        if (GuideDoneList.Done != null)
            GuideDoneList.Done();
		EffXuanWo.gameObject.SetActive(false);
		Panel_WonderLandStage stageUI = UI.GetPanel<Panel_WonderLandStage>();
		stageUI.PageIndex = curStageIdx - 1;
		curstage = curStageIdx -1;
		UI.SetVisiblePanel<Panel_WonderLandStage>(true);
		stageUI.transform.localPosition += Vector3.forward * -400;
		stageUI.SetDepth(GetComponent<UIPanel>().depth + 3);
		UI.GetPanel<Panel_Resources>().SetVisible(true);
	}

	void InitStages()
	{
		for (int i = 1; i <= mMapInfo.Count; i++)
		{
			// Each stage button gets a UIDragScrollView so UpdateStages can turn dragging on or
			// off.
			mSprites["Stage" + i].gameObject.AddComponent<UIDragScrollView>();
			UIEventListener UIEventResponse = UIEventListener.Get(mSprites["Stage" + i].gameObject);
			UIEventResponse.onClick += OnClickStage;
			mLabels["Title" + i].text = PLAYER.WLMap[i - 1].Title;
		}
	}

	/// <summary>
	/// Sets one of three states: index up to StageID is open and clickable with "stars / MaxStar";
	/// StageID + 1 shows the lock and ignores clicks; anything later is hidden. With StageID 3,
	/// stages 1 to 3 are open, 4 is locked and 5 to 8 are hidden.
	/// </summary>
	void UpdateStages(int index)
	{
		// The WonderLandMap data row at index - 1 supplies the MaxStar shown beside the star
		// count.
		DataProperty.Data data = mDataList.GetByIndex(index - 1);
		if (isDrag)
		{
			mSprites["Stage" + index].GetComponent<UIDragScrollView>().enabled = true;
		}
		else
		{
			mSprites["Stage" + index].GetComponent<UIDragScrollView>().enabled = false;
		}

		if (index <= PLAYER.ProcessingWLInfo.StageID)
		{
			mLabels["Title" + index].alpha = 1;
			mSprites["Lock" + index].alpha = 0;
			mSprites["Stage" + index].alpha = 1;
			mSprites["Stage" + index].spriteName = "btn_enable";
			mSprites["Stage" + index].collider.enabled = true;
			mSprites["Star" + index].alpha = 1;
			mLabels["Star" + index].text = PLAYER.GetWonderLandMapStarCnt(index -1) + " / " + data.GetString("MaxStar");
		}
		else if (index == PLAYER.ProcessingWLInfo.StageID + 1)
		{
			mLabels["Title" + index].alpha = 0;
			mSprites["Lock" + index].alpha = 1;	
			mSprites["Stage" + index].alpha = 1;
			mSprites["Stage" + index].spriteName = "btn_enable2";
			mSprites["Stage" + index].collider.enabled = false;
			mSprites["Star" + index].alpha = 0;
		}
		else
		{
			mLabels["Title" + index].alpha = 0;
			mSprites["Lock" + index].alpha = 0;	
			mSprites["Stage" + index].alpha = 0;
			mSprites["Stage" + index].collider.enabled = false;
			mSprites["Star" + index].alpha = 0;
		}
	}
}
