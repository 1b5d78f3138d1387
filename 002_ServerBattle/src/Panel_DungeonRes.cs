/*
 * Shows the dungeon result screen: a star rating and the rewards from the server's dungeon reward
 * message. SetRes stores that message before the panel opens. OnOpen sets up the confirm button,
 * calls Invalidate, then starts timed coroutines that play sounds, hide the battle HUD panels,
 * reset the time scale and slide the panel in from above. OnInvalidate runs the star and reward
 * updates, which do nothing without a message. The star coroutines light each star in turn, and
 * CheckEnd marks the sequence finished and, five seconds later, leaves the dungeon if CloseUI is
 * set. OnClose destroys the reward list items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DataProperty;
using UnityEngine;

public class Panel_DungeonRes : IPanel
{
	Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    
    /// <summary>
    /// Null until SetRes is called. UpdateStar and UpdateReward return early while it is null.
    /// </summary>
    Message.Server.Game.Protocol.ZC.PKS_ZC_DUNGEON_REWARD mReward;
	
    UIScrollView mItemRoot;
    
    Transform mGrid;
    Transform mStar;
    
    /// <summary>
    /// Star effects are created once in OnAwake as children of each star's enabled sprite. They
    /// stay hidden until their star plays.
    /// </summary>
    GameObject EffStar1;
    GameObject EffStar2;
    GameObject EffStar3;
    GameObject EffLight;
    
    /// <summary>
    /// When true, CheckEnd hides the panel and leaves the dungeon five seconds after the star
    /// sequence ends.
    /// </summary>
    public bool CloseUI = false;


    protected override void OnAwake()
    {
		UI.AddPanel<Panel_DungeonRes>(this);
		
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        
        mItemRoot = transform.FindChild("Item").FindChild("ItemRoot").GetComponent<UIScrollView>();
        mGrid = mItemRoot.GetComponent<Transform>().FindChild("GridRoot");
        
        mStar = transform.FindChild("Star");
        EffStar1 = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_Common/Eff_UI_jiesuan_xingxing", mStar.Find("Sprite_Star1Enable"), true);
        EffStar1.gameObject.SetActive(false);
        EffStar2 = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_Common/Eff_UI_jiesuan_xingxing", mStar.Find("Sprite_Star2Enable"), true);
        EffStar2.gameObject.SetActive(false);
        EffStar3 = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_Common/Eff_UI_jiesuan_xingxing", mStar.Find("Sprite_Star3Enable"), true);
        EffStar3.gameObject.SetActive(false);
        EffLight = OBJ.CreateObject("Effect/Eff_Prefab/Eff_UI/Eff_UI_Common/Eff_UI_ShengLi_JieSuan2", transform, true);
        EffLight.gameObject.SetActive(false);
    }
	
    protected override void OnOpen()
    {
        
        UI.curDungeonResPanel = this;
		// The panel starts 925 units above centre. Open_delaytime tweens it back to the origin.
		transform.localPosition = new Vector2(0,925);

		PLAYER.DisableAutoHuntMode();
        
        //关闭攻击按钮
        if (UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
        {
            PLAYER.ResetAuto(false);
        }

        // Only dungeon type 19 shows the confirm button and attaches its handler. Every other type
        // hides the button.
        if (PLAYER.CurDungeonInfo != null && PLAYER.CurDungeonInfo.DungeonType == 19)
        {
        	transform.Find("Confirm").gameObject.SetActive(true);
        	UIEventListener.Get(mSprites["Confirm"].gameObject).onClick += OnConfirmClick;	
        }
        else
        {
        	transform.Find("Confirm").gameObject.SetActive(false);
        }
        
        Invalidate();
        
        // Timeline after opening: sound at 0.15s, HUD hidden at 0.35s, slide-in at 0.41s, and
        // stars from 1s.
        StartCoroutine(SOUND.PlaySoundDelay("Sound/system/dun_complete2", 0.15f));

        StartCoroutine(Close_PlayerInfo(0.35f));
        
        StartCoroutine(Open_delaytime(0.41f));
        
        PlayLight();
    }
    
    protected override void OnInvalidate()
    {
        UpdateStar();
        UpdateReward();
    }
	
	/// <summary>
    /// 击杀大Boss需要点确认按钮
    /// </summary>
	void OnConfirmClick(GameObject obj)
    {
    	 SetVisible(false, false, false);
         PLAYER.SendDungeonLeave();  
    }
    
    void UpdateStar()
    {
    	if(mReward == null) return;
    	
        EffStar1.gameObject.SetActive(false);
        EffStar2.gameObject.SetActive(false);
        EffStar3.gameObject.SetActive(false);
        
        // All three stars are reset to dim before the sequence replays, so reopening never keeps
        // an earlier lit state.
        for (int i = 0; i < 3; i++)
        {
            mSprites["Star" + (i + 1) + "Enable"].alpha = 0;
            mSprites["Star" + (i + 1) + "Disable"].alpha = 1;
        }
        
        //亮星
        switch (mReward.StarCount)
        {
            case 0:
                StartCoroutine(CheckEnd(1));
                break;
            case 1:
                StartCoroutine(PlayStar1(1));
                StartCoroutine(CheckEnd(1.5f));
                break;
            case 2:
                StartCoroutine(PlayStar1(1));
                StartCoroutine(PlayStar2(1.55f));
                StartCoroutine(CheckEnd(1.9f));
                break;
            case 3:
                StartCoroutine(PlayStar1(1));
                StartCoroutine(PlayStar2(1.55f));
                StartCoroutine(PlayStar3(2.1f));
                StartCoroutine(CheckEnd(2.5f));
                break;
        }
    }
    
    IEnumerator CheckEnd(float time)
	{
		// Waits frame by frame on Time.time, which follows the time scale. The later
		// WaitForSeconds(5) is scaled too.
		float lastTime = Time.time;
		while(Time.time - lastTime < time)
		{
			yield return new WaitForEndOfFrame();
		}
        isFinish = true;
        yield return new WaitForSeconds(5);
        if (CloseUI)
		{
            SetVisible(false, false, false);
            PLAYER.SendDungeonLeave();
		}
	}
    
    IEnumerator Close_PlayerInfo(float delaytime)
    {
        yield return new WaitForSeconds(delaytime);
		UI.SetVisiblePanel<Panel_Attack>(false,false);
		UI.SetVisiblePanel<Panel_MiniMap>(false,false);
	  UI.SetVisiblePanel<Panel_PlayerInfoSimple>(false,false);  
	}
	
	IEnumerator Open_delaytime(float delaytime)
	{
		yield return new WaitForSeconds(delaytime);
		// Restores normal speed and sets the fixed step to 0.03 times the scale, which is 0.03 at
		// scale 1.
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.03f * Time.timeScale;
		SOUND.PlaySound("Sound/system/sys_status_wiz_up");
		TweenPosition.Begin(gameObject, 0.25f,Vector2.zero);
	}
	
	IEnumerator PlayStar1(float delaytime)
	{
		yield return new WaitForSeconds(delaytime);
		
        SOUND.PlaySound("Sound/system/dun_star");
            
        EffStar1.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        mSprites["Star1Disable"].alpha = 0;
        mSprites["Star1Enable"].alpha = 1;
	}
	
	IEnumerator PlayStar2(float delaytime)
	{
		yield return new WaitForSeconds(delaytime);
            
        SOUND.PlaySound("Sound/system/dun_star");
		                   
        EffStar2.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        
        mSprites["Star2Disable"].alpha = 0;
        mSprites["Star2Enable"].alpha = 1;
	}
	
	IEnumerator PlayStar3(float delaytime)
	{
		yield return new WaitForSeconds(delaytime);
		
        SOUND.PlaySound("Sound/system/dun_star");
                    
        EffStar3.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        
        mSprites["Star3Disable"].alpha = 0;
        mSprites["Star3Enable"].alpha = 1;
	}
	
	void PlayLight()
	{
        SOUND.PlaySound("Sound/system/jjc_huanhu");
		EffLight.gameObject.SetActive(true);
	}
	
	void UpdateReward()
    {
        if (mReward == null) return;
        
        UIGrid grid = mGrid.GetComponent<UIGrid>();
        
        int exp = 0;
        int gold = 0;
        
        // Item and pet rewards are merged by data ID with their counts summed, while exp and gold
        // are summed as plain numbers. For example, two entries for the same ID with 2 and 3
        // become one list item showing 5.
        Dictionary<int, PLAYER.RewardInfo> maps = new Dictionary<int, PLAYER.RewardInfo>();
        
        for (int i = 0; i < mReward.Rewards.Count; i++)
        {
            Message.Server.Game.Protocol.ZC.PKS_ZC_REWARD_ITEM zc = mReward.Rewards[i];
            int id = zc.RewardId;
            PLAYER.RewardInfo info = PLAYER.ParseReward((id).ToString(), zc.Number);
            // Rewards that ParseReward cannot resolve are skipped.
            if (info == null)
            {
                continue;
            }

            if (info.Type == PLAYER.RewardInfo.RewardType.EXP)
            {
                exp += int.Parse(info.Num);
            }
            else if (info.Type == PLAYER.RewardInfo.RewardType.GOLD)
            {
                gold += int.Parse(info.Num);
            }
            else if (info.Type == PLAYER.RewardInfo.RewardType.ITEM || info.Type == PLAYER.RewardInfo.RewardType.PET)
            {
                int getNum = int.Parse(info.Num);
                    int origin = 0;
                    if (!maps.ContainsKey(info.DataInfo.ID))
                    {
                        // The first RewardInfo for an ID is kept and its Num is overwritten with
                        // the running total. On the first sighting origin stays 0, so Num equals
                        // getNum.
                        maps.Add(info.DataInfo.ID, info);
                    }
                    else
                    {
                        origin = int.Parse(maps[info.DataInfo.ID].Num);
                    }
                    maps[info.DataInfo.ID].Num = (origin + getNum).ToString();
                
            }
        }

        foreach (var obj in maps.Values)
        {
            // One list item is created per distinct ID under the grid, and each plays its
            // animation after 0.8s.
            ListItem_DungeonItem item = UI.CreateListItem<ListItem_DungeonItem>(mGrid, Vector3.zero, null, "UI/ListItem/Dungeon/");
            item.Atlas = obj.AtlasName;
            item.Icon = obj.Icon;
            item.SetData(obj.DataInfo);
            if (obj.Type == PLAYER.RewardInfo.RewardType.ITEM)
            {
                item.SetType(ListItem_DungeonItem.ItemType.ITEM);
            }
            else
            {
                item.SetType(ListItem_DungeonItem.ItemType.PET);
            }
            
            item.Num = obj.Num;
            Share.CardInfo itemInfo = new Share.CardInfo(obj.DataInfo);
            item.OnAvalidate(false);
            StartCoroutine(item.PlayItemAnimator(0.8f, "UI/Controller/ListItem_DungeonItem1"));
        }
        
        mLabels["GoldVal"].text = TEXT.LABEL("Gold")+gold;
        
        mLabels["ExpVal"].enabled = true;
        mLabels["ExpVal"].text = TEXT.LABEL("EXP")+exp;
        
        
		// Exp is shown in purple for dungeon type 7 and in green otherwise.
		if (PLAYER.CurDungeonInfo.DungeonType == 7)
		{
            mLabels["ExpVal"].color = COLOR.Tip_Purple;
		}
        else
        {
            mLabels["ExpVal"].color = COLOR.Tip_Green;
        }
        
        // Repositions the grid once, after all reward items are added.
        grid.Reposition();
    }
    
	protected override void OnClose()
    {
        PLAYER.DisableAutoHuntMode();
		//关闭攻击按钮
        if (UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
        {
            PLAYER.ResetAuto(false);
        }
		    
        // Destroying the old items on close keeps the next opening from showing the previous
        // rewards beside the new ones.
        ClearOriginItem();
    }
    
    void ClearOriginItem()
    {
    	if (mGrid == null) return;
        var items = mGrid.GetComponentsInChildren<ListItem_DungeonItem>();
        foreach (var ob in items)
        {
            UnityEngine.Object.Destroy(ob.gameObject);
        }
    }
    
    /// <summary>
    /// Must be called before the panel opens: OnOpen's Invalidate reads this message to show the
    /// stars and rewards.
    /// </summary>
    public void SetRes(Message.Server.Game.Protocol.ZC.PKS_ZC_DUNGEON_REWARD reward)
    {
        mReward = reward;
    }
}
