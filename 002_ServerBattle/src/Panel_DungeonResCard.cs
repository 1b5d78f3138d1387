/*
 * Runs the card lottery shown after a dungeon: four face-down slots are filled from a list of card
 * and pet ids, and the player picks slots one at a time, paying the cost set for each pick. A
 * click checks currency against the DungeonLotteryConfig cost entry for the current step and asks
 * the server through PLAYER.SelectLottery. The reply fills and flips the chosen slot, prices the
 * rest and shows Confirm. Each flip is two TweenRotation halves chained through onFinished: turn
 * edge-on, swap the face, turn back. A countdown started on open auto-picks the first slot near
 * its end and leaves the dungeon at zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;
using System;
using DataProperty;
using Share;


public class Panel_DungeonResCard : IPanel
{
	/// <summary>
	/// Card items found under the panel in hierarchy order; element i goes with the widgets whose
	/// names end in i+1, so element 0 uses "Bg1", "Price1" and "Cost1".
	/// </summary>
	private ListItem_DungeonLettery[] cardGOList;
	/// <summary>
	/// Labels and sprites keyed by object name, so slot widgets are reached as a prefix plus a slot
	/// number, for example "Cost3".
	/// </summary>
	private Dictionary<string, UILabel> mLabels ;
	private Dictionary<string, UISprite> mSprites ;


	private List<CardInfo> cardList = new List<CardInfo>();
	private List<PetInfo> petList = new List<PetInfo> ();
	
	private ListItem_DungeonLettery curSelCard;
	
	/// <summary>
	/// Count of accepted picks. It indexes the cost entry for the next pick and is sent to the
	/// server, and the timer treats zero as no pick made yet.
	/// </summary>
	private int step;
	
	private int rotateStep;
	private float rotate_duration = 0.1f;
	private float rotate_delay = 0.05f;
	
	/// <summary>
	/// Set while DoRotateAll runs, so RotateAll ignores further calls until the pass ends.
	/// </summary>
	private bool isStart;
	
	/// <summary>
	/// Countdown length in seconds; OnOpen sets it to 15 or 30 before the timer starts.
	/// </summary>
	private int limitSec = 30;

	/// <summary>
	/// While true, finishing card 4's flip chains the reveal-all pass. Selecting slot 4 clears it,
	/// and OnClose sets it back.
	/// </summary>
	private bool isRotateAll = true;

	/// <summary>
	/// Pet ids (40000000 and up) fill slots from 4 downward, and other ids fill slots from 1
	/// upward. With two pets and two cards, the pets take slots 4 and 3 and the cards take slots 1
	/// and 2. Only card entries go to the card items' Init. Pet icons are sized 120 with the icon
	/// background hidden, while card icons are sized 90 with it shown.
	/// </summary>
	public void Init (List<int> cardIdList)
	{
		cardList.Clear ();
		petList.Clear ();
		foreach(int cardId in cardIdList)
		{
			if(cardId >= 40000000){
				DataProperty.Data dt = DataProperty.DataListManager.inst.GetData ("Pet", cardId);
				Share.PetInfo pi = new PetInfo (dt);
				petList.Add(pi);
			}
			else{
				CardInfo item = new CardInfo (0, cardId);
				cardList.Add (item);
			}
		}
		for (int i=0; i<petList.Count; i++) {
			UI.UpdateItemIconSprite (mSprites["Icon"+(4-i)], petList [i].AtlasName, petList [i].IconName);
			mLabels ["Name" + (4-i)].text = petList [i].Name;
			mLabels ["Name" + (4-i)].color = COLOR_CARD.GetQualityColor (petList [i].Quality);
			PLAYER.UpdateItemEdge (mSprites ["IconBorder" + (4-i)], petList [i]);
			mSprites["IconBorder"+(4-i)].depth = 4;
			mSprites["IconBg"+(4-i)].enabled = false;
			mSprites["Icon"+(4-i)].SetDimensions(120, 120);
			mSprites["IconBorder"+(4-i)].SetDimensions(90, 90);
		}
		for (int i=0; i<cardList.Count; i++) {
			UI.UpdateItemIconSprite (mSprites["Icon"+(i+1)], cardList [i].AtlasName, cardList [i].IconName);
			mLabels ["Name" + (i+1)].text = cardList [i].Name;
			mLabels ["Name" + (i+1)].color = COLOR_CARD.GetQualityColor (cardList [i].Quality);
			PLAYER.UpdateItemEdge (mSprites ["IconBorder" + (i+1)], cardList [i]);
			mSprites["IconBorder"+(i+1)].depth = 4;
			mSprites["IconBg"+(i+1)].enabled = true;
			cardGOList [i].Init (cardList [i]);
			mSprites["Icon"+(i+1)].SetDimensions(90, 90);
			mSprites["IconBorder"+(i+1)].SetDimensions(90, 90);
		}
	}
	
	/// <summary>
	/// First half of a flip: turns the card edge-on, 90 degrees about Y, then ShowCard1 finishes
	/// it. Cards 2 to 4 repeat this pattern for their own slots.
	/// </summary>
	public void RotateCard1()
	{
		TweenRotation tr = TweenRotation.Begin (cardGOList[0].gameObject, rotate_duration, Quaternion.Euler(0f, 90f, 0f));
		List<EventDelegate> eventList = new List<EventDelegate>();
		eventList.Add(new EventDelegate(ShowCard1));
		tr.onFinished = eventList;
	}
	
	/// <summary>
	/// Hides the card's texture, shows the face background and hides the price, then turns the card
	/// back flat.
	/// </summary>
	private void ShowCard1()
	{
		cardGOList[0].GetComponent<UITexture>().enabled = false;
		mSprites["Bg1"].alpha = 1;
		mSprites["Price1"].alpha = 0;
		TweenRotation tr = TweenRotation.Begin (cardGOList[0].gameObject, rotate_duration, Quaternion.identity); 
	}
	
	/// <summary>
	/// Return half used by the reveal-all pass: restores the texture and hides the face background
	/// while the card is edge-on, then turns it back flat.
	/// </summary>
	private void HideCard1()
	{
		cardGOList[0].GetComponent<UITexture>().enabled = true;
		mSprites["Bg1"].alpha = 0;
		TweenRotation tr = TweenRotation.Begin (cardGOList[0].gameObject, rotate_duration, Quaternion.identity); 
	}
	
	public void RotateCard2()
	{
		TweenRotation tr = TweenRotation.Begin (cardGOList[1].gameObject, rotate_duration, Quaternion.Euler(0f, 90f, 0f));
		List<EventDelegate> eventList = new List<EventDelegate>();
		eventList.Add(new EventDelegate(ShowCard2));
		tr.onFinished = eventList;
	}
	
	private void ShowCard2()
	{
		cardGOList[1].GetComponent<UITexture>().enabled = false;
		mSprites["Bg2"].alpha = 1;
		mSprites["Price2"].alpha = 0;
		TweenRotation tr = TweenRotation.Begin (cardGOList[1].gameObject, rotate_duration, Quaternion.identity); 
	}
	
	private void HideCard2()
	{
		cardGOList[1].GetComponent<UITexture>().enabled = true;
		mSprites["Bg2"].alpha = 0;
		TweenRotation tr = TweenRotation.Begin (cardGOList[1].gameObject, rotate_duration, Quaternion.identity); 
	}
	
	public void RotateCard3()
	{
		TweenRotation tr = TweenRotation.Begin (cardGOList [2].gameObject, rotate_duration, Quaternion.Euler(0f, 90f, 0f));
		List<EventDelegate> eventList = new List<EventDelegate>();
		eventList.Add(new EventDelegate(ShowCard3));
		tr.onFinished = eventList;
	}
	
	private void ShowCard3()
	{
		cardGOList[2].GetComponent<UITexture>().enabled = false;
		mSprites["Bg3"].alpha = 1;
		mSprites["Price3"].alpha = 0;
		TweenRotation tr = TweenRotation.Begin (cardGOList[2].gameObject, rotate_duration, Quaternion.identity); 
	}
	
	private void HideCard3()
	{
		cardGOList[2].GetComponent<UITexture>().enabled = true;
		mSprites["Bg3"].alpha = 0;
		TweenRotation tr = TweenRotation.Begin (cardGOList[2].gameObject, rotate_duration, Quaternion.identity); 
	}
	
	public void RotateCard4()
	{
		TweenRotation tr = TweenRotation.Begin (cardGOList [3].gameObject, rotate_duration, Quaternion.Euler(0f, 90f, 0f));
		List<EventDelegate> eventList = new List<EventDelegate>();
		eventList.Add(new EventDelegate(ShowCard4));
		tr.onFinished = eventList;
	}
	
	private void ShowCard4()
	{
		cardGOList[3].GetComponent<UITexture>().enabled = false;
		mSprites["Bg4"].alpha = 1;
		mSprites["Price4"].alpha = 0;
		TweenRotation tr = TweenRotation.Begin (cardGOList[3].gameObject, rotate_duration, Quaternion.identity); 
		// Replaces the finish list of the return tween, so the reveal-all pass starts only once
		// card 4 is flat again.
		if (isRotateAll) 
		{
			List<EventDelegate> eventList = new List<EventDelegate>();
			eventList.Add(new EventDelegate(RotateAll));
			tr.onFinished = eventList;
		}
	}
	
	private void HideCard4()
	{
		cardGOList[3].GetComponent<UITexture>().enabled = true;
		mSprites["Bg4"].alpha = 0;
		TweenRotation tr = TweenRotation.Begin (cardGOList[3].gameObject, rotate_duration, Quaternion.identity); 
	}
	
	/// <summary>
	/// isStart stops a second reveal-all pass from overlapping one already running.
	/// </summary>
	private void RotateAll()
	{
		if (isStart)
			return;
		StartCoroutine (DoRotateAll ());
	}
	
	/// <summary>
	/// After a one-second pause, turns the four cards edge-on one after another, each starting just
	/// over rotate_delay (0.05 s) after the last. Each HideCard callback turns its card back with
	/// the texture shown. It then waits two tween lengths (0.2 s), so card 4 is out and back before
	/// isStart is cleared and the Animator cross-fades to State2.
	/// </summary>
	private IEnumerator DoRotateAll()
	{
		isStart = true;
		
		yield return new WaitForSeconds (1.0f);
		
		TweenRotation tr1 = TweenRotation.Begin (cardGOList[0].gameObject, rotate_duration, Quaternion.Euler(0f, 90f, 0f));
		List<EventDelegate> eventList1 = new List<EventDelegate>();
		eventList1.Add(new EventDelegate(HideCard1));
		tr1.onFinished = eventList1;
		
		// Waits frame by frame until more than rotate_delay has passed, which staggers the flips.
		float lastTime = Time.time;
		while(Time.time - lastTime <= rotate_delay)
		{
			yield return new WaitForEndOfFrame ();
		}
		
		TweenRotation tr2 = TweenRotation.Begin (cardGOList[1].gameObject, rotate_duration, Quaternion.Euler(0f, 90f, 0f));
		List<EventDelegate> eventList2 = new List<EventDelegate>();
		eventList2.Add(new EventDelegate(HideCard2));
		tr2.onFinished = eventList2;
		
		lastTime = Time.time;
		while(Time.time - lastTime <= rotate_delay)
		{
			yield return new WaitForEndOfFrame ();
		}
		
		
		TweenRotation tr3 = TweenRotation.Begin (cardGOList[2].gameObject, rotate_duration, Quaternion.Euler(0f, 90f, 0f));
		List<EventDelegate> eventList3 = new List<EventDelegate>();
		eventList3.Add(new EventDelegate(HideCard3));
		tr3.onFinished = eventList3;
		
		lastTime = Time.time;
		while(Time.time - lastTime <= rotate_delay)
		{
			yield return new WaitForEndOfFrame ();
		}
		
		TweenRotation tr4 = TweenRotation.Begin (cardGOList[3].gameObject, rotate_duration, Quaternion.Euler(0f, 90f, 0f));
		List<EventDelegate> eventList4 = new List<EventDelegate>();
		eventList4.Add(new EventDelegate(HideCard4));
		tr4.onFinished = eventList4;
		
		lastTime = Time.time;
		while(Time.time - lastTime <= 2f * rotate_duration)
		{
			yield return new WaitForEndOfFrame ();
		}
		
		isStart = false;
		ChangeOrder ();
	}
	
	private void ChangeOrder()
	{
		GetComponent<Animator> ().enabled = true;
		GetComponent<Animator> ().CrossFade ("State2", 0.01f);
	}

	/// <summary>
	/// Turns on the collider of every card, turned ones included, unlike the end of OnCardSelect,
	/// which keeps turned cards locked.
	/// </summary>
	public void SortFinish()
	{
		foreach (ListItem_DungeonLettery item in cardGOList) {
			item.collider.enabled = true;	
		}
	}

	/// <summary>
	/// Lets the Animator run for about one second on open, after which CloseAnim_Delay disables it.
	/// Nothing happens if there is no Animator.
	/// </summary>
	private void PlayAnim()
	{
		if (GetComponent<Animator> () != null) {
			GetComponent<Animator> ().enabled = true;
			StartCoroutine (CloseAnim_Delay (1f));
		}
	}
		
	private IEnumerator CloseAnim_Delay(float delaytime)
	{
		float lastTime = Time.time;
		while(Time.time - lastTime <= delaytime)
		{
			yield return new WaitForEndOfFrame ();
		}
		GetComponent<Animator> ().enabled = false;
	}

	/// <summary>
	/// Confirm is bound to LeaveDungeon but stays hidden until a pick result arrives; every card
	/// routes its click to OnCardClick.
	/// </summary>
	protected override void OnAwake ()
	{
		UI.AddPanel<Panel_DungeonResCard> (this);
		mLabels = UI.GetUIElement<UILabel> (transform);
		mSprites = UI.GetUIElement<UISprite> (transform);
		cardGOList = transform.GetComponentsInChildren<ListItem_DungeonLettery> ();
		UIEventListener.Get (mSprites ["Confirm"].gameObject).onClick = LeaveDungeon;
		mSprites ["Confirm"].gameObject.SetActive (false);
		foreach (ListItem_DungeonLettery item in cardGOList) {
			UIEventListener.Get (item.gameObject).onClick = OnCardClick;
		}
	}
	
	private void EnableCardCollider(bool isEnable)
	{
		foreach (ListItem_DungeonLettery item in cardGOList) {
			item.collider.enabled = isEnable;	
		}
	}
	
	/// <summary>
	/// Takes the cost for this pick from the '|'-separated cost list at index step, each entry
	/// written as type:amount; type 0 means free. If the player holds less than the amount, it
	/// opens the gold purchase panel or the VIP panel and returns without advancing step. Otherwise
	/// it advances step, sends it with SelectLottery and locks all cards until the reply.
	/// </summary>
	private void OnCardClick(GameObject go)
	{
		SOUND.PlaySound ("Sound/system/dun_fanpai");
		// A WonderLand dungeon's store group takes priority; with no current dungeon the group
		// stays 0.
		int storeGroup = 0;
		if(PLAYER.DungeonResMode == PLAYER.DungeonMode.WonderLand)
		{
			storeGroup = PLAYER.CurWLDungeonInfo.storeGroup;
		}
		else if(PLAYER.CurDungeonInfo != null){
			storeGroup = PLAYER.CurDungeonInfo.storeGroup;
		}
		DataProperty.Data cardData = DataListManager.inst.GetData ("DungeonLotteryConfig", storeGroup);
		string[] costInfo = cardData.GetString("cost").Split('|');
		string[] curCost = costInfo[step].Split(':');
        CurrenciesType costType = (CurrenciesType)ZALVEROUtil.ToInt(curCost[0]);
        if ((int)costType != 0)
        {
            if (PLAYER.Currrencise[costType] < ZALVEROUtil.ToInt(curCost[1]))
            {
                //缺少钱币
                if (costType == CurrenciesType.GOLD)
                {
                    Panel_BuyCoin buyCoin = UI.GetPanel<Panel_BuyCoin>();
                    buyCoin.SetDepth(GetComponent<UIPanel>().depth + 2);
                    buyCoin.Init();
                    buyCoin.SetVisible(true);
                }
                else if (costType == CurrenciesType.Diamond)
                {
                    Panel_VIP vip = UI.GetPanel<Panel_VIP>();
                    vip.Init(Panel_VIP.State.Normal);
                    vip.SetVisible(true);
                }
                return;
            }
        } 
		
		step ++;
		
		curSelCard = go.GetComponent<ListItem_DungeonLettery>();
		PLAYER.SelectLottery(step, OnCardSelect);
		EnableCardCollider(false);
		
		GetComponent<Animator> ().enabled = false;
	}
	
	/// <summary>
	/// Handles the pick reply. It marks the clicked card turned and takes the slot from the last
	/// character of the card's GameObject name, so a name ending in 3 gives slot 3. It then fills
	/// that slot with the won pet or card and flips it. Finally it prices the unturned slots for
	/// the next pick from msg.step and unlocks only those.
	/// </summary>
	private void OnCardSelect(PKS_ZC_DUNGEON_LOTTERY_REWARD msg)
	{
		UI.ReleaseWait ();
		
		curSelCard.isTurned = true;
		int index = ZALVEROUtil.ToInt (curSelCard.name.Substring (curSelCard.name.Length - 1, 1));
		DataProperty.Data data;
		if (msg.itemId >= 40000000) {
			data = DataListManager.inst.GetData ("Pet", msg.itemId);
			UI.UpdateItemIconSprite (mSprites ["Icon" + index], data.GetString ("AtlasName"), data.GetString ("IconName"));
			mLabels ["Name" + index].text = data.GetString ("PetName");
			mLabels ["Name" + index].color = COLOR_CARD.GetQualityColor (data.GetInt ("Quality"));
			PetInfo petInfo = new PetInfo (data);
			PLAYER.UpdateItemEdge (mSprites ["IconBorder" + index], petInfo);
			mSprites["IconBorder"+index].depth = 4;
			mSprites["IconBg"+index].enabled = false;
			mSprites["Icon"+index].SetDimensions(120, 120);
			mSprites["IconBorder"+index].SetDimensions(90, 90);
		} else {
			data = DataListManager.inst.GetData ("Card", msg.itemId);
			UI.UpdateItemIconSprite (mSprites ["Icon" + index], data.GetString ("AtlasName"), data.GetString ("icon"));
			mLabels ["Name" + index].text = data.GetString ("ItemName");
			mLabels ["Name" + index].color = COLOR_CARD.GetQualityColor (data.GetInt ("Quality"));
			CardInfo cardInfo = new CardInfo (data);
			PLAYER.UpdateItemEdge (mSprites ["IconBorder" + index], cardInfo);
			mSprites["IconBorder"+index].depth = 4;
			mSprites["IconBg"+index].enabled = true;
			mSprites["Icon"+index].SetDimensions(90, 90);
			mSprites["IconBorder"+index].SetDimensions(90, 90);
		}
		
		int storeGroup = 0;
		if(PLAYER.DungeonResMode == PLAYER.DungeonMode.WonderLand)
		{
			storeGroup = PLAYER.CurWLDungeonInfo.storeGroup;
		}
		else if(PLAYER.CurDungeonInfo != null){
			storeGroup = PLAYER.CurDungeonInfo.storeGroup;
		}

		switch (index) {
		case 1:
			RotateCard1();
			break;
		
		case 2:
			RotateCard2();
			break;
		
		case 3:
			RotateCard3();
			break;
		
		case 4:
			// Clearing this keeps slot 4's flip from starting the reveal-all pass.
			isRotateAll = false;
			RotateCard4();
			break;
		default:
			break;
		}

		data = DataListManager.inst.GetData ("DungeonLotteryConfig", storeGroup);
		string[] costInfo = data.GetString("cost").Split('|');
		// Past the last cost entry there is no next price. Unturned slots still show their price
		// widgets, which keep their previous coin and amount.
		string[] curCost = msg.step >= costInfo.Length ?  null : costInfo[msg.step].Split(':');
		for (int i=0; i<cardGOList.Length; i++) {
			if(cardGOList[i].isTurned)
				continue;
			mSprites["Price"+(i+1)].alpha = 1;
			if (curCost != null) 
			{
				string coinIcon = Coin.QueryCoinIcon (ZALVEROUtil.ToInt (curCost [0]));
				mSprites["Coin"+(i+1)].spriteName = coinIcon;
				mLabels["Cost"+(i+1)].text = curCost[1].ToString();
            // The cost turns red when the player holds less than the amount, and white otherwise.
            if (PLAYER.Currrencise[ZALVEROUtil.ToInt(curCost[0])] < ZALVEROUtil.ToInt(curCost[1]))
               {
                   mLabels["Cost"+(i+1)].color = Color.red;                   
               }
               else
               {
                   mLabels["Cost"+(i+1)].color = Color.white;
               }               	
			}
		}
		mSprites ["Confirm"].gameObject.SetActive (true);
		EnableCardCollider(true);
		// Turned cards stay unclickable, so each slot is won only once.
		foreach (ListItem_DungeonLettery item in cardGOList) {
			if (item.isTurned)
				item.collider.enabled = false;
		}
	}
	
	/// <summary>
	/// Restores normal time scale and plays the opening sounds. It then picks a 15-second countdown
	/// for the listed dungeon types outside WonderLand, or 30 seconds otherwise, and starts the
	/// timer.
	/// </summary>
	protected override void OnOpen ()
	{
		if (Time.timeScale != 1.0f) {
			Time.timeScale = 1.0f;
			Time.fixedDeltaTime = 0.03f * Time.timeScale;
		}
		SOUND.PlaySound ("Sound/system/dun_fanpai_start");
		StartCoroutine(SOUND.PlaySoundDelay ("Sound/New_Skill/eff_lightning_01", 2.6f));
        UI.GetPanel<Panel_Resources>().SetVisible(true);
		PlayAnim ();
		if (PLAYER.IsInDungeon && PLAYER.DungeonResMode != PLAYER.DungeonMode.WonderLand) {
			if (PLAYER.CurDungeonInfo.DungeonType == 12 ||
				PLAYER.CurDungeonInfo.DungeonType == 18 ||
				PLAYER.CurDungeonInfo.DungeonType == 9 ||
				PLAYER.CurDungeonInfo.DungeonType == 10 ||
				PLAYER.CurDungeonInfo.DungeonType == 11 ||
				PLAYER.CurDungeonInfo.DungeonType == 15 || 
				PLAYER.CurDungeonInfo.DungeonType == 14) {
				limitSec = 15;
			} else {
				limitSec = 30;
			}
		} else {
			limitSec = 30;
		}
		UpdateTimeLabel (limitSec);
		StartCoroutine (DoTimer ());
	}
	
	/// <summary>
	/// Returns the panel to its pre-open state: step 0, cards reset, face down and locked, prices
	/// hidden, and Confirm hidden.
	/// </summary>
	protected override void OnClose ()
	{
		step = 0;
		isRotateAll = true;
		GetComponent<Animator> ().enabled = false;
		curSelCard = null;
		for (int i = 0; i < cardGOList.Length; i++) {
			cardGOList[i].collider.enabled = false;
			cardGOList[i].Reset ();
			mSprites ["Bg" + (i + 1)].alpha = 0f;
			mSprites ["Price" + (i + 1)].alpha = 0f;
		}
		mSprites ["Confirm"].gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Counts whole seconds by checking each frame whether more than one second has passed since
	/// the last tick. Because lastTime resets at the check, each tick runs slightly long. With
	/// limitSec 30 the label shows 29, 28 and so on. Once fewer than 5 seconds remain, the first
	/// card is picked if none was, and cards are locked on every frame. At zero it leaves the
	/// dungeon.
	/// </summary>
	private IEnumerator DoTimer ()
	{
		float lastTime = Time.time;
		int passSec = 0;
		while (passSec < limitSec) {
			if (Time.time - lastTime > 1f) {
				passSec ++;
				UpdateTimeLabel (limitSec - passSec);
				lastTime = Time.time;
			}
			
			if (limitSec - passSec < 5) {
				if (step == 0) {
					OnCardClick (cardGOList[0].gameObject);
				}
				EnableCardCollider (false);	
			}
			yield return new WaitForEndOfFrame ();
		}
		LeaveDungeon (null);
	}
	
	private void UpdateTimeLabel (int second)
	{
		string msg = string.Format (TEXT.MESSAGE ("DungeonQuitTime"), second);
		mLabels ["Time"].text = msg;
	}
	
	/// <summary>
	/// Called by Confirm with its GameObject or by the timer with null. Stops the countdown and any
	/// reveal-all pass, then sends the leave request with the WonderLand or normal dungeon ID,
	/// chosen by IsFromWonder. Finally it hides this panel and the resources panel.
	/// </summary>
	private void LeaveDungeon (GameObject go)
	{
		StopAllCoroutines ();
		if (PLAYER.IsFromWonder) {
			NET.GAME_REQ.Request_DungeonLeave(PLAYER.CurWLDungeonInfo.ID, PLAYER.DungeonUid);
		} else {
			NET.GAME_REQ.Request_DungeonLeave(PLAYER.CurDungeonInfo.ID, PLAYER.DungeonUid);
		}
		
		UI.GetPanel<Panel_PlayerInfoSimple> ().action.CheckCharEvent ();
		UI.GetPanel<Panel_Resources> ().SetVisible (false);
		SetVisible (false);
	}
}
