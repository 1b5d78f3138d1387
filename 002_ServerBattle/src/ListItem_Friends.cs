/*
 * Drives one row of the friends list. Awake caches the child labels and sprites, then Init fills
 * in the name, level, power and portrait from an IFriend and picks a button layout by mode. Init
 * handles modes 1 and 2: mode 1 shows the heart and fight buttons, and mode 2 shows the add
 * button. Switch later applies mode 1, 3 or 4 (heart, delete or chat) by restyling the shared Func
 * and Fight sprites and rebinding their click handlers. Clicks send requests through the IFriend,
 * and the result callbacks either restyle this row or make Panel_Friends rebuild its list. Init
 * depends on the dictionaries that Awake fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListItem_Friends : MonoBehaviour
{
	/// <summary>
	/// Lookups below index these by fixed strings such as "Func" or "Time"; a prefab without that
	/// child makes the indexer throw KeyNotFoundException.
	/// </summary>
	Dictionary <string,UILabel> labelDic;
	Dictionary <string,UISprite> spriteDic;
	/// <summary>
	/// Holds the starting colour of every sprite, label and the portrait, keyed by object name;
	/// Dictionary.Add throws if two of these widgets share a name.
	/// </summary>
	Dictionary <string, Color> colorDic = new Dictionary<string, Color>();
	UITexture myTexture;

	int type;
	IFriend myInfo;

	/// <summary>
	/// A custom face picture (non-empty FaceUrl) is drawn at customIconPos at 109x109, while the
	/// job's default icon uses defaultIconPos at 100x100.
	/// </summary>
	Vector3 customIconPos = new Vector3(-222.0f, 1.0f, 0.0f);
	Vector3 defaultIconPos = new Vector3(-224.0f, 2.6f, 0.0f);

	void Awake()
	{
		labelDic = UI.GetUIElement<UILabel>(this.transform);
		spriteDic = UI.GetUIElement<UISprite>(this.transform);
		myTexture = this.transform.FindChild("Texture").GetComponent<UITexture>();
		// Must come after the three lookups above, because it reads all of them.
		SaveWidgetColor(); // 存储控件颜色
	}

	void SaveWidgetColor()
	{
		foreach(UISprite sprite in spriteDic.Values)
		{
			colorDic.Add(sprite.name, sprite.color);
		}

		foreach(UILabel label in labelDic.Values)
		{
			colorDic.Add(label.name, label.color);
		}
		colorDic.Add(myTexture.name, myTexture.color);
	}

	/// <summary>
	/// Mode 1 adds the last-login text, heart and fight buttons and the lover marker; mode 2 hides
	/// heart, chat and time and turns Func into an add button; any other value only gets the shared
	/// name, portrait, background click and online colouring.
	/// </summary>
	public void Init(int type, IFriend info)
	{
		this.myInfo = info;

		// The row for this friend's JobId in the Job table supplies the face_Icon name that is
		// passed to UpdateFaceIcon alongside FaceUrl.
		DataProperty.Data data = DataProperty.DataListManager.inst.GetData("Job",myInfo.JobId);

		if(string.IsNullOrEmpty(info.FaceUrl))
		{
			myTexture.transform.localPosition = defaultIconPos;
			myTexture.SetDimensions(100, 100);
		}
		else
		{
			myTexture.transform.localPosition = customIconPos;
			myTexture.SetDimensions(109, 109);
		}
		Singleton<ChangeIconManager>.inst.UpdateFaceIcon(myTexture, info.FaceUrl, data.GetString("face_Icon"));

		labelDic["Name"].text = myInfo.Name;
		labelDic["Level"].text = "Lv" + myInfo.Level.ToString();
		// NGUI colour tags: the localized caption is drawn in FFE7D0 and the number in FCDE65,
		// each closed by [-], e.g. power 12345 ends in "[FCDE65]12345[-]".
		labelDic["Power"].text = "[FFE7D0]" + TEXT.LABEL("BattlePower") + ":[-][FCDE65]" + myInfo.Power.ToString() + "[-]";

		if(type == 1)
		{
			// The login time is placed before the localized offline suffix; SetWidgetColor then
			// hides this label for online friends.
			labelDic["Time"].text = myInfo.LastLoginTime + TEXT.LABEL("OffLine");

			EnableHeart();

			WeddingManager.LoverInfo loverInfo = WeddingManager.inst.GetLoverInfo();
			// The marker is created only when the player has a lover and that lover's uid equals
			// this friend's uid. It is parented to the row and drawn at depth 20 using the Func
			// sprite's atlas.
			if (loverInfo != null && info.Uid == loverInfo.loverUid)
			{
				GameObject loverIcon = new GameObject();
				loverIcon.name = "loverIcon";
				loverIcon.transform.parent = this.transform;
				UISprite loverIconSprite = loverIcon.AddComponent<UISprite>();
				loverIconSprite.atlas = spriteDic["Func"].atlas;
				loverIconSprite.spriteName = "lover_icon";
				loverIconSprite.transform.localPosition = new Vector3(23.5f, 20f, 0f);
				// Assigning transform.parent keeps the world scale, so the local scale is reset to
				// one after parenting.
				loverIconSprite.transform.localScale = Vector3.one;
				loverIconSprite.SetDimensions(55, 55);
				loverIconSprite.depth = 20;
			}
		}
		if(type == 2)
		{
			spriteDic["FuncIco"].enabled = false;
			spriteDic["AddFriend"].enabled = true;
			spriteDic["Chat"].enabled = false;
			labelDic["Time"].enabled = false;

			spriteDic["Func"].spriteName = "btn_orange";
			spriteDic["Func"].collider.enabled = true;
			UIEventListener.Get(spriteDic["Func"].gameObject).onClick = AddFriend;
			UIEventListener.Get(spriteDic["Fight"].gameObject).onClick = OnFightClick;
		}

		// Tapping the background opens the detail panel in every mode.
		UIEventListener.Get(spriteDic["Bg"].gameObject).onClick = FriendDetail;
		// Runs last, so the Time label's visibility depends only on the online flag.
		SetWidgetColor(myInfo.IsLogin);
	}
	
	void EnableHeart()
	{
		spriteDic["Fight"].enabled = true;
		spriteDic["FightIco"].enabled = true;
		spriteDic["FuncIco"].enabled = true;
		spriteDic["AddFriend"].enabled = false;
		spriteDic["Chat"].enabled = false;

		// Once a heart has been sent, the icon and button turn grey and the collider is switched
		// off so the button cannot be clicked again.
		spriteDic["FuncIco"].spriteName = myInfo.IsSendHeart?"love_gray":"love";
		spriteDic["Func"].spriteName = myInfo.IsSendHeart?"btn_gray":"btn_orange";
		spriteDic["Func"].collider.enabled = !myInfo.IsSendHeart;
		UIEventListener.Get(spriteDic["Func"].gameObject).onClick = OnSendLoveClick;
		UIEventListener.Get(spriteDic["Fight"].gameObject).onClick = OnFightClick;
	}

	/// <summary>
	/// Delete mode hides the Fight sprite and turns Func into a red button that asks before
	/// removing the friend.
	/// </summary>
	void EnableDelete()
	{
		spriteDic["Fight"].enabled = false;
		spriteDic["FightIco"].enabled = false;
		spriteDic["FuncIco"].enabled = true;
		spriteDic["AddFriend"].enabled = false;
		spriteDic["Chat"].enabled = false;

		spriteDic["FuncIco"].spriteName = "del";
		spriteDic["Func"].collider.enabled = true;
		spriteDic["Func"].spriteName = "btn_red1";
		UIEventListener.Get(spriteDic["Func"].gameObject).onClick = RemoveFriend;
	}

	/// <summary>
	/// Chat mode reuses the Fight sprite as the chat button: its icon is hidden, the Chat overlay
	/// is shown and its click goes to OnChatClick. Func keeps the same heart behaviour as in
	/// EnableHeart.
	/// </summary>
	void EnableChat()
	{
		spriteDic["Fight"].enabled = true;
		spriteDic["FightIco"].enabled = false;
		spriteDic["FuncIco"].enabled = true;
		spriteDic["AddFriend"].enabled = false;
		spriteDic["Chat"].enabled = true;

		spriteDic["FuncIco"].spriteName = myInfo.IsSendHeart?"love_gray":"love";
		spriteDic["Func"].spriteName = myInfo.IsSendHeart?"btn_gray":"btn_orange";
		spriteDic["Func"].collider.enabled = !myInfo.IsSendHeart;
		UIEventListener.Get(spriteDic["Func"].gameObject).onClick = OnSendLoveClick;
		UIEventListener.Get(spriteDic["Fight"].gameObject).onClick = OnChatClick;
	}

	// 状态切换
	public void Switch(int type)
	{
		// Values other than 1, 3 and 4 leave the row unchanged; mode 2 is applied only by Init.
		if(type == 1)
		{
			EnableHeart();
		}
		else if(type == 3)
		{
			EnableDelete();
		}
		else if(type == 4)
		{
			EnableChat();
		}
	}

	void OnChatClick(GameObject go)
	{
		SOUND.PlaySound("Sound/system/button_pick_up");
		// Both friend panels are hidden before the chat overlay opens on the camp channel aimed at
		// this friend.
		UI.HidePanel<Panel_Friends>();
		UI.HidePanel<Panel_FriendsInfo>();
		Panel_ChatAbove panel = UI.GetPanel<Panel_ChatAbove>();
		
		panel.Show(true, DEF_CHAT.Type.Camp);
		
		YunvaIM.ChatPlayer mem = new YunvaIM.ChatPlayer(0);
		// The chat head icon always comes from the job table, never from FaceUrl.
		mem.HeadIcon = DataProperty.DataListManager.inst.GetData("Job", myInfo.JobId).GetString("face_Icon");
		mem.IsMySelf = false;
		mem.Level = myInfo.Level.ToString();
		mem.NickName = myInfo.Name;
		mem.GameUID = myInfo.Uid.ToString();
		mem.YunvaId = PLAYER.GetChatID(myInfo.Uid);
		
		panel.SetTargetFriend(mem);
	}

	void OnFightClick(GameObject go)
	{
		// Verify is called with 50 and the current actor; if it fails, the closed-function message
		// floats two depth levels above the enclosing panel.
		if(!Util.Verification.Verify(50,PLAYER.CurrentActor))
		{
			UIPanel panel = NGUITools.FindInParents<UIPanel>(this.gameObject);
			UI.FloatingBox(TEXT.MESSAGE("Function_Closed"), panel.depth + 2);
			return;
		}

		// Only levels strictly between own level minus 15 and own level plus 10 are accepted. At
		// level 40, friends of level 26 to 49 can be challenged, while 25 or 50 are refused.
		if(myInfo.Level >= PLAYER.CurrentActorInfo.level + 10 ||
		   myInfo.Level <= PLAYER.CurrentActorInfo.level - 15)
		{
			UI.FloatingBox(TEXT.MESSAGE("Thelevelbeyondrange"));
			return;
		}

		myInfo.AskFight();
	}

	void AddFriend(GameObject go)
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(this.gameObject);
		// Capacity is checked before the duplicate check, so a full list reports FriendFull even
		// when the uid is already a friend.
		if(Friends.CanAddFriend)
		{
			if(Friends.GetFriend(myInfo.Uid) == null)
			{
				Friends.curFriend = myInfo;
				myInfo.AddFriend(AddFriendResult);
			}
			else
			{
				UI.FloatingBox(TEXT.MESSAGE("AlreadyisFriend"), panel.depth + 2);
			}
		}
		else
		{
			UI.FloatingBox(TEXT.MESSAGE("FriendFull"), panel.depth + 2);
		}
	}

	/// <summary>
	/// Greys out and disables Func without changing its icon.
	/// </summary>
	public void OnInvalidate()
	{
		spriteDic["Func"].spriteName = "btn_gray";
		spriteDic["Func"].collider.enabled = false;
	}

	/// <summary>
	/// On SUCCESS, Func is disabled so the request cannot be repeated. FAILED shows FriendFull only
	/// when allFriends holds more than 50 entries (51 or more) and is otherwise silent. DELETED
	/// shows the cannot-add-immediately message.
	/// </summary>
	public void AddFriendResult(Message.Server.Game.Protocol.ZC.PKS_ZC_ADD_FRIEND msg)
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(this.gameObject);

		if(msg.result == Message.Server.Game.Protocol.ZC.PKS_ZC_ADD_FRIEND.Result.SUCCESS)
		{
			UI.FloatingBox(TEXT.MESSAGE("AddFriendSuccess"), panel.depth + 2);
			spriteDic["Func"].spriteName = "btn_gray";
			spriteDic["Func"].collider.enabled = false;
		}
		else if(msg.result == Message.Server.Game.Protocol.ZC.PKS_ZC_ADD_FRIEND.Result.FAILED)
		{
			if(Friends.allFriends.Count > 50)
			{
				UI.FloatingBox(TEXT.MESSAGE("FriendFull"), panel.depth + 2);
			}
		}
		else if(msg.result == Message.Server.Game.Protocol.ZC.PKS_ZC_ADD_FRIEND.Result.DELETED)
		{
			UI.FloatingBox(TEXT.MESSAGE("CantAddFriendImmed"), panel.depth + 2);
		}
	}

	void OnSendLoveClick(GameObject go)
	{
		Friends.curFriend = myInfo;
		// The shared Friends.curFriend is pointed at this friend before the heart request goes
		// out; the reply arrives in SendLoveResult.
		myInfo.SendHeart(SendLoveResult);
	}

	public void SendLoveResult(Message.Server.Game.Protocol.ZC.PKS_ZC_SEND_HEART msg)
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(this.gameObject);

		if(msg.result == Message.Server.Game.Protocol.ZC.PKS_ZC_SEND_HEART.RESULT.SUCCESS)
		{
			// On success, the icon goes grey and the collider is disabled no matter what
			// IsSendHeart says, while the button sprite still follows IsSendHeart at this moment.
			UI.FloatingBox(TEXT.MESSAGE("SendHeartSuccess"), panel.depth + 2, default(Color), 600);
			spriteDic["FuncIco"].spriteName = "love_gray";
			spriteDic["Func"].spriteName = myInfo.IsSendHeart?"btn_gray":"btn_orange";
			spriteDic["Func"].collider.enabled = false;
		}
		else
		{
			UI.FloatingBox(TEXT.MESSAGE("SendHeartFail"),panel.depth + 2);
		}
	}

	void RemoveFriend(GameObject go)
	{
		SOUND.PlaySound(SOUND_PATH.BtnClick6);
		// Nothing is sent until the player answers yes in the confirmation box.
		UI.MessageBox_YesNo(TEXT.MESSAGE("DoRemoveFriend"), RemoveConfirm);
	}

	void RemoveConfirm(bool isYes)
	{
		if(isYes)
		{
			// The success message is shown as soon as the request is issued, without waiting for
			// RemoveResult.
			myInfo.Remove(RemoveResult);
			SOUND.PlaySound("Sound/system/pickup");
			UIPanel panel = NGUITools.FindInParents<UIPanel>(this.gameObject);
			UI.FloatingBox(TEXT.MESSAGE("RemoveFriendSuccess"), panel.depth + 2);
		}
	}

	void RemoveResult(Message.Server.Game.Protocol.ZC.PKS_ZC_REMOVE_FRIEND msg)
	{
		// The reply's contents are not read; setting isInvalidateDelete before Invalidate makes
		// the panel rebuild.
		Panel_Friends panel = UI.GetPanel<Panel_Friends>();
		panel.isInvalidateDelete = true;
		panel.Invalidate();
	}

	/// <summary>
	/// IsKnown, IsOnline and FaceUrl are filled only when the uid is in the friends list, so other
	/// players keep PersonChat's default values.
	/// </summary>
	void FriendDetail(GameObject go)
	{
		SOUND.PlaySound(SOUND_PATH.BtnClick6);
		Panel_Communicate panel = UI.GetPanel<Panel_Communicate>();

		PersonChat info = new PersonChat();
		info.Name = myInfo.Name;
		info.Uid = myInfo.Uid;
		info.Hud = DataProperty.DataListManager.inst.GetData("Job",myInfo.JobId).GetString("face_Icon");
		info.Level = myInfo.Level;

		IFriend data = Friends.GetFriend(info.Uid);
		if(data != null)
		{
			info.IsKnown = true;
			info.IsOnline = data.IsLogin;
			info.FaceUrl = data.FaceUrl;
		}

		panel.SetTargetInfo(info);
		panel.SetVisible(true,false,false);
	}

	/// <summary>
	/// Releases the UI wait, wraps the detail reply in a Friend, and shows it two depth levels
	/// above the panel that contains this row.
	/// </summary>
	void DetailResult(Message.Server.Game.Protocol.ZC.PKS_ZC_PLAYER_DETAIL_INFO msg)
	{
		UI.ReleaseWait();
		SOUND.PlaySound(SOUND_PATH.BtnClick6);
		Panel_PlayerDetailInfo panel = UI.GetPanel<Panel_PlayerDetailInfo>();

		// 是好友
		Friend info = new Friend(msg);
		panel.friend = info;
		
		UIPanel parent = NGUITools.FindInParents<UIPanel>(this.gameObject);
		panel.SetDepth(parent.depth + 2);
		panel.SetVisible(true,false,false);
	}
	//设置Widget颜色
	void SetWidgetColor(bool isOnline)
	{
		// Online: the portrait is white and Time is hidden by alpha 0 rather than disabled.
		// Offline: the portrait is tinted black and Time is shown.
		if(isOnline)
		{
			myTexture.color = Color.white;
			labelDic["Time"].alpha = 0;
		}
		else
		{
			myTexture.color = Color.black;
			labelDic["Time"].alpha = 1;
		}
	}
}
