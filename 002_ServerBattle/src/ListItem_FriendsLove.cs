/*
 * Renders one row of the friendship-heart list and its single action button. Init derives the
 * button from two flags on the IFriend: not received gives a red receive button, received but not
 * sent gives a green return button that sends a heart, and both set gives a grey, disabled button.
 * Successful receive or send replies make Panel_Friends rebuild the heart list, so the row is
 * recreated rather than patched. Tapping the background fetches the player's details and opens
 * them above the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListItem_FriendsLove : MonoBehaviour
{
	Dictionary <string,UILabel> labelDic;
	Dictionary <string,UISprite> spriteDic;
	
	IFriend myInfo;

	Color redEff = new Color(170f / 255f, 65f / 255f, 54f / 255f);
	Color greenEff = new Color(63f / 255f, 124f / 255f, 38f / 255f);
	Color grayEff = new Color(90f / 255f, 90f / 255f, 90f / 255f);

	void Awake()
	{
		labelDic = UI.GetUIElement<UILabel>(this.transform);
		spriteDic = UI.GetUIElement<UISprite>(this.transform);
	}

	public void Init(IFriend info)
	{
		this.myInfo = info;
		
		labelDic["Name"].text = info.Name;
		// FriendDegree is read from the static Friends class, so every row shows the same bonus,
		// e.g. "+5" after the localized caption.
		labelDic["FriendlyDegree"].text = TEXT.LABEL("FriendlyDegree") + "+" + Friends.FriendDegree;

		// Reads as: both flags true gives grey; otherwise IsReceiveHeart false gives the red "get"
		// button; otherwise green "return". Example: sent true and received false still gives get
		// and btn_red.
		spriteDic["FuncTxt"].spriteName = info.IsSendHeart && info.IsReceiveHeart?"get_gray":!info.IsReceiveHeart?"get":"return";
		spriteDic["Func"].spriteName = info.IsSendHeart && info.IsReceiveHeart ?"btn_gray":!info.IsReceiveHeart?"btn_red":"btn_green";
		spriteDic["Love"].spriteName = "love";
		// The handler is chosen by the sprite name just assigned, so these strings must match the
		// expression above; the grey case gets no handler and its collider is disabled.
		if(spriteDic["Func"].spriteName == "btn_red")
		{
			UIEventListener.Get(spriteDic["Func"].gameObject).onClick = OnReceiveClick;
		}
		else if(spriteDic["Func"].spriteName == "btn_green")
		{
			UIEventListener.Get(spriteDic["Func"].gameObject).onClick = OnSendClick;
		}
		else
		{
			spriteDic["Func"].collider.enabled = false;
		}

		UIEventListener.Get(spriteDic["Bg"].gameObject).onClick = FriendDetail;
	}

	void OnReceiveClick(GameObject go)
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(this.gameObject);
		// CanReceiveHeart is checked locally; when it is false, the failure message appears
		// without sending any request.
		if(Friends.CanReceiveHeart)
		{
			myInfo.ReceiveHeart(ReceiveHeartResult);
		}
		else
		{
			UI.FloatingBox(TEXT.MESSAGE("ReceiveHeartFail"), panel.depth + 2);
		}
	}
	
	/// <summary>
	/// On success, the panel shows a message naming the friend and rebuilds the heart list; results
	/// other than SUCCESS and FAILED are ignored.
	/// </summary>
	public void ReceiveHeartResult(Message.Server.Game.Protocol.ZC.PKS_ZC_RECEIVE_HEART msg)
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(this.gameObject);
		
		if(msg.result == Message.Server.Game.Protocol.ZC.PKS_ZC_RECEIVE_HEART.RESULT.SUCCESS)
		{
			Panel_Friends f_panel = UI.GetPanel<Panel_Friends>();
			f_panel.MsgCoroutine(myInfo.Name);
			f_panel.isInvalidateHeartList = true;
			f_panel.Invalidate();
		}
		else if(msg.result == Message.Server.Game.Protocol.ZC.PKS_ZC_RECEIVE_HEART.RESULT.FAILED)
		{
			UI.FloatingBox(TEXT.MESSAGE("ReceiveHeartFail"), panel.depth + 2);
		}
	}

	void FriendDetail(GameObject go)
	{
		// The wait started here is released at the start of DetailResult.
		UI.Wait();
		Friends.GetDetail(myInfo.Uid, DetailResult);
	}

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

	void OnSendClick(GameObject go)
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(this.gameObject);
		if(Friends.CanSendHeart)
		{
			myInfo.SendHeart(SendLoveResult);
		}
		else
		{
			UI.FloatingBox(TEXT.MESSAGE("SendHeartFail"), panel.depth + 2);
		}
	}

	/// <summary>
	/// DELETED and FAILED give different messages; FAILED formats the friend's name into the
	/// CantAddAndSend text.
	/// </summary>
	public void SendLoveResult(Message.Server.Game.Protocol.ZC.PKS_ZC_SEND_HEART msg)
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(this.gameObject);
		
		if(msg.result == Message.Server.Game.Protocol.ZC.PKS_ZC_SEND_HEART.RESULT.SUCCESS)
		{
			UI.FloatingBox(TEXT.MESSAGE("SendHeartSuccess"), panel.depth + 2, default(Color), 600);
			Panel_Friends f_panel = UI.GetPanel<Panel_Friends>();
			f_panel.isInvalidateHeartList = true;
			f_panel.Invalidate();
		}
		else if(msg.result == Message.Server.Game.Protocol.ZC.PKS_ZC_SEND_HEART.RESULT.DELETED)
		{
			UI.FloatingBox(TEXT.MESSAGE("CantAddFriendImmed"), panel.depth + 2);
		}
		else if(msg.result == Message.Server.Game.Protocol.ZC.PKS_ZC_SEND_HEART.RESULT.FAILED)
		{
			string txt = string.Format(TEXT.MESSAGE("CantAddAndSend"), myInfo.Name);
			
			UI.FloatingBox(txt,panel.depth + 2);
		}
	}
}
