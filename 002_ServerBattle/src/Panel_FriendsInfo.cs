/*
 * Shows details for one player from a friend-detail message: equipment icons, level, job, power
 * and friendship values, plus a preview model. Init must run before the panel opens, because
 * OnOpen builds the model from the jobID and actorInfoAry that Init fills. The Func button either
 * hides panels for an existing friend or sends a friend request, whose reply AddFriendResult
 * handles. Fight passes a feature gate and a level-range check, then closes all panels, shows
 * loading and sends the fight request.
 */
using UnityEngine;
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;
using Util;

/// <summary>
/// 好友查看详情界面
/// </summary>

public class Panel_FriendsInfo : IPanel {

	Dictionary<string,UILabel>  mLabels;
	Dictionary<string,UISprite> mSprites;

	GameObject characterObj;

	IFriend friend;
	ListItem_Friends myItem;

	string jobID;
	/// <summary>
	/// Appearance slots passed to the preview builder. Init fills slots 3, 5, 6, 8 and 9 from the
	/// message and zeroes the rest.
	/// </summary>
	int[] actorInfoAry = new int[10];
	
	Vector3 localPos = new Vector3(0f,-116f,0f);
	float scaleFactor = 260f;

	/// <summary>
	/// Chat profile of the viewed player, filled in by GetChaterInfo.
	/// </summary>
	YunvaIM.ChatPlayer target = new YunvaIM.ChatPlayer(0);

	public void Init(Message.Server.Game.Protocol.ZC.PKS_ZC_FRIEND_DETAIL msg,IFriend friend,ListItem_Friends myItem = null)
	{
		this.friend = friend;
		this.myItem = myItem;
		// Indexes above 5 are skipped, matching the six ico sprites that OnCloseClick hides.
		foreach(var equip in msg.equipList)
		{
			if (equip.index > 5) continue;

			var data = DataProperty.DataListManager.inst.GetData("Card",equip.typeId);
			var sprite = mSprites["ico" + equip.index];
			sprite.enabled = true;

			UI.UpdateItemIconSprite(sprite,data.GetString("AtlasName"),data.GetString("icon"));
		}
		mLabels["LevelContent"].text = "Lv" + msg.level;
		mLabels["CharacterName"].text = msg.name;
		var data2 = DataProperty.DataListManager.inst.GetData("Job",msg.jobId);
		mLabels["Job"].text = TEXT.LABEL("Job") + ":" + data2.GetString("JobName");
		mLabels["BattlePower"].text = TEXT.LABEL("BattlePower") + ":" + msg.power;
		mLabels["Physical"].text = TEXT.LABEL("RecivePhysical")+":"+msg.hearts;
		mLabels["FDegree"].text = TEXT.LABEL("FriendlyDegree")+":"+msg.friendPoint;

		mLabels["Func"].text = friend.IsMyFriend ? TEXT.LABEL("ChatFriend") : TEXT.LABEL("AddFriend");
		mLabels["Fight"].text = TEXT.LABEL("FightFriend");
		UIEventListener.Get(mSprites["Func"].gameObject).onClick = OnFuncClick;
		UIEventListener.Get(mSprites["Fight"].gameObject).onClick = OnFightClick;
		UIEventListener.Get(mSprites["mask"].gameObject).onClick = OnCloseClick;

		actorInfoAry[0] = 0;
		actorInfoAry[1] = 0;
		actorInfoAry[2] = 0;
		actorInfoAry[3] = msg.weapon;
		actorInfoAry[4] = 0;
		actorInfoAry[5] = msg.headTop;
		actorInfoAry[6] = msg.headMiddle;
		actorInfoAry[7] = 0;
		actorInfoAry[8] = msg.mount;
		actorInfoAry[9] = msg.root;

		jobID = msg.jobId;

		GetChaterInfo(msg);
	}

	void GetChaterInfo(PKS_ZC_FRIEND_DETAIL _info){
		
		// The icon name joins a fixed prefix, the root value and the job's sex; root 3 with sex 1
		// gives hud_face_31.
		target.HeadIcon = "hud_face_" + _info.root + PLAYER.GetSex(_info.jobId);
		target.IsMySelf = false;
		target.Level = _info.level.ToString();
		target.NickName = _info.name;
		
		target.GameUID = _info.uid.ToString();
		target.YunvaId = PLAYER.GetChatID( _info.uid);
	}

	protected override void OnAwake()
	{
		UI.AddPanel<Panel_FriendsInfo>(this);
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);
	}

	/// <summary>
	/// Relies on Init having set jobID and actorInfoAry. The model's BoxCollider is removed at
	/// once.
	/// </summary>
	protected override void OnOpen()
	{
		characterObj = ZooUtil.MakePreviewCharacter(jobID,actorInfoAry,transform.Find("MainModel"));
		characterObj.transform.localPosition = localPos;
		characterObj.transform.localScale = Vector3.one * scaleFactor;
		Object.DestroyImmediate(characterObj.GetComponent<BoxCollider>());
	}
	
	/// <summary>
	/// Destroys the model and hides the icons, so the next Init starts with blank slots. It
	/// restores the arena panel's alpha if that panel is showing.
	/// </summary>
	void OnCloseClick(GameObject go)
	{
		Object.DestroyImmediate(characterObj);
		
		for(int i=0;i<6;i++)
			mSprites["ico"+i].enabled = false;
		if (UI.GetPanel<Panel_Arena>().IsVisible())
			UI.GetPanel<Panel_Arena>().SetRecAlpha(1f);

		SetVisible(false, false, false);
	}

	protected override void OnClose ()
	{
		if (characterObj != null)
			Object.DestroyImmediate(characterObj);
	}

	void OnFightClick(GameObject go)
	{
		// A failed feature check shows its notice two depths above the nearest parent UIPanel.
		if(!Verification.Verify(50,PLAYER.CurrentActor))
		{
			var panel = NGUITools.FindInParents<UIPanel>(gameObject);
			UI.FloatingBox(TEXT.MESSAGE("Function_Closed"),panel.depth + 2);
			return;
		}

		// Only levels strictly between the player's level minus 15 and plus 10 pass. At level 30,
		// friends of level 16 to 39 may fight.
		if(friend.Level >= (PLAYER.CurrentActorInfo.level+10)||
		   friend.Level <= (PLAYER.CurrentActorInfo.level-15)){
			UI.FloatingBox(TEXT.MESSAGE("Thelevelbeyondrange"),100);
			return;
		}

		//if in arena, close arena
		if(UI.GetPanel<Panel_Arena>().IsVisible())
			UI.GetPanel<Panel_Arena>().OnCloseBtnClick(null);

		//禁用所有自动式
		PLAYER.DisableAutoHuntMode();
		if(UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
			PLAYER.ResetAuto();

		// The model is destroyed only after the loading panel is shown, and the fight request goes
		// out last.
		Singleton<JJCManager>.inst.Reset();

		UI.CloseAllPanel(true);

		Panel_Loading panel2 = UI.GetPanel<Panel_Loading>();
		panel2.Init(ARENA.MapID);								
		panel2.SetVisible(true);

		Object.DestroyImmediate(characterObj);
		NET.GAME_REQ.Request_FigthWithFriend(friend.Uid);
	}

	void OnFuncClick(GameObject go)
	{
		//already friend, for chat
		if(friend.IsMyFriend)
		{
			UI.HidePanel<Panel_Friends>();
			UI.HidePanel<Panel_FriendsInfo>();

			//if in arena, close arena
			if(UI.GetPanel<Panel_Arena>().IsVisible())
			{
				UI.GetPanel<Panel_Arena>().OnCloseBtnClick(null);
				var zone = DataProperty.DataListManager.inst.GetData("Zone",Singleton<MapManager>.inst.zoneID);
				if(zone != null)
				{
					SOUND.PlayBGM(zone.GetString("BGM"),1f);
					Singleton<ZooGameCamera>.inst.opaEffect.renderer.material = 
						Singleton<ResManager>.inst.ResLoad("Effect/opa/Materials/" + zone.GetString("opa"),typeof(Material)) as Material;
				}
			}
		}
		else if(Friends.CanAddFriend)	//add friend
		{
			Friends.curFriend = friend;
			friend.AddFriend(AddFriendResult);
		}
		else
		{
			UI.FloatingBox(TEXT.MESSAGE("FriendFull"),GetComponent<UIPanel>().depth + 2);
		}
	}

	/// <summary>
	/// On success, friend is replaced with the cached entry for the returned uid, the button
	/// switches to chat, and the source list item, if any, is refreshed.
	/// </summary>
	public void AddFriendResult(PKS_ZC_ADD_FRIEND msg)
	{
		var ui = GetComponent<UIPanel>();
		if(msg.result == PKS_ZC_ADD_FRIEND.Result.SUCCESS)
		{
			friend = Friends.GetFriend(msg.friendUid);
			UI.FloatingBox(TEXT.MESSAGE("AddFriendSuccess"),ui.depth + 2);
			mLabels["Func"].text = TEXT.LABEL("ChatFriend");
			if(myItem)	myItem.OnInvalidate();
		}
		else if(msg.result == PKS_ZC_ADD_FRIEND.Result.FAILED){
			// A failure is reported as a full list only when more than 50 friends are held.
			if(Friends.allFriends.Count > 50){
				UI.FloatingBox(TEXT.MESSAGE("FriendFull"),ui.depth + 2);
			}else{
				UI.FloatingBox(("其他错误"),ui.depth + 2);
			}
		}
		else if(msg.result == PKS_ZC_ADD_FRIEND.Result.DELETED){//增加了对"刚刚被删除的玩家不能被重新添加为好友"的判断
			UI.FloatingBox(TEXT.MESSAGE("CantAddFriendImmed"),ui.depth + 2);
		}

	}
}
