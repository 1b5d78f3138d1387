/*
 * Drives a welfare and gift-pack window: one left-hand toggle per gift pack, and a right-hand page
 * that shows the selected pack's rewards, progress rows and bottom buttons. OnAwake wires the
 * shared buttons and calls Init, which builds a toggle plus a cloned content grid for each pack in
 * GiftPackManager.giftPackList and registers them under a string key in mTogList. On open, DoOpen
 * refreshes which packs are visible and selects a tab; each ShowGiftPackN handler then fills its
 * grid, sets GiftPackManager.curGiftPack and stores the name of the matching RefreshGiftN method
 * in invalidateName. OnInvalidate calls that method by name, so later refreshes redraw whichever
 * pack was shown last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Panel_WelfareActivity : IPanel
{
	/// <summary>
	/// Label, sprite and texture lookups gathered once in OnAwake and read everywhere by string
	/// keys such as "Close" or "Text21"; a missing key throws KeyNotFoundException at the point of
	/// use.
	/// </summary>
	Dictionary<string,UILabel> mLabels;
	Dictionary<string,UISprite> mSprites;
	Dictionary<string,UITexture> mTexture;

	/// <summary>
	/// Toggles in the order Init created them; SetInvalidateFunc uses this order to choose the
	/// first tab.
	/// </summary>
	List<UIToggle> togList = new List<UIToggle>();
	/// <summary>
	/// Maps each pack key (for example "GrowthFund") to its left-hand toggle item, whose Grid is
	/// that pack's own content grid on the right.
	/// </summary>
	Dictionary<string,ListItem_WelfareActivityTog> mTogList = new Dictionary<string, ListItem_WelfareActivityTog>();
	/// <summary>
	/// Key of the tab to select when the panel opens; DoOpen consumes it and resets it to
	/// string.Empty, so it only applies to the next open.
	/// </summary>
	public string TargetName;
	
	private Transform gridLeft;
	private Transform bottom;
	private Transform detail;
	private Transform page1;
	private Transform pageOther;
	private UIScrollView mScroll;
	/// <summary>
	/// Name of the RefreshGiftN method that OnInvalidate invokes; each Show handler sets it to
	/// match the pack it just displayed.
	/// </summary>
	private string invalidateName;
	/// <summary>
	/// Toggle most recently switched on; the Show handlers for packs 3 to 7 and 10 read the content
	/// grid through it right after assigning it.
	/// </summary>
	private UIToggle  curTog;
	/// <summary>
	/// Set by CheckPackOpen when a pack's visibility differs from its current toggle state; the
	/// Show handlers clear it before the check and read it right after, so it only has meaning
	/// between those two lines.
	/// </summary>
	private bool mNeedReset;
    /// <summary>
    /// Preview pet and character built by CreateObj for the first-recharge page; other pages
    /// destroy them so the models do not stay on screen.
    /// </summary>
    private GameObject petObj;
    private GameObject charObj;
    private Transform mainModel;
    private Transform mainModelPc;
    /// <summary>
    /// Equipment id array handed to the character preview; ShowGiftPack1 replaces it with
    /// PLAYER.GetCharacterEquipInfo() and then overwrites entries 3 and 8.
    /// </summary>
    int[] infoId = new int[11];
	/// <summary>
	/// Finds the fixed child objects, binds the shared click handlers and builds the tab list; Init
	/// must come after gridLeft and the other transforms are found, because it creates items under
	/// them.
	/// </summary>
	protected override void OnAwake ()
	{
		UI.AddPanel(this);
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);
		mTexture = UI.GetUIElement<UITexture>(transform);

		page1 = transform.Find("Page1");
		pageOther = transform.Find("PageOther");
		mScroll = transform.Find("ScrollView1").GetComponent<UIScrollView>();
		gridLeft = transform.Find("ScrollView1/grid");
		bottom = pageOther.Find("btmbg");
		detail = transform.Find("DetailPanel");
		// The detail popup starts hidden and is only shown by OnClickInfo.
		detail.gameObject.SetActive(false);

		UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
		// Gift2Pay and Gift4Get are shared by several packs; ShowGiftPack2, 4, 8 and 9 rebind
		// their onClick, so these initial bindings only hold until another page takes over the
		// button.
		UIEventListener.Get(mSprites["Gift1Pay"].gameObject).onClick = OnClickGift1Pay;
		UIEventListener.Get(mSprites["Gift2Pay"].gameObject).onClick = OnClickGift2Pay;
		UIEventListener.Get(mTexture["Gift2Bg"].gameObject).onClick = OnClickGift2Pay;
		UIEventListener.Get(mSprites["Gift4Get"].gameObject).onClick = OnClickGift4Get;

		UIEventListener.Get(mSprites["Info"].gameObject).onClick = OnClickInfo;
		UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnClickMask;

        mainModel = transform.Find("Page1/MainModel");
        mainModelPc = transform.Find("Page1/MainModelPC");

		Init ();

        UIAdapterUtil.SetParticleEffectAdapter(transform.Find("Page1/eff_shouchong_kuang").gameObject);


	}

	protected override void OnUpdate ()
	{
		
	}
	/// <summary>
	/// Re-checks every pack's open state and hides the ones that are disabled or finished, then
	/// repositions the left grid so hidden entries leave no gaps. The bool results of the checks
	/// are ignored here; callers only care about the visibility change and mNeedReset.
	/// </summary>
	public void UpdateItemList()
	{
		UpdatePack1();
		UpdatePack2();
		UpdatePack3();
		UpdatePack4();
		UpdatePack5();
		UpdatePack6();
		UpdatePack7();
		UpdatePack8();
		UpdatePack9();

		UpdatePack10();

		gridLeft.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// Decides whether a timed pack's tab should be shown. Only packs with both StartTime and
	/// EndTime set are checked; any other pack returns true and keeps its current visibility. For a
	/// timed pack it sets mNeedReset when the toggle's active state disagrees with
	/// GiftPackManager.CheckDisable (for example, shown but now disabled), then applies the new
	/// state to both the toggle and its content grid.
	/// </summary>
	bool CheckPackOpen(GiftPack gift,ListItem_WelfareActivityTog item)
	{
		// Refresh is called first so StartTime, EndTime and the disable check see current pack
		// data.
		gift.Refresh();
		if (!string.IsNullOrEmpty(gift.StartTime) && !string.IsNullOrEmpty(gift.EndTime))
		{
			bool disable = GiftPackManager.CheckDisable(gift);
			if(item.gameObject.activeSelf && disable)
			{
				mNeedReset=true;
			}
			else if(!item.gameObject.activeSelf && !disable)
			{
				mNeedReset=true;
			}
			if(disable)
			{
				item.Grid.gameObject.SetActive(false);
				item.gameObject.SetActive(false);
				return false;
			}
			else
			{
				item.Grid.gameObject.SetActive(true);
				item.gameObject.SetActive(true);
				return true;
			}
		}
		return true;
	}
	/// <summary>
	/// The first-recharge pack has no time window; it is hidden only once its State reaches 2, and
	/// it is never made visible again here.
	/// </summary>
	void UpdatePack1()
	{
		GiftPack1 gp = (GiftPack1)GiftPackManager.GetGiftByName ("FirReward");

		if (gp.State == 2) {
			mTogList["FirReward"].Grid.gameObject.SetActive(false);
			mTogList["FirReward"].gameObject.SetActive (false);
		} 
	}

	bool UpdatePack2()
	{
		string name = "GrowthFund";
		GiftPack2 gp = (GiftPack2)GiftPackManager.GetGiftByName (name);
		return CheckPackOpen(gp,mTogList[name]);
	}
	bool UpdatePack3()
	{
		string name = "SantoFund";
		GiftPack3 gp = (GiftPack3)GiftPackManager.GetGiftByName (name);
		return CheckPackOpen(gp,mTogList[name]);
	}
	bool UpdatePack4()
	{
		string name = "AccumulateReward";
		GiftPack4 gp = (GiftPack4)GiftPackManager.GetGiftByName (name);
        return CheckPackOpen(gp, mTogList[name]);
	}
	bool UpdatePack5()
	{
		string name = "DailyReward";
		GiftPack5 gp = (GiftPack5)GiftPackManager.GetGiftByName (name);
		return CheckPackOpen(gp,mTogList[name]);
	}
	bool UpdatePack6()
	{
		string name = "DailyCost";
		GiftPack6 gp = (GiftPack6)GiftPackManager.GetGiftByName (name);
		return CheckPackOpen(gp,mTogList[name]);
	}
	bool UpdatePack7()
	{
		string name = "Permanent";
		GiftPack7 gp = (GiftPack7)GiftPackManager.GetGiftByName (name);		
		return CheckPackOpen(gp,mTogList[name]);
	}
	bool UpdatePack8()
	{
		string name = "DailyCostDiamond";
		GiftPack8 gp = (GiftPack8)GiftPackManager.GetGiftByName (name);
		return CheckPackOpen(gp,mTogList[name]);
	}
	bool UpdatePack9()
	{
		string name = "AccumulateDiamond";
		GiftPack9 gp = (GiftPack9)GiftPackManager.GetGiftByName (name);
		return CheckPackOpen(gp,mTogList[name]);
	}

	bool UpdatePack10()
	{
		string name = "Privilege";
		GiftPack10 gp = (GiftPack10)GiftPackManager.GetGiftByName (name);
		return CheckPackOpen(gp,mTogList[name]);
	}
	/// <summary>
	/// Creates one left toggle and one content grid per gift pack. Each grid is a clone of the
	/// "grid" template under ScrollView2, placed at the same local position, so only the grid of
	/// the selected pack should be active at a time (see SwitchGrid).
	/// </summary>
	void Init()
	{
		togList.Clear();

		Transform scroll = base.transform.Find("PageOther/ScrollView2");
		GameObject grid = scroll.FindChild("grid").gameObject;
		int id = 0;
		// The loop stops at the first pack whose ID is 11, so that pack and every pack listed
		// after it get no tab.
		foreach (GiftPack gp in GiftPackManager.giftPackList)
		{
            if (gp.ID == 11)
            {
                break;
            }
			ListItem_WelfareActivityTog tog = UI.CreateListItem<ListItem_WelfareActivityTog>(gridLeft);
			EventDelegate myEvent = new EventDelegate();
			if(tog == null)
			{
				Debug.Log("tog is null ");
			}
			else if(gp==null)
			{
				Debug.Log("gp is null " + id);
			}
			id++;

			// Instantiate(grid) clones the template every time; its old position among scroll's
			// children no longer matters because the clone is reparented and positioned right
			// away.
			GameObject obj = Instantiate(grid) as GameObject;
			UIGrid childGrid = obj.GetComponent<UIGrid>();
			childGrid.transform.parent = scroll;
			childGrid.transform.localPosition = new Vector3(-37.5f, 74f, 0f);
			
          
           
           
            // The toggle object is named after the pack ID.
            tog.name = gp.ID.ToString();
			string key = string.Empty;

			// Maps the pack ID to its Show handler, grid name and key. The order is not straight:
			// ID 7 uses ShowGiftPack8 and key "DailyCostDiamond", ID 8 uses ShowGiftPack9, and ID
			// 9 uses ShowGiftPack7 with "Permanent". Each ID must produce a distinct key, because
			// mTogList.Add throws on a duplicate key. An ID outside 1 to 10 leaves key empty and
			// myEvent without a target.
			switch (gp.ID)
			{
			case 1:
				myEvent = new EventDelegate(ShowGiftPack1);
				childGrid.gameObject.name = "gift1";
				key = "FirReward";
				break;
			case 2:
				myEvent = new EventDelegate(ShowGiftPack2);
				childGrid.gameObject.name = "gift2";
				key = "GrowthFund";
				break;
			
			case 3:
				myEvent = new EventDelegate(ShowGiftPack3);
				childGrid.gameObject.name = "gift3";
				key = "SantoFund";
				break;
			case 4:
				myEvent = new EventDelegate(ShowGiftPack4);
				childGrid.gameObject.name = "gift4";
				key = "AccumulateReward";
				break;
			case 5:
				myEvent = new EventDelegate(ShowGiftPack5);
				childGrid.gameObject.name = "gift5";
				key = "DailyReward";
				break;
			case 6:
				myEvent = new EventDelegate(ShowGiftPack6);
				childGrid.gameObject.name = "gift6";
				key = "DailyCost";
				break;
			case 7:
				myEvent = new EventDelegate(ShowGiftPack8);
				childGrid.gameObject.name = "gift8";
				key = "DailyCostDiamond";
				break;
			case 8:
				myEvent = new EventDelegate(ShowGiftPack9);
				childGrid.gameObject.name = "gift9";
				key = "AccumulateDiamond";
				break;
			case 9:
				myEvent = new EventDelegate(ShowGiftPack7);
				childGrid.gameObject.name = "gift7";
				key = "Permanent";
				break;
			case 10:
				myEvent = new EventDelegate(ShowGiftPack10);
				childGrid.gameObject.name = "gift10";
				key = "Privilege";
				break;
			
			}
			
			
			// The toggle item gets the pack, the click event, its own content grid and its key, so
			// later code can reach the grid through either mTogList[key].Grid or the toggle.
			tog.Init(gp,myEvent,childGrid,key);


			togList.Add(tog.GetComponent<UIToggle>());
			mTogList.Add(key,tog);
		}
		gridLeft.GetComponent<UIGrid>().Reposition();

		SetInvalidateFunc();
	}
	
	/// <summary>
	/// Picks a starting tab. Only the first non-null toggle in togList is used: its pack becomes
	/// GiftPackManager.curGiftPack, invalidateName is set from the pack's concrete type, that
	/// toggle is switched on, and the loop breaks.
	/// </summary>
	void SetInvalidateFunc()
	{
		foreach (UIToggle tog in togList)
		{
			if(tog)
			{
				GiftPackManager.curGiftPack = tog.GetComponent<ListItem_WelfareActivityTog>().myPack;
				if(GiftPackManager.curGiftPack.GetType()==typeof(GiftPack1))
				{
					invalidateName = "RefreshGift1";
				}
				else if(GiftPackManager.curGiftPack.GetType()==typeof(GiftPack2))
				{
					invalidateName = "RefreshGift2";
				}
				else if(GiftPackManager.curGiftPack.GetType()==typeof(GiftPack3))
				{
					invalidateName = "RefreshGift3";
				}
				else if(GiftPackManager.curGiftPack.GetType()==typeof(GiftPack4))
				{
					invalidateName = "RefreshGift4";
				}
				else if(GiftPackManager.curGiftPack.GetType()==typeof(GiftPack5))
				{
					invalidateName = "RefreshGift5";
				}
				else if(GiftPackManager.curGiftPack.GetType()==typeof(GiftPack6))
				{
					invalidateName = "RefreshGift6";
				}
				else if(GiftPackManager.curGiftPack.GetType()==typeof(GiftPack7))
				{
					invalidateName = "RefreshGift7";
				}
				else if(GiftPackManager.curGiftPack.GetType()==typeof(GiftPack8))
				{
					invalidateName = "RefreshGift8";
				}
				else if(GiftPackManager.curGiftPack.GetType()==typeof(GiftPack9))
				{
					invalidateName = "RefreshGift9";
				}
				else if(GiftPackManager.curGiftPack.GetType()==typeof(GiftPack10))
				{
					invalidateName = "RefreshGift10";
				}
				tog.value = true;
				break;
			}
		}
	}

	/// <summary>
	/// Toggle handler for the first-recharge page. UIToggle.current is the toggle whose state just
	/// changed, and its outline follows the new value. The page is only built when the toggle turns
	/// on, so switching it off does nothing beyond clearing the outline.
	/// </summary>
	public void ShowGiftPack1()
	{
        UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().SetOutline(UIToggle.current.value);
		if(UIToggle.current.value)
		{
			UpdatePack1();
			curTog = UIToggle.current;
			page1.gameObject.SetActive(true);
			pageOther.gameObject.SetActive(false);
			GiftPack1 gp = (GiftPack1)UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().myPack;
			GiftPackManager.curGiftPack =gp;

            // Starts from the player's current equipment; index 3 is then replaced with the first
            // reward's id, so the preview character appears wearing that reward.
            infoId = PLAYER.GetCharacterEquipInfo();
            // A reward id containing "JOB" is a template. The placeholder is replaced with the
            // player's JobItemId padded to two digits (JobItemId 3 gives "03", 12 gives "12"), and
            // the result must parse as an int. The replacement is written back into rewardList, so
            // later visits already see the numeric id.
            if (gp.rewardList[0].ID.Contains("JOB"))
            {
                string job = string.Empty;
                int jobItem = (int)PLAYER.CurrentActor.jobData.GetInt("JobItemId");
                if (jobItem < 10)
                {
                    job = "0" + jobItem;
                }
                else
                {
                    job = jobItem.ToString();
                }
                gp.rewardList[0].ID = gp.rewardList[0].ID.Replace("JOB", job);
                infoId[3] = int.Parse(gp.rewardList[0].ID);
                infoId[8] = 50027099;
            }
            else
            {
                infoId[3] = int.Parse(gp.rewardList[0].ID);
                infoId[8] = 50027099;
            }

			// InitReward builds the reward icons only once per grid. invalidateName is still
			// "RefreshGift1" or another name at this point, and that value decides whether the
			// first icon is marked inPackage.
			InitReward(gp.rewardList,transform.Find("Page1/Sprite_Gift1Grid").transform);
			RefreshGift1();
			invalidateName = "RefreshGift1";

            // Rebuilds the pet and character previews from the infoId just prepared, then shows
            // only the FirReward grid.
            CreateObj();
            SwitchGrid("FirReward");
		}
	}

    /// <summary>
    /// Overload taking a GameObject that builds the same first-recharge page without checking
    /// toggle state, updating curTog or the outline. It differs from the toggle handler in setting
    /// infoId[8] to 0 instead of the fixed id. It still reads UIToggle.current, so a toggle must
    /// have fired beforehand.
    /// </summary>
    public void ShowGiftPack1(GameObject obj)
    {
        page1.gameObject.SetActive(true);
        pageOther.gameObject.SetActive(false);
        GiftPack1 gp = (GiftPack1)UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().myPack;
        GiftPackManager.curGiftPack = gp;

        infoId = PLAYER.GetCharacterEquipInfo();
        if (gp.rewardList[0].ID.Contains("JOB"))
        {
            string job = string.Empty;
            int jobItem = (int)PLAYER.CurrentActor.jobData.GetInt("JobItemId");
            if (jobItem < 10)
            {
                job = "0" + jobItem;
            }
            else
            {
                job = jobItem.ToString();
            }
            gp.rewardList[0].ID = gp.rewardList[0].ID.Replace("JOB", job);
            infoId[3] = int.Parse(gp.rewardList[0].ID);
            infoId[8] = 0;
        }
        else
        {
            infoId[3] = int.Parse(gp.rewardList[0].ID);
            infoId[8] = 0;
        }

        InitReward(gp.rewardList, transform.Find("Page1/Sprite_Gift1Grid").transform);
        RefreshGift1();
        invalidateName = "RefreshGift1";

        CreateObj();
        SwitchGrid("FirReward");
    }

    /// <summary>
    /// Shows the content grid registered under select and hides every other one. With useTog it
    /// also switches that tab's toggle on, which is how Reset and DoOpen move the selection. A
    /// select value missing from mTogList hides every grid.
    /// </summary>
    void SwitchGrid(string select, bool useTog = false)
    {
        foreach (string key in mTogList.Keys)
        {

            UIGrid childGrid = mTogList[key].Grid;
            if (key == select)
            {
                if (useTog)
                {
                    mTogList[key].Tog.value = true;
                }
                childGrid.gameObject.SetActive(true);
            }
            else
            {
                childGrid.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Rebuilds both preview models under their anchors. The old instances are destroyed first, so
    /// repeated visits keep a single pet and a single character. DestroyImmediate on a null field
    /// does nothing in Unity.
    /// </summary>
    void CreateObj()
    {
        GameObject.DestroyImmediate(petObj);
        GameObject.DestroyImmediate(charObj);
        petObj = ZooUtil.MakePreviewPet("40032105", mainModel, true, true);
        petObj.transform.localPosition = Vector3.up * -68f;
        petObj.transform.localScale = Vector3.one * 280f;
        petObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));

        charObj = ZooUtil.MakePreviewCharacter(PLAYER.CurrentActorInfo.jobID, infoId, mainModelPc, true, true);
        charObj.transform.localScale = Vector3.one * 240f;
        charObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 5f, 0f));

       
    }

    /// <summary>
    /// Waits 0.1 s and then plays the "astd" animation on the preview character's Actor component.
    /// It expects charObj to exist and carry an Actor.
    /// </summary>
    IEnumerator PlayPreviewAnim()
    {
        yield return new WaitForSeconds(0.1f);
        Actor actor = charObj.transform.GetComponent<Actor>();
        actor.PlayAnim("astd");
    }

	/// <summary>
	/// Redraws the first-recharge button only while that pack is current. State 0 shows the button
	/// with "PayImmed" text, state 1 shows it with "GetGiftPackReward", and any other state hides
	/// it and calls Reset, because the pack is then finished and its tab is hidden.
	/// </summary>
	void RefreshGift1()
	{
		if(GiftPackManager.curGiftPack.GetType()!=typeof(GiftPack1))
		{
			return;
		}

		GiftPack1 gp = (GiftPack1)GiftPackManager.curGiftPack;
		if(gp.State==0)
		{

			mSprites["Gift1Pay"].gameObject.SetActive(true);
			mLabels["Gift1Pay"].text = TEXT.LABEL("PayImmed");
		}
		else if(gp.State==1)
		{
			mSprites["Gift1Pay"].gameObject.SetActive(true);
			mLabels["Gift1Pay"].text = TEXT.LABEL("GetGiftPackReward");
		}
		else
		{
			mSprites["Gift1Pay"].gameObject.SetActive(false);
			Reset();
		}
	}

    /// <summary>
    /// Re-runs every visibility check, then selects the first tab whose content grid is still
    /// active. This is how the window leaves a pack that has just closed or finished.
    /// </summary>
    void Reset()
	{
        UpdateItemList();
        var tog = FindFirOpen();
        SwitchGrid(tog.Key, true);
	}


	/// <summary>
	/// Builds reward icons into grid once; if the grid already has children it returns at once, so
	/// later reward changes are not redrawn. The id range picks the kind: below 1000 it goes to
	/// Init with the raw id and count, strictly between 40000000 and 50000000 it is loaded from the
	/// "Pet" table, and anything else is loaded from the "Card" table.
	/// </summary>
	void InitReward(List<PLAYER.RewardInfo> rewardList, Transform grid)
	{
		if(grid.childCount>0)
		{
			return;
		}
		for(int j=0;j<rewardList.Count;j++)
		{
			ListItem_ItemNew packItem = UI.CreateListItem<ListItem_ItemNew>(grid);
			// Only the first icon of the first-recharge page is flagged inPackage; every other
			// icon, including first icons on other pages, is flagged false.
			if("RefreshGift1"==invalidateName && j==0)
			{
				packItem.inPackage=true;
			}
            else
            {
                packItem.inPackage = false;
            }
			int ID = 0;
			packItem.transform.localScale = new Vector3(0.85f,0.85f,0.85f);

            if (rewardList[j].ID.Contains("JOB"))
            {
                string job = string.Empty;
                int jobItem = (int)PLAYER.CurrentActor.jobData.GetInt("JobItemId");
                if (jobItem < 10)
                {
                    job = "0" + jobItem;
                }
                else
                {
                    job = jobItem.ToString();
                }
                rewardList[j].ID = rewardList[j].ID.Replace("JOB", job);
            }

			ID = int.Parse(rewardList[j].ID);
			if(ID<1000)
			{
				packItem.Init(ID,ZALVEROUtil.ToInt(rewardList[j].Num),true);
			}
			else if(ID>40000000 && ID < 50000000)
			{
				
				DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Pet", ID);
				Share.PetInfo petInfo = new Share.PetInfo(data);
				packItem.Init(petInfo,0);
                // A pet reward with an empty or "0" count is shown as 1. The fix is stored back
                // into rewardList.
                if (rewardList[j].Num == "0" || string.IsNullOrEmpty(rewardList[j].Num))
                {
                    rewardList[j].Num = "1";
                }
				packItem.SetCount(ZALVEROUtil.ToInt(rewardList[j].Num));
				packItem.setEff(true,"UI");
			}
			else
			{
				DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Card", ID);
				Share.CardInfo Cardinfo = new Share.CardInfo(data);
				packItem.Init(Cardinfo,false,false,true);
				packItem.SetCount(ZALVEROUtil.ToInt(rewardList[j].Num));
				packItem.setEff(false,"UI");
			}
		}
		grid.GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// Toggle handler for the growth-fund page. Before drawing, it re-checks the pack's time
	/// window; if visibility changed, it calls Reset and returns, so a closed pack is never drawn.
	/// </summary>
	public void ShowGiftPack2()
	{
		UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().SetOutline(UIToggle.current.value);
		if(UIToggle.current.value)
		{
            mNeedReset=false;
			UpdatePack2();

            if(mNeedReset)
            {
                Reset();
                return;
            }
            mNeedReset = false;

			curTog = UIToggle.current;
			if(petObj != null)
			{
				GameObject.DestroyImmediate(petObj);
				GameObject.DestroyImmediate(charObj);
			}
			GiftPack2 gp = (GiftPack2)UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().myPack;
			page1.gameObject.SetActive(false);
			pageOther.gameObject.SetActive(true);
			EnableBtm("1");
			GiftPackManager.curGiftPack=gp;
			UIGrid childGrid = UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().Grid;
			// Once paid, child 0 of the grid is a header row (InitGift2 with null data and state
			// 1), and gift i goes to child i + 1. Existing children are reused and extra ones are
			// created. Children beyond giftList.Count are hidden: with 5 gifts and 8 children,
			// children 1 to 5 are filled and 6 and 7 are hidden. Before payment the grid is left
			// as it is and the Gift2Bg texture is shown instead.
			if(gp.IsPay)
			{
				bottom.Find("1/Texture_Gift2Bg").gameObject.SetActive(false);

				ListItem_WelfareActivity item=null;
				if(childGrid.transform.childCount>0)
				{
					item =(ListItem_WelfareActivity)childGrid.transform.GetChild(0).GetComponent<ListItem_WelfareActivity>();
				}
				else
				{
					item = UI.CreateListItem<ListItem_WelfareActivity>(childGrid.transform);
				}
				item.InitGift2(null,gp.IsPay?1:0);

				int childCount = childGrid.transform.childCount;
				for (int i = 0; i < gp.giftList.Count; i++)
				{
					DataProperty.Data data = gp.giftList[i];
					int childIndex = i + 1;
					ListItem_WelfareActivity item2 = null;
					if(childIndex<childCount)
					{
						item2 = (ListItem_WelfareActivity)childGrid.transform.GetChild(childIndex).GetComponent<ListItem_WelfareActivity>();
					}
					else
					{
						item2 = UI.CreateListItem<ListItem_WelfareActivity>(childGrid.transform);
					}
					item2.gameObject.SetActive(true);
					item2.InitGift2(data,gp.stateList[i]);

				}
				for (int i = gp.giftList.Count + 1; i < childCount; i++)
				{
					childGrid.transform.GetChild(i).gameObject.SetActive(false);
				}
				
				childGrid.Reposition();
			}
			else
			{				
				bottom.Find("1/Texture_Gift2Bg").gameObject.SetActive(true);
			}

			UpdateBottomGift2(gp);

			invalidateName = "RefreshGift2";
			// GetUIIdx is treated as a one-based row to scroll to, and it is clamped so that 0 or
			// 1 leave the list at the top (0 - 1 = -1 is clamped to 0).
			int targetIndex = Mathf.Clamp(gp.GetUIIdx() - 1, 0, int.MaxValue);
			StartCoroutine(DoSVPos(targetIndex, childGrid));

            mSprites["Gift2Text"].spriteName = "text3";
            mSprites["Gift2Text"].SetDimensions(53, 29);

            mSprites["arrow"].gameObject.SetActive(true);

			SwitchGrid("GrowthFund");
            // Gift2Pay is shared with the DailyCostDiamond page, which rebinds it to
            // OnClickGift8Get, so it has to be bound back to payment here.
            UIEventListener.Get(mSprites["Gift2Pay"].gameObject).onClick = OnClickGift2Pay;
            
		}
	}

	/// <summary>
	/// Puts ScrollView2 back to a fixed clip offset and position.
	/// </summary>
	void ResetScrollView()
	{
		
		Transform scroll = base.transform.Find("PageOther/ScrollView2");
		scroll.GetComponent<UIPanel>().clipOffset = new Vector2(0f, -35f);
		scroll.transform.localPosition = new Vector3(100f, 85f, 0f);
	}

	/// <summary>
	/// Coroutine that scrolls ScrollView2 so row targetIndex sits at the top. It resets first,
	/// waits a frame so the grid layout settles, then shifts the clip offset down and the panel up
	/// by the same amount. With targetIndex 3 and cellHeight 100, clipOffset.y drops by 300 and
	/// localPosition.y rises by 300. The tiny Scroll call after another frame makes the scroll view
	/// update its state at the new position.
	/// </summary>
	IEnumerator DoSVPos(int targetIndex, UIGrid grid)
	{
		Transform scroll = base.transform.Find("PageOther/ScrollView2");
       
		scroll.GetComponent<UIScrollView>().ResetPosition();
		yield return new WaitForEndOfFrame();
		if (targetIndex > 0)
		{
			UIPanel panel = scroll.GetComponent<UIPanel>();
			panel.clipOffset += -Vector2.up * targetIndex * grid.cellHeight;
			Vector3 locPos = scroll.localPosition;
			locPos.y += targetIndex * grid.cellHeight;
			scroll.localPosition = locPos;
			yield return new WaitForEndOfFrame();
			scroll.GetComponent<UIScrollView>().Scroll(0.01f);
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Redraw used on invalidate for the growth fund, with the same header-plus-rows layout as
	/// ShowGiftPack2 but always reading the GrowthFund grid. It does nothing unless the current
	/// pack is a GiftPack2, since invalidateName can outlive a page change.
	/// </summary>
	void RefreshGift2()
	{
		if(GiftPackManager.curGiftPack.GetType()!=typeof(GiftPack2))
		{
			return;
		}
		GiftPack2 gp = (GiftPack2)GiftPackManager.curGiftPack;
		UIGrid childGrid = mTogList["GrowthFund"].Grid;
		if(gp.IsPay)
		{
			ListItem_WelfareActivity item=null;
			if(childGrid.transform.childCount>0)
			{
				item =(ListItem_WelfareActivity)childGrid.transform.GetChild(0).GetComponent<ListItem_WelfareActivity>();
			}
			else
			{
				item = UI.CreateListItem<ListItem_WelfareActivity>(childGrid.transform);
			}
			item.InitGift2(null,gp.IsPay?1:0);
			
			int childCount = childGrid.transform.childCount;
			for (int i = 0; i < gp.giftList.Count; i++)
			{
				DataProperty.Data data = gp.giftList[i];
				int childIndex = i + 1;
				ListItem_WelfareActivity item2 = null;
				if(childIndex<childCount)
				{
					item2 = (ListItem_WelfareActivity)childGrid.transform.GetChild(childIndex).GetComponent<ListItem_WelfareActivity>();
				}
				else
				{
					item2 = UI.CreateListItem<ListItem_WelfareActivity>(childGrid.transform);
				}
				item2.gameObject.SetActive(true);
				item2.InitGift2(data,gp.stateList[i]);
				
			}
			for (int i = gp.giftList.Count + 1; i < childCount; i++)
			{
				childGrid.transform.GetChild(i).gameObject.SetActive(false);
			}
			
			childGrid.Reposition();
			
		}
		
	
		UpdateBottomGift2(gp);
		int targetIndex = Mathf.Clamp(gp.GetUIIdx() - 1, 0, int.MaxValue);
		StartCoroutine(DoSVPos(targetIndex, childGrid));
	}

	/// <summary>
	/// Fills the bottom bar of layout "1" for the growth fund. The second format argument is the
	/// third ':'-separated field of gp.Reward ("a:b:c" gives "c"), so Reward needs at least three
	/// fields. Text1 and Text2 re-enable their child icons because UpdateBottomGift8 hides them in
	/// the same layout. The pay button and background only show before payment.
	/// </summary>
	void UpdateBottomGift2(GiftPack2 gp)
	{
        mLabels["Text1"].text = string.Format(TEXT.LABEL("Gift2PayMoney"), gp.Money, gp.Reward.Split(new char[] { ':' })[2]);
        mLabels["Text2"].text = string.Format(TEXT.LABEL("Gift2Diamond"), gp.Diamond1);

        mLabels["Text1"].transform.GetComponentInChildren<UISprite>().enabled = true;
        mLabels["Text2"].transform.GetComponentInChildren<UISprite>().enabled = true;
		mSprites["Gift2Pay"].gameObject.SetActive(!gp.IsPay);

        mSprites["Gift2Text"].spriteName = "text3";
        mSprites["Gift2Text"].SetDimensions(53, 29);
		mTexture["Gift2Bg"].gameObject.SetActive(!gp.IsPay);

		bottom.GetComponent<UISprite>().enabled = gp.IsPay;
	}

	/// <summary>
	/// Claims the first-recharge reward when State is 1; in any other state it opens the VIP panel
	/// in Normal state instead.
	/// </summary>
	void OnClickGift1Pay(GameObject go)
	{
		GiftPack1 gp = (GiftPack1)GiftPackManager.curGiftPack;
		if(gp.State==1)
		{
			gp.GetReward();
		}
		else
		{
			Panel_VIP vipPanel = UI.GetPanel<Panel_VIP>();
			vipPanel.Init(Panel_VIP.State.Normal);
			vipPanel.SetVisible(true, false, false);
		}
	}

	/// <summary>
	/// Casts curGiftPack to GiftPack2, so it must only run while the growth-fund page is the
	/// current one.
	/// </summary>
	void OnClickGift2Pay(GameObject go)
	{
		GiftPack2 gp = (GiftPack2)GiftPackManager.curGiftPack;
		gp.Pay();
	}

	/// <summary>
	/// Toggle handler for the fund page keyed "SantoFund". After the time-window check it refreshes
	/// three rest-time timers, hides any preview models and switches the bottom bar to layout "2".
	/// Here row i maps to child i directly, with no header row.
	/// </summary>
	public void ShowGiftPack3()
	{
		UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().SetOutline(UIToggle.current.value);
		if(UIToggle.current.value)
		{
            mNeedReset=false;
			UpdatePack3();
            
            if(mNeedReset)
            {
                Reset();
                return;
            }
            mNeedReset = false;

			curTog = UIToggle.current;

            Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.SantoFund1);
            Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.SantoFund3);
            Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.SantoFund6);

            if (petObj != null)
            {
                GameObject.DestroyImmediate(petObj);
                GameObject.DestroyImmediate(charObj);
            }
            page1.gameObject.SetActive(false);
			pageOther.gameObject.SetActive(true);
			EnableBtm("2");

            GiftPack3 gp = (GiftPack3)UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().myPack;
			GiftPackManager.curGiftPack =gp;

			UIGrid childGrid = curTog.GetComponent<ListItem_WelfareActivityTog>().Grid;

			int childCount = childGrid.transform.childCount;
			for (int i = 0; i < gp.giftList.Count; i++)
			{
				DataProperty.Data data = gp.giftList[i];
				ListItem_WelfareActivity item=null;
				if(i<childCount)
				{
					item =(ListItem_WelfareActivity)childGrid.transform.GetChild(i).GetComponent<ListItem_WelfareActivity>();
				}
				else
				{
					item = UI.CreateListItem<ListItem_WelfareActivity>(childGrid.transform);
				}
				item.gameObject.SetActive(true);
				item.InitGift3(data,gp.stateList[i]);
			}

			// Children left over from a longer earlier list are hidden rather than destroyed.
			for (int i = gp.giftList.Count; i < childCount; i++)
			{
				childGrid.transform.GetChild(i).gameObject.SetActive(false);
			}
			childGrid.GetComponent<UIGrid>().Reposition();
			UpdateBottomGift3(gp);
			invalidateName = "RefreshGift3";
			StartCoroutine(DoSVPos(0, childGrid));
            SwitchGrid("SantoFund");
		}
	}

	/// <summary>
	/// Redraw on invalidate. It fetches the ListItem_WelfareActivity components under the grid, and
	/// Unity's GetComponentsInChildren skips inactive objects by default, so this relies on the
	/// Show handler having activated exactly the first giftList.Count rows.
	/// </summary>
	void RefreshGift3()
	{
		if(GiftPackManager.curGiftPack.GetType()!=typeof(GiftPack3))
		{
			return;
		}

        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.SantoFund1);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.SantoFund3);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.SantoFund6);

		GiftPack3 gp =(GiftPack3) GiftPackManager.curGiftPack;
		UIGrid childGrid = mTogList["SantoFund"].Grid;
		ListItem_WelfareActivity[] items= childGrid.GetComponentsInChildren<ListItem_WelfareActivity>();
		for (int i = 0; i < gp.giftList.Count; i++)
		{
			items[i].InitGift3(gp.giftList[i],gp.stateList[i]);
		}
		UpdateBottomGift3(gp);
	}

	/// <summary>
	/// Bottom text for layout "2": the info button is hidden and the pack's start and end times are
	/// formatted into Text22.
	/// </summary>
	void UpdateBottomGift3(GiftPack3 gp)
	{
		mSprites["Info"].gameObject.SetActive (false);
		mLabels ["Text21"].text = TEXT.LABEL ("Gift3BtmTxt1");
		mLabels ["Text22"].text = string.Format (TEXT.LABEL ("Gift3BtmTxt2"), gp.StartTime, gp.EndTime);
	}

	/// <summary>
	/// Toggle handler for the accumulate-reward page. It fills rows passing each gift's state and
	/// the pack's AlreadyPay, scrolls to the row from GetUIIdx, and rebinds the shared Gift4Get
	/// button to OnClickGift4Get, because the AccumulateDiamond page points it at OnClickGift9Get.
	/// </summary>
	public void ShowGiftPack4()
	{
		UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().SetOutline(UIToggle.current.value);

		if(UIToggle.current.value)
		{
            mNeedReset=false;
			UpdatePack4();
            
            if(mNeedReset)
            {
                Reset();
                return;
            }
            mNeedReset = false;

			curTog = UIToggle.current;
			if(petObj != null)
			{
				GameObject.DestroyImmediate(petObj);
				GameObject.DestroyImmediate(charObj);
			}
			page1.gameObject.SetActive(false);
			pageOther.gameObject.SetActive(true);
			EnableBtm("3");

			GiftPack4 gp = (GiftPack4)UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().myPack;
			GiftPackManager.curGiftPack =gp;
			// Unlike the other list pages, this one does not hide children past giftList.Count.
			UIGrid childGrid = curTog.GetComponent<ListItem_WelfareActivityTog>().Grid;
			int childCount = childGrid.transform.childCount;
			for (int i = 0; i < gp.giftList.Count; i++)
			{
				DataProperty.Data data = gp.giftList[i];
				ListItem_WelfareActivity item=null;
				if(i<childCount)
				{
					item =(ListItem_WelfareActivity)childGrid.transform.GetChild(i).GetComponent<ListItem_WelfareActivity>();
				}
				else
				{
					item = UI.CreateListItem<ListItem_WelfareActivity>(childGrid.transform);
				}
				item.gameObject.SetActive(true);
				item.InitGift4(data,gp.stateList[i],gp.AlreadyPay);
			}
			childGrid.Reposition();

			UpdateBottomGift4(gp);
			invalidateName = "RefreshGift4";
			int targetIndex = Mathf.Clamp(gp.GetUIIdx() - 1, 0, int.MaxValue);
			StartCoroutine(DoSVPos(targetIndex, childGrid));
            mSprites["arrow"].gameObject.SetActive(true);
            SwitchGrid("AccumulateReward");
            UIEventListener.Get(mSprites["Gift4Get"].gameObject).onClick = OnClickGift4Get;
		}
	}

	/// <summary>
	/// Redraws the accumulate-reward rows and bottom bar on invalidate, only while a GiftPack4 is
	/// current.
	/// </summary>
	void RefreshGift4()
	{
		if(GiftPackManager.curGiftPack.GetType()!=typeof(GiftPack4))
		{
			return;
		}

		GiftPack4 gp =(GiftPack4) GiftPackManager.curGiftPack;
		UIGrid childGrid = mTogList["AccumulateReward"].Grid;
		ListItem_WelfareActivity[] items= childGrid.GetComponentsInChildren<ListItem_WelfareActivity>();
		for (int i = 0; i < gp.giftList.Count; i++)
		{
			items[i].InitGift4(gp.giftList[i],gp.stateList[i],gp.AlreadyPay);
		}
		UpdateBottomGift4(gp);
	}

    /// <summary>
    /// Calls SetEvent on the first left-hand toggle whose pack ID equals index. An index with no
    /// matching pack does nothing.
    /// </summary>
    public void SetEvent(int index, bool enable)
    {
        for (int i = 0; i < gridLeft.transform.childCount; i++)
        {
            var itemTog = gridLeft.transform.GetChild(i).GetComponent<ListItem_WelfareActivityTog>();
            if (itemTog != null)
            {
                var pack = itemTog.myPack;
                if (pack.ID == index)
                {
                    itemTog.SetEvent(enable);
                    break;
                }
            }
        }

    }
	/// <summary>
	/// Shows the rest time and shows the collect-all button only while CanGetAll is true.
	/// </summary>
	void UpdateBottomGift4(GiftPack4 gp)
	{
		mLabels ["Text3"].text = string.Format (TEXT.LABEL ("Gift4RestTime"), gp.RestTime);
		mSprites ["Gift4Get"].gameObject.SetActive(gp.CanGetAll);
	}

	/// <summary>
	/// The three collect-all handlers cast curGiftPack to their own pack type, so each must only be
	/// bound while its page is shown; the Show handlers rebind Gift4Get and Gift2Pay to keep this
	/// pairing.
	/// </summary>
	void OnClickGift4Get(GameObject go)
	{
		GiftPack4 gp = (GiftPack4)GiftPackManager.curGiftPack;
		gp.GetAll();            
	}

	void OnClickGift8Get(GameObject go)
	{
		GiftPack8 gp = (GiftPack8)GiftPackManager.curGiftPack;
		gp.GetAll();            
	}

	void OnClickGift9Get(GameObject go)
	{
		GiftPack9 gp = (GiftPack9)GiftPackManager.curGiftPack;
		gp.GetAll();            
	}


	/// <summary>
	/// Toggle handler for the daily-reward page. Besides state, each row also receives that gift's
	/// entry from getNumList, which must be at least as long as giftList. It uses bottom layout "2"
	/// and always scrolls to the top.
	/// </summary>
	public void ShowGiftPack5()
	{
		UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().SetOutline(UIToggle.current.value);
		if(UIToggle.current.value)
		{
            mNeedReset=false;
			UpdatePack5();
            
            if(mNeedReset)
            {
                Reset();
                return;
            }
            mNeedReset = false;
            


			curTog = UIToggle.current;
            Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.DailyRecharge8);
            Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.DailyRecharge30);
            Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.DailyRecharge128);

            if (petObj != null)
            {
                GameObject.DestroyImmediate(petObj);
                GameObject.DestroyImmediate(charObj);
            }
			page1.gameObject.SetActive(false);
			pageOther.gameObject.SetActive(true);
			EnableBtm("2");

            GiftPack5 gp = (GiftPack5)UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().myPack;
			GiftPackManager.curGiftPack =gp;

			UIGrid childGrid = curTog.GetComponent<ListItem_WelfareActivityTog>().Grid;

			int childCount = childGrid.transform.childCount;
			for (int i = 0; i < gp.giftList.Count; i++)
			{
				DataProperty.Data data = gp.giftList[i];
				ListItem_WelfareActivity item = null;

				if (i < childCount)
				{
					item = (ListItem_WelfareActivity)childGrid.transform.GetChild(i).GetComponent<ListItem_WelfareActivity>();
				}
				else
				{
					item = UI.CreateListItem<ListItem_WelfareActivity>(childGrid.transform);
				}
				item.gameObject.SetActive(true);
				item.InitGift5(data, gp.stateList[i], gp.getNumList[i]);
			}


			// Children past giftList.Count are not hidden on this page.
			childGrid.GetComponent<UIGrid>().Reposition();

			UpdateBottomGift5(gp);
			invalidateName = "RefreshGift5";
			StartCoroutine(DoSVPos(0, childGrid));
            SwitchGrid("DailyReward");
		}
	}

	/// <summary>
	/// Invalidate redraw for the daily-reward page. Like RefreshGift3, it indexes only the active
	/// row items.
	/// </summary>
	void RefreshGift5()
	{
		if(GiftPackManager.curGiftPack.GetType()!=typeof(GiftPack5))
		{
			return;
		}
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.DailyRecharge8);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.DailyRecharge30);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.DailyRecharge128);

		GiftPack5 gp =(GiftPack5) GiftPackManager.curGiftPack;
		UIGrid childGrid = mTogList["DailyReward"].Grid;
		ListItem_WelfareActivity[] items= childGrid.GetComponentsInChildren<ListItem_WelfareActivity>();
		for (int i = 0; i < gp.giftList.Count; i++)
		{
			items[i].InitGift5(gp.giftList[i],gp.stateList[i],gp.getNumList[i]);
		}
		UpdateBottomGift5(gp);
	}

	/// <summary>
	/// Layout "2" text for daily rewards; the info button is shown here, and OnClickInfo fills the
	/// detail text for this pack type.
	/// </summary>
	void UpdateBottomGift5(GiftPack5 gp)
	{
		mSprites["Info"].gameObject.SetActive (true);
		mLabels ["Text21"].text = TEXT.LABEL ("Gift5BtmTxt1");
		mLabels ["Text22"].text = string.Format (TEXT.LABEL ("Gift5BtmTxt2"), gp.StartTime, gp.EndTime);
	}

	/// <summary>
	/// Toggle handler for the daily-cost page. It refreshes its three timers, fills rows with state
	/// and AlreadyPay, and scrolls to the GetUIIdx row. This handler does not destroy the preview
	/// models, so they are only cleared if another page did it earlier.
	/// </summary>
	public void ShowGiftPack6()
	{
		UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().SetOutline(UIToggle.current.value);

		if(UIToggle.current.value)
		{
            mNeedReset=false;
			UpdatePack6();
            
            if(mNeedReset)
            {
                Reset();
                return;
            }
            mNeedReset = false;
			curTog = UIToggle.current;

            Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.DailyRecharge10Y);
            Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.DailyRecharge18Y);
            Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.DailyRecharge30Y);

			page1.gameObject.SetActive(false);
			pageOther.gameObject.SetActive(true);
			EnableBtm("2");

			GiftPack6 gp = (GiftPack6)UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().myPack;
			GiftPackManager.curGiftPack =gp;
			UIGrid childGrid = curTog.GetComponent<ListItem_WelfareActivityTog>().Grid;
			
			int childCount = childGrid.transform.childCount;
			for (int i = 0; i < gp.giftList.Count; i++)
			{
				DataProperty.Data data = gp.giftList[i];
				ListItem_WelfareActivity item=null;
				if(i<childCount)
				{
					item =(ListItem_WelfareActivity)childGrid.transform.GetChild(i).GetComponent<ListItem_WelfareActivity>();
				}
				else
				{
					item = UI.CreateListItem<ListItem_WelfareActivity>(childGrid.transform);
				}
				item.gameObject.SetActive(true);
				item.InitGift6(data,gp.stateList[i],gp.AlreadyPay);
			}
			childGrid.GetComponent<UIGrid>().Reposition();

			UpdateBottomGift6(gp);
			invalidateName = "RefreshGift6";
			int targetIndex = Mathf.Clamp(gp.GetUIIdx() - 1, 0, int.MaxValue);
			StartCoroutine(DoSVPos(targetIndex, childGrid));

            mSprites["arrow"].gameObject.SetActive(true);
            SwitchGrid("DailyCost");
		}
	}


	/// <summary>
	/// Invalidate redraw for daily-cost; it runs only while a GiftPack6 is current.
	/// </summary>
	void RefreshGift6()
	{
		if(GiftPackManager.curGiftPack.GetType()!=typeof(GiftPack6))
		{
			return;
		}
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.DailyRecharge10Y);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.DailyRecharge18Y);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.DailyRecharge30Y);

		GiftPack6 gp =(GiftPack6) GiftPackManager.curGiftPack;
		UIGrid childGrid = mTogList["DailyCost"].Grid;
		ListItem_WelfareActivity[] items= childGrid.GetComponentsInChildren<ListItem_WelfareActivity>();
		for (int i = 0; i < gp.giftList.Count; i++)
		{
			items[i].InitGift6(gp.giftList[i],gp.stateList[i],gp.AlreadyPay);
		}
		UpdateBottomGift6(gp);
	}

	/// <summary>
	/// Layout "2" text for daily cost, with the info button shown; OnClickInfo has its own text for
	/// GiftPack6.
	/// </summary>
	void UpdateBottomGift6(GiftPack6 gp)
	{
		mSprites["Info"].gameObject.SetActive (true);
		mLabels ["Text21"].text = TEXT.LABEL ("Gift6BtmTxt1");
		mLabels ["Text22"].text = string.Format (TEXT.LABEL ("Gift6BtmTxt2"), gp.StartTime, gp.EndTime);
	}

	/// <summary>
	/// Toggle handler for the page keyed "Permanent", which uses bottom layout "4" and hides the
	/// arrow. It refreshes the month, week and permanent card timers before drawing.
	/// </summary>
	public void ShowGiftPack7()
	{
		UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().SetOutline(UIToggle.current.value);

		if(UIToggle.current.value)
		{
            mNeedReset=false;
			UpdatePack7();
            
            if(mNeedReset)
            {
                Reset();
                return;
            }
            mNeedReset = false;
            curTog = UIToggle.current;
            Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.MonthCard);
            Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.WeekCard);
            Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.PermanentCard);

			page1.gameObject.SetActive(false);
			pageOther.gameObject.SetActive(true);
			EnableBtm("4");

			GiftPack7 gp = (GiftPack7)UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().myPack;
			GiftPackManager.curGiftPack =gp;
			UIGrid childGrid = curTog.GetComponent<ListItem_WelfareActivityTog>().Grid;
			int childCount = childGrid.transform.childCount;
			for (int i = 0; i < gp.giftList.Count; i++)
			{
				DataProperty.Data data = gp.giftList[i];
				ListItem_WelfareActivity item=null;
				if(i<childCount)
				{
					item =(ListItem_WelfareActivity)childGrid.transform.GetChild(i).GetComponent<ListItem_WelfareActivity>();
				}
				else
				{
					item = UI.CreateListItem<ListItem_WelfareActivity>(childGrid.transform);
				}
				item.gameObject.SetActive(true);
				item.InitGift7(data,gp.stateList[i]);
			}
			childGrid.GetComponent<UIGrid>().Reposition();
			UpdateBottomGift7(gp);
			invalidateName = "RefreshGift7";
			mSprites["arrow"].gameObject.SetActive(false);
            SwitchGrid("Permanent");
			StartCoroutine(DoSVPos(0, childGrid));
		}
	}


	/// <summary>
	/// Invalidate redraw for the "Permanent" page; it refreshes the card timers again before
	/// updating the rows.
	/// </summary>
	void RefreshGift7()
	{
		if(GiftPackManager.curGiftPack.GetType()!=typeof(GiftPack7))
		{
			return;
		}
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.MonthCard);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.WeekCard);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.PermanentCard);
		
		GiftPack7 gp =(GiftPack7) GiftPackManager.curGiftPack;
		UIGrid childGrid = mTogList["Permanent"].Grid;
		ListItem_WelfareActivity[] items= childGrid.GetComponentsInChildren<ListItem_WelfareActivity>();
		for (int i = 0; i < gp.giftList.Count; i++)
		{
			items[i].InitGift7(gp.giftList[i],gp.stateList[i]);
		}
		UpdateBottomGift7(gp);
		
	}
	/// <summary>
	/// Layout "4" has no dynamic text; it only makes sure Text4 is enabled.
	/// </summary>
	void UpdateBottomGift7(GiftPack7 gp)
	{
		mLabels ["Text4"].enabled = true;
	}

	/// <summary>
	/// Toggle handler for the DailyCostDiamond page. It reuses bottom layout "1" from the growth
	/// fund, hides the growth-fund background, and points the shared Gift2Pay button at
	/// OnClickGift8Get; ShowGiftPack2 binds it back to payment.
	/// </summary>
	public void ShowGiftPack8()
	{
		UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().SetOutline(UIToggle.current.value);
		if(UIToggle.current.value)
		{
            mNeedReset=false;
			UpdatePack8();
            
            if(mNeedReset)
            {
                Reset();
                return;
            }
            mNeedReset = false;
			curTog = UIToggle.current;
            Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.DailyCostDiamond);

			page1.gameObject.SetActive(false);
			pageOther.gameObject.SetActive(true);
			EnableBtm("1");
			bottom.Find("1/Texture_Gift2Bg").gameObject.SetActive(false);

            GiftPack8 gp = (GiftPack8)UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().myPack;
			GiftPackManager.curGiftPack =gp;;
			// Reads the grid through mTogList instead of curTog; both refer to the same grid,
			// since the key and the toggle were registered together in Init.
			UIGrid childGrid = mTogList["DailyCostDiamond"].Grid;
			ListItem_WelfareActivity[] itemList = childGrid.GetComponentsInChildren<ListItem_WelfareActivity>();
			int childCount = childGrid.transform.childCount;
			for (int i = 0; i < gp.giftList.Count; i++)
			{
				DataProperty.Data data = gp.giftList[i];
                ListItem_WelfareActivity item=null;
				if(i<childCount)
				{
					item =(ListItem_WelfareActivity)childGrid.transform.GetChild(i).GetComponent<ListItem_WelfareActivity>();
				}
				else
				{
					item = UI.CreateListItem<ListItem_WelfareActivity>(childGrid.transform);
				}
				item.gameObject.SetActive(true);
				item.InitGift8(data,gp.stateList[i],gp.AlreadyPay);
			}
			childGrid.GetComponent<UIGrid>().Reposition();
			UpdateBottomGift8(gp);
			invalidateName = "RefreshGift8";
			int targetIndex = Mathf.Clamp(gp.GetUIIdx() - 1, 0, int.MaxValue);
			StartCoroutine(DoSVPos(targetIndex, childGrid));
			mSprites["arrow"].gameObject.SetActive(false);
            SwitchGrid("DailyCostDiamond");
            UIEventListener.Get(mSprites["Gift2Pay"].gameObject).onClick = OnClickGift8Get;
		}
	}

	/// <summary>
	/// Invalidate redraw for DailyCostDiamond; it runs only while a GiftPack8 is current.
	/// </summary>
	void RefreshGift8()
	{
		if(GiftPackManager.curGiftPack.GetType()!=typeof(GiftPack8))
		{
			return;
		}
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.DailyCostDiamond);
		GiftPack8 gp =(GiftPack8) GiftPackManager.curGiftPack;
		UIGrid childGrid = mTogList["DailyCostDiamond"].Grid;
		ListItem_WelfareActivity[] items= childGrid.GetComponentsInChildren<ListItem_WelfareActivity>();
		for (int i = 0; i < gp.giftList.Count; i++)
		{
			items[i].InitGift8(gp.giftList[i],gp.stateList[i],gp.AlreadyPay);
		}
		UpdateBottomGift8(gp);
	}

	/// <summary>
	/// Reuses the growth fund's Text1, Text2 and Gift2Pay in layout "1". It hides the icons next to
	/// the texts, swaps the button caption sprite to "text2" at 96x28, and shows the button only
	/// while CanGetAll is true.
	/// </summary>
	void UpdateBottomGift8(GiftPack8 gp)
	{
		mLabels ["Text1"].text = TEXT.LABEL ("Gift8BtmTxt1");
        mLabels["Text1"].transform.GetComponentInChildren<UISprite>().enabled=false;
        mLabels["Text2"].transform.GetComponentInChildren<UISprite>().enabled=false;
		mLabels ["Text2"].text =string.Format( TEXT.LABEL ("Gift8BtmTxt2"), gp.EndTime);
		mSprites ["Gift2Pay"].gameObject.SetActive(gp.CanGetAll);
        mSprites["Gift2Text"].spriteName = "text2";
        mSprites["Gift2Text"].SetDimensions(96, 28);
	}

	/// <summary>
	/// Toggle handler for the AccumulateDiamond page. It shares layout "3" and the Gift4Get button
	/// with the accumulate-reward page and rebinds that button to OnClickGift9Get.
	/// </summary>
	public void ShowGiftPack9()
	{
		UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().SetOutline(UIToggle.current.value);
		if(UIToggle.current.value)
		{
            mNeedReset=false;
			UpdatePack9();

            if(mNeedReset)
            {
                Reset();
                return;
            }
            mNeedReset = false;
			curTog = UIToggle.current;
			page1.gameObject.SetActive(false);
			pageOther.gameObject.SetActive(true);
			EnableBtm("3");

			GiftPack9 gp = (GiftPack9)UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().myPack;
			GiftPackManager.curGiftPack =gp;

			UIGrid childGrid = mTogList["AccumulateDiamond"].Grid;
			ListItem_WelfareActivity[] itemList = childGrid.GetComponentsInChildren<ListItem_WelfareActivity>();
			int childCount = childGrid.transform.childCount;
			for (int i = 0; i < gp.giftList.Count; i++)
			{
				DataProperty.Data data = gp.giftList[i];
				ListItem_WelfareActivity item=null;
				if(i<childCount)
				{
					item =(ListItem_WelfareActivity)childGrid.transform.GetChild(i).GetComponent<ListItem_WelfareActivity>();
				}
				else
				{
					item = UI.CreateListItem<ListItem_WelfareActivity>(childGrid.transform);
				}
				item.gameObject.SetActive(true);
				item.InitGift9(data,gp.stateList[i],gp.AlreadyPay);
			}
			childGrid.GetComponent<UIGrid>().Reposition();
			UpdateBottomGift9(gp);
			invalidateName = "RefreshGift9";
			int targetIndex = Mathf.Clamp(gp.GetUIIdx() - 1, 0, int.MaxValue);
			StartCoroutine(DoSVPos(targetIndex, childGrid));
			mSprites["arrow"].gameObject.SetActive(false);
            SwitchGrid("AccumulateDiamond");
            UIEventListener.Get(mSprites["Gift4Get"].gameObject).onClick = OnClickGift9Get;
		}
	}

	/// <summary>
	/// Invalidate redraw for AccumulateDiamond; it runs only while a GiftPack9 is current.
	/// </summary>
	void RefreshGift9()
	{
		if(GiftPackManager.curGiftPack.GetType()!=typeof(GiftPack9))
		{
			return;
		}

		GiftPack9 gp =(GiftPack9) GiftPackManager.curGiftPack;
		UIGrid childGrid = mTogList["AccumulateDiamond"].Grid;
		ListItem_WelfareActivity[] items= childGrid.GetComponentsInChildren<ListItem_WelfareActivity>();
		for (int i = 0; i < gp.giftList.Count; i++)
		{
			items[i].InitGift9(gp.giftList[i],gp.stateList[i],gp.AlreadyPay);
		}
		UpdateBottomGift9(gp);
	}

	/// <summary>
	/// Uses the same label key and button as UpdateBottomGift4, filled from this pack's RestTime
	/// and CanGetAll.
	/// </summary>
	void UpdateBottomGift9(GiftPack9 gp)
	{
		mLabels ["Text3"].text = string.Format (TEXT.LABEL ("Gift4RestTime"), gp.RestTime);
		mSprites ["Gift4Get"].gameObject.SetActive(gp.CanGetAll);
	}

    /// <summary>
    /// Toggle handler for the page keyed "Privilege". Rows are revealed one tier at a time: rows
    /// are shown until the first row whose state is 0, and every row after it is hidden. The loop
    /// also stops after the first gift whose Level is above the player's VIP level. That row is
    /// still drawn, but rows after it are neither touched nor created.
    /// </summary>
    public void ShowGiftPack10()
    {
        UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().SetOutline(UIToggle.current.value);
        if (UIToggle.current.value)
        {
            mNeedReset=false;
            UpdatePack10();

            if(mNeedReset)
            {
                Reset();
                return;
            }
            mNeedReset = false;
            curTog = UIToggle.current;
            Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.PrivilegeGiftCostDiamond);

            if (petObj != null)
            {
                GameObject.DestroyImmediate(petObj);
                GameObject.DestroyImmediate(charObj);
            }
            page1.gameObject.SetActive(false);
            pageOther.gameObject.SetActive(true);
            EnableBtm("2");

            GiftPack10 gp = (GiftPack10)UIToggle.current.GetComponent<ListItem_WelfareActivityTog>().myPack;
            GiftPackManager.curGiftPack = gp; ;
            UIGrid childGrid = curTog.GetComponent<ListItem_WelfareActivityTog>().Grid;

            int childCount = childGrid.transform.childCount;
            bool isFirBuy = false;
            for (int i = 0; i < gp.giftList.Count; i++)
            {
                DataProperty.Data data = gp.giftList[i];
                ListItem_WelfareActivity item = null;
                if (i < childCount)
                {
                    item = (ListItem_WelfareActivity)childGrid.transform.GetChild(i).GetComponent<ListItem_WelfareActivity>();
                }
                else
                {
                    item = UI.CreateListItem<ListItem_WelfareActivity>(childGrid.transform);
                }
                // Example: with states [1, 0, 0] and all levels within VIP, row 0 is shown, row 1
                // is shown and sets isFirBuy, and row 2 is hidden. Hidden rows are not
                // re-initialised here.
                if (isFirBuy)
                {
                    item.gameObject.SetActive(false);
                }
                else
                {
                    item.gameObject.SetActive(true);
                    item.InitGift10(data, gp.stateList[i], gp.getNumList[i],gp.shortList[i]);
                }
                if(gp.stateList[i] == 0)
                {
                    isFirBuy = true;
                }

                if (data.GetInt("Level") > VIPManager.Inst.VIPLevel)
                {
                    break;
                }
            }


            childGrid.GetComponent<UIGrid>().Reposition();
            UpdateBottomGift10(gp);
            invalidateName = "RefreshGift10";
            StartCoroutine(DoSVPos(0, childGrid));
            SwitchGrid("Privilege");
        }

    }


    /// <summary>
    /// Invalidate redraw for the privilege page. It uses GetChild(i) directly, so inactive rows are
    /// included, and it re-initialises every row up to the break, hidden ones too. It expects the
    /// grid to already hold a child for each index the loop reaches.
    /// </summary>
    void RefreshGift10()
    {
        if (GiftPackManager.curGiftPack.GetType() != typeof(GiftPack10))
        {
            return;
        }
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.PrivilegeGiftCostDiamond);

        GiftPack10 gp = (GiftPack10)GiftPackManager.curGiftPack;
        UIGrid childGrid = mTogList["Privilege"].Grid;
        bool isFirBuy = false;
        for (int i = 0; i < gp.giftList.Count; i++)
        {
            ListItem_WelfareActivity item = childGrid.transform.GetChild(i).GetComponent<ListItem_WelfareActivity>();
            if (isFirBuy)
            {
                item.gameObject.SetActive(false);
            }
            else
            {
                item.gameObject.SetActive(true);
            }
            item.InitGift10(gp.giftList[i], gp.stateList[i], gp.getNumList[i],gp.shortList[i]);
            if (gp.stateList[i] == 0)
            {
                isFirBuy = true;
            }

            if (gp.giftList[i].GetInt("Level") > VIPManager.Inst.VIPLevel)
            {
                break;
            }
        }
        UpdateBottomGift10(gp);
    }


    /// <summary>
    /// Text21 is filled from the "Num" field of the first gift, so giftList must not be empty.
    /// </summary>
    void UpdateBottomGift10(GiftPack10 gp)
    {
        mSprites["Info"].gameObject.SetActive(false);
        mLabels["Text21"].text = string.Format(TEXT.LABEL("Gift10BtmTxt1"), gp.giftList[0].GetInt("Num"));
        mLabels["Text22"].text = TEXT.LABEL("Gift10BtmTxt2");

    }

	/// <summary>
	/// Enables the bottom bar and shows only the direct child whose name equals name, hiding the
	/// rest. Layouts in use: "1" for the growth fund and DailyCostDiamond, "2" for SantoFund, daily
	/// reward, daily cost and privilege, "3" for both accumulate pages, and "4" for the "Permanent"
	/// page.
	/// </summary>
	void EnableBtm(string name)
	{
		bottom.GetComponent<UISprite>().enabled=true;
		foreach(Transform t in bottom)
		{
			t.gameObject.SetActive((name == t.name));
		}
	}

	/// <summary>
	/// Keeps the panel holding the left toggle list two depth levels above this panel.
	/// </summary>
	protected override void OnSetDepth()
	{
		gridLeft.parent.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 2;
	}

	/// <summary>
	/// Sends the recharge-quest check first, then builds the tab selection one frame later in
	/// DoOpen.
	/// </summary>
	protected override void OnOpen()
	{
		CheckFinishTask();
		StartCoroutine(DoOpen());
	}

	/// <summary>
	/// Sends a single RechargeQuestComplete request if any quest in QuestManager.questDic is a
	/// recharge type, however many there are, and sends nothing otherwise.
	/// </summary>
	void CheckFinishTask()
	{
		bool b = false;
		foreach (Quest q in QuestManager.questDic.Values)
		{
			if (q.IsRechargeType)
			{
				b = true;
				break;
			}
		}

		if (b)
		{
			NET.GAME_REQ.RechargeQuestComplete();
		}
	}

	/// <summary>
	/// Waits a frame before updating visibility so the panel is set up, and another frame before
	/// selecting so the visibility changes have applied. A pending TargetName wins over the first
	/// open tab.
	/// </summary>
	IEnumerator DoOpen()
	{
		yield return new WaitForEndOfFrame ();
		UpdateItemList();
		yield return new WaitForEndOfFrame ();

		if(TargetName!=string.Empty)
		{
			SwitchGrid(TargetName,true);
			TargetName = string.Empty;
		}
		else
		{
            var tog = FindFirOpen();
            SwitchGrid(tog.Key, true);
		}
		mScroll.ResetPosition();
	}

    /// <summary>
    /// Returns the first toggle item in mTogList whose content grid is active, or null when none
    /// is. SwitchGrid leaves the selected pack's grid active, and CheckPackOpen activates the grid
    /// of every timed pack it finds enabled.
    /// </summary>
    ListItem_WelfareActivityTog FindFirOpen()
    {

        ListItem_WelfareActivityTog tog = null;
        foreach (var t in mTogList.Values)
        {
            if (t.Grid.gameObject.activeSelf)
            {
                tog = t;
                break;
            }
        }

        return tog;
    }

	/// <summary>
	/// Calls the method named in invalidateName through Unity's Invoke, so the string must exactly
	/// match a method on this component (one of the RefreshGiftN methods).
	/// </summary>
	protected override void OnInvalidate ()
	{
		Invoke (invalidateName, 0f);
	}

	protected override void OnClose(){}

	/// <summary>
	/// Hides the panel, unregisters it from UI, and destroys its GameObject, so the next open
	/// builds a new instance through OnAwake.
	/// </summary>
	void OnClickClose(GameObject go)
	{
		SetVisible (false);
		UI.RemovePanel (this);
        DestroyImmediate(gameObject);
	}

	/// <summary>
	/// Fills the detail popup only for GiftPack5 and GiftPack6; for any other current pack,
	/// whatever text it held before is shown unchanged.
	/// </summary>
	void OnClickInfo(GameObject go)
	{
		if(GiftPackManager.curGiftPack!=null)
		{
			if(GiftPackManager.curGiftPack.GetType()==typeof(GiftPack5))
			{
				mLabels["DetailTitle"].text=TEXT.LABEL("Gift5DetailTitle");
				mLabels["Detail"].text = TEXT.LABEL("Gift5DetailContent");

			}
			else if(GiftPackManager.curGiftPack.GetType()==typeof(GiftPack6))
			{
				mLabels["DetailTitle"].text=TEXT.LABEL("Gift6DetailTitle");
				mLabels["Detail"].text = TEXT.LABEL("Gift6DetailContent");
			}
		}
		detail.gameObject.SetActive(true);
	}

	/// <summary>
	/// Clicking the mask closes the detail popup that OnClickInfo opened.
	/// </summary>
	void OnClickMask(GameObject go)
	{
		detail.gameObject.SetActive(false);
	}
}
