/*
 * Shows a dungeon result screen: stars earned and rewards from the PKS_ZC_DUNGEON_REWARD given to
 * SetRes. While that reward is null, stars and rewards are left untouched. OnOpen turns off auto
 * hunt, slides the panel in from above on timed coroutines and calls Invalidate, which schedules
 * the star coroutines and builds the reward grid. Gold and wonderland coin totals go to labels,
 * while items and pets are merged by data ID into one grid icon each. OnClose sets
 * PLAYER.IsFromWonder and destroys the grid icons so the next result starts empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DataProperty;
using static NET;
using Message.Server.Game.Protocol.ZC;
public class Panel_WonderLandRes : IPanel 
{
	Dictionary<string, UILabel>		mLabels;
	Dictionary<string, UISprite>	mSprites;

	/// <summary>
	/// Result last passed to SetRes; it is not cleared on close, so a later open without SetRes
	/// redraws the same result.
	/// </summary>
	PKS_ZC_DUNGEON_REWARD mReward;

	UIScrollView mItemRoot;
	Transform mGrid;
	Transform mGold;
	Transform mWonderLandCoin;
	Transform mStar;

	/// <summary>
	/// Created once under each enabled star sprite and kept hidden until the matching PlayStar
	/// coroutine shows it.
	/// </summary>
	GameObject EffStar1;
	GameObject EffStar2;
	GameObject EffStar3;
	GameObject EffLight;

	protected override void OnAwake()
	{
		UI.AddPanel<Panel_WonderLandRes>(this);
		mLabels = UI.GetUIElement<UILabel>(this.transform);
		mSprites = UI.GetUIElement<UISprite>(this.transform);
		mItemRoot = this.transform.FindChild ("Item").FindChild ("ItemRoot").GetComponent<UIScrollView> ();
		mGrid = mItemRoot.GetComponent<Transform> ().FindChild ("GridRoot");
		mStar = this.transform.FindChild ("Star");
		EffStar1 = OBJ.CreateObject ("Effect/Eff_Prefab/Eff_UI/Eff_UI_Common/Eff_UI_jiesuan_xingxing", 
		                             mStar.Find ("Sprite_Star1Enable"), true);
		EffStar1.gameObject.SetActive (false);
		
		EffStar2 = OBJ.CreateObject ("Effect/Eff_Prefab/Eff_UI/Eff_UI_Common/Eff_UI_jiesuan_xingxing", 
		                             mStar.Find ("Sprite_Star2Enable"), true);
		EffStar2.gameObject.SetActive (false);

		EffStar3 = OBJ.CreateObject ("Effect/Eff_Prefab/Eff_UI/Eff_UI_Common/Eff_UI_jiesuan_xingxing", 
		                             mStar.Find ("Sprite_Star3Enable"), true);
		EffStar3.gameObject.SetActive (false);
		
		EffLight = OBJ.CreateObject ("Effect/Eff_Prefab/Eff_UI/Eff_UI_Common/Eff_UI_ShengLi_JieSuan2", mStar, true);
		EffLight.gameObject.SetActive (false);
		
		mGold = mSprites["Gold"].transform.parent.transform;
		mWonderLandCoin = mSprites["WonderLand"].transform.parent.transform;
		SetShowPosition(new Vector2(0, 0));
	}

	protected override void OnOpen()
	{
		UI.curDungeonResPanel = this;
		// Starts 925 units above its resting point; Open_delaytime tweens it to zero after 0.41
		// seconds.
		transform.localPosition = (Vector2)(new Vector2 (0, 925));

		// Auto hunt is reset only if the player info panel reports it on, but auto hunt mode is
		// disabled every time.
		if (UI.GetPanel<Panel_PlayerInfoSimple> ().IsAutoHunt ())
		{
			PLAYER.ResetAuto (false);
		}
		
		PLAYER.DisableAutoHuntMode();

		Invalidate ();
		StartCoroutine(SOUND.PlaySoundDelay("Sound/system/dun_complete2", 0.15f, false));

		// Timeline from open: sound at 0.15 s, side panels hidden at 0.35 s, then hidden again at
		// 0.41 s along with the time-scale restore and slide-in.
		StartCoroutine (Close_PlayerInfo (0.35f));
		StartCoroutine (Open_delaytime (0.41f));
		PlayLight ();
	}

	protected override void OnInvalidate ()
	{
		UpdateStar();
		UpdateReward();			
	}

	/// <summary>
	/// Resets all three stars to the disabled look, then schedules one coroutine per earned star,
	/// starting at 1 s and about 0.55 s apart. CheckEnd fires shortly after the last star: with
	/// three stars, star 3 starts at 2.1 s and the finish comes at 2.5 s. A StarCount outside 1 to
	/// 3 schedules nothing, so isFinish is not set here.
	/// </summary>
	void UpdateStar()
	{
        if (mReward == null) {
            return;
        }

		EffStar1.gameObject.SetActive (false);
		EffStar2.gameObject.SetActive (false);	
		EffStar3.gameObject.SetActive (false);
		for (int i = 0; i < 3; i ++)
		{
			mSprites["Star" + (i + 1) + "Enable"].alpha = 0;
			mSprites["Star"+ (i + 1) + "Disable"].alpha = 1;
		}

		switch(mReward.StarCount)
		{
		case 1:
			StartCoroutine(PlayStar1(1f));
			StartCoroutine (CheckEnd (1.5f));
			break;
		case 2:
			StartCoroutine(PlayStar1(1f));
			StartCoroutine(PlayStar2(1.55f));
			StartCoroutine (CheckEnd (1.9f));
			break;
		case 3:
			StartCoroutine(PlayStar1(1f));
			StartCoroutine(PlayStar2(1.55f));
			StartCoroutine(PlayStar3(2.1f));
			StartCoroutine (CheckEnd (2.5f));
			break;
		}
	}

	/// <summary>
	/// Checks at each end of frame until time seconds of Time.time have passed, then sets isFinish.
	/// </summary>
	IEnumerator CheckEnd(float time)
	{
		float lastTime = Time.time;
		while(Time.time - lastTime < time)
		{
			yield return new WaitForEndOfFrame();
		}
		isFinish = true;
	}

	IEnumerator Close_PlayerInfo(float delaytime)
	{
		yield return new WaitForSeconds (delaytime);
		UI.GetPanel<Panel_PlayerInfoSimple> ().SetVisible (false, false, false);
		UI.SetVisiblePanel<Panel_Attack> (false, false);
		UI.SetVisiblePanel<Panel_MiniMap> (false, false);
	}

	IEnumerator Open_delaytime(float delaytime)
	{
		yield return new WaitForSeconds (delaytime);
		UI.GetPanel<Panel_PlayerInfoSimple> ().SetVisible (false, false, false);
		UI.SetVisiblePanel<Panel_Attack> (false, false);
		UI.SetVisiblePanel<Panel_MiniMap> (false, false);
		
		// Restores normal speed; the fixed step becomes 0.03 times the scale, i.e. 0.03 s.
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.03f * Time.timeScale;
		
		SOUND.PlaySound ("Sound/system/sys_status_wiz_up");
		
		TweenPosition.Begin(this.gameObject, 0.25f, (Vector3)Vector2.zero);
	}
	
	/// <summary>
	/// The sound and effect start at delaytime, and the sprites switch 0.3 s later so the effect
	/// plays before the lit star appears; PlayStar2 and PlayStar3 repeat this for their own stars.
	/// </summary>
	IEnumerator PlayStar1(float delaytime)
	{
		yield return new WaitForSeconds (delaytime);
		SOUND.PlaySound ("Sound/system/dun_star",false,null);
		EffStar1.gameObject.SetActive (true);	
		
		yield return new WaitForSeconds (0.3f);
		mSprites["Star1Disable"].alpha = 0;
		mSprites["Star1Enable"].alpha = 1;
	}
	
	IEnumerator PlayStar2(float delaytime)
	{
		yield return new WaitForSeconds (delaytime);
		SOUND.PlaySound ("Sound/system/dun_star",false,null);
		
		EffStar2.gameObject.SetActive (true);
		
		yield return new WaitForSeconds (0.3f);
		mSprites["Star2Disable"].alpha = 0;
		mSprites["Star2Enable"].alpha = 1;
	}
	
	IEnumerator PlayStar3(float delaytime)
	{
		yield return new WaitForSeconds (delaytime);
		SOUND.PlaySound ("Sound/system/dun_star",false,null);
		EffStar3.gameObject.SetActive (true);
		
		yield return new WaitForSeconds (0.3f);
		mSprites["Star3Disable"].alpha = 0;
		mSprites["Star3Enable"].alpha = 1;
	}

	void PlayLight()
	{
		SOUND.PlaySound ("Sound/system/jjc_huanhu",false,null);
		EffLight.gameObject.SetActive (true);
	}

	/// <summary>
	/// Sums gold and wonderland coin over all entries and merges items and pets by data ID. If
	/// ParseReward returns null for any entry, the method returns at once, leaving the top rows
	/// hidden and creating no icons.
	/// </summary>
	void UpdateReward()
	{		
		if (mReward == null)
			return;

		ClearAboveReward ();

		UIGrid grid = mGrid.GetComponent<UIGrid> ();

		int gold = 0;
		int exp = 0;
		int WonderLandCoin = 0;

		Dictionary<int ,PLAYER.RewardInfo> itemsInDungeon = new Dictionary<int, PLAYER.RewardInfo>();
      
      for (int i = 0; i < mReward.Rewards.Count; i++)
       {
          PKS_ZC_REWARD_ITEM item = mReward.Rewards [i];
          int rewardID = item.RewardId;
          // Num arrives as a string, so every total parses it with int.Parse.
          PLAYER.RewardInfo info = PLAYER.ParseReward (rewardID.ToString (), item.Number);
          
          if (info == null)
              return;
          
          if (info.Type == PLAYER.RewardInfo.RewardType.EXP)
          {
              exp += int.Parse (info.Num);
          }
          else if (info.Type == PLAYER.RewardInfo.RewardType.GOLD)
          {
              gold += int.Parse (info.Num);
          }
          else if (info.Type == PLAYER.RewardInfo.RewardType.WONDERLAND_COIN)
          {
              WonderLandCoin += int.Parse (info.Num);
          }
          else if (info.Type == PLAYER.RewardInfo.RewardType.ITEM || info.Type == PLAYER.RewardInfo.RewardType.PET)
          {
              int num = int.Parse (info.Num);
              int tempnum = 0;
              //是否重复 加载是否递加数据
              if (!itemsInDungeon.ContainsKey (info.DataInfo.ID))
              {
                  itemsInDungeon.Add (info.DataInfo.ID, info);
              }
              else
              {
                  tempnum = int.Parse (itemsInDungeon [info.DataInfo.ID].Num);
              }
              
              itemsInDungeon [info.DataInfo.ID].Num = (tempnum + num).ToString ();
          }
      }

       EnableAboveReward (true);
               
       mLabels["GoldVal"].text = TEXT.LABEL("Gold") + gold;
       mLabels["WonderLandVal"].text = TEXT.LABEL("WonderLandCoin") + ":" + WonderLandCoin;
               
       Dictionary<int ,PLAYER.RewardInfo>.ValueCollection itemsValueCollection = itemsInDungeon.Values;
               
       foreach (PLAYER.RewardInfo rewardInfo in itemsValueCollection)
       {
           // One icon per merged entry; any type other than ITEM is shown as PET, since only those
           // two types reach the dictionary.
           ListItem_DungeonItem icon = UI.CreateListItem<ListItem_DungeonItem> (mGrid, Vector3.zero, null, "UI/ListItem/Dungeon/");
           icon.Atlas = rewardInfo.AtlasName;
           icon.Icon = rewardInfo.Icon;
           icon.SetData (rewardInfo.DataInfo);
           if (rewardInfo.Type == PLAYER.RewardInfo.RewardType.ITEM)
           {
             icon.SetType (ListItem_DungeonItem.ItemType.ITEM);
           }
           else
           {
             icon.SetType (ListItem_DungeonItem.ItemType.PET);
           }

           icon.Num = rewardInfo.Num;
           Share.CardInfo card = new Share.CardInfo(rewardInfo.DataInfo);
           icon.OnAvalidate(false);
           StartCoroutine(icon.PlayItemAnimator(0.8f, "UI/Controller/ListItem_DungeonItem1"));
         }

            // Lays out all the new icons once they have been created.
            grid.Reposition ();


		
	}

	/// <summary>
	/// UpdateReward adds icons without removing old ones, so clearing here stops one result's icons
	/// from stacking with the next.
	/// </summary>
	protected override void OnClose ()
	{
		PLAYER.IsFromWonder = true;
		ClearAboveReward ();
		ClearOriginItem ();
	}

	void EnableAboveReward(bool enable)
	{
		mGold.gameObject.SetActive(enable);
		mWonderLandCoin.gameObject.SetActive (enable);
	}

	void ClearAboveReward()
	{
		EnableAboveReward (false);
	}

	void ClearOriginItem()
	{
		if (mGrid == null)
		{
			return;
		}
		
		// Collects active icons under the grid, including nested ones; Unity destroys them at the
		// end of the frame.
		ListItem_DungeonItem[] rewards = mGrid.GetComponentsInChildren<ListItem_DungeonItem> ();
		
		foreach (ListItem_DungeonItem var in rewards)
		{
			GameObject.Destroy (var.gameObject);
		}
	}
	
	/// <summary>
	/// Must be called before opening or Invalidate for the new result to be drawn.
	/// </summary>
	public void SetRes(PKS_ZC_DUNGEON_REWARD reward)
	{
		mReward = reward;
	}
}
