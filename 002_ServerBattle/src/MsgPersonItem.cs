/*
 * Runs a lighter chat-message row that shows only a name and the send progress, with no face,
 * level or timestamp. Setting Data hooks OnSendCallback onto the message, and OnDestroy removes it
 * while it is still this row's. OnInit must run before Data or Player, since it looks up the Name,
 * Sending and TimeOut children the other members use. Clicking the marker after a timeout resends
 * the message and turns its success into Resended.
 */
using UnityEngine;
using System;
using YunvaIM;

public class MsgPersonItem : WinItem
{
	/// <summary>
	/// Null until Data is set; Player and the retry handler read it.
	/// </summary>
	protected MsgBase mData;
	private SendState mState;


	public MsgBase Data
	{
		set
		{
			mData = value;
			mData.sendCallback = this.OnSendCallback;
			OnDataSet();
		}
	}

	void OnDestroy()
	{
		// Unhooks the message from this row, if Data was set and this row is still the one bound to it.
		if (mData != null && mData.sendCallback == this.OnSendCallback) {
			mData.sendCallback = null;
		}
	}

	/// <summary>
	/// Same mapping as the full row but without a timestamp: Sending shows the spinner, Success
	/// hides it, TimeOut swaps it for the marker, and Resended clears both. NetError is only
	/// recorded.
	/// </summary>
	protected virtual void OnSendCallback(SendState state)
	{
		mState = state;
		switch (state) {
		case SendState.Sending:
			isSending = true;
			break;
		case SendState.NetError:
			break;
		case SendState.Success:
			if (isSending) {
				isSending = false;
			}
			break;
		case SendState.TimeOut:
			isSending = false;
			showExclamation = true;
			break;
		case SendState.Resended:
			if (isSending) {
				isSending = false;
			}
			if (showExclamation) {
				showExclamation = false;
			}
			break;
		}
	}
	
	protected virtual void OnDataSet()
	{
	}
	
	string PlayerName
	{
		get {
			return playerName.text;
		}
		set {
			if (playerName != null) {
				playerName.text = value; 
			}
		}
	}

	/// <summary>
	/// A null player leaves the name untouched. Because isLeft false marks the local player's
	/// lines, those show "Me" and all others show the sender's nickname; Data must be set first.
	/// </summary>
	public ChatPlayer Player
	{
		get {
			return mPlayer;
		}
		set {
			mPlayer = value;			
			if (mPlayer != null) {

				playerName.gameObject.SetActive (true);
			
					
					if (!mData.isLeft) {
						PlayerName = COLOR.Chat_P2PTargetYellow + TEXT.LABEL ("Me") + COLOR.NEnd;
					} else {
						PlayerName = COLOR.Chat_P2PTargetYellow + mPlayer.NickName + COLOR.NEnd;
					}								
			}
		}
	}

	public bool isSending
	{
		get {
			return sending.activeSelf;
		}
		set {
			if (value == true) {
				sending.GetComponent<AnimSending> ().Play ();
			} else {
				sending.GetComponent<AnimSending> ().Stop ();
			}
			
			sending.SetActive (value);
		}
	}
	
	public bool showExclamation
	{
		get {
			return exclamation.activeSelf;
		}
		set {
			exclamation.SetActive (value);
		}
	}
	ChatPlayer mPlayer;
	UILabel playerName;
	GameObject sending;
	GameObject exclamation;
	protected override void OnInit ()
	{
		base.OnInit ();
		// Each lookup needs the named child to exist, because the result is dereferenced right
		// away.
		playerName = transform.Find ("Name").GetComponent<UILabel> ();
		sending = transform.Find ("Sending").gameObject;
		exclamation = transform.Find ("TimeOut").gameObject;

		// The spinner and marker start hidden, so a new row shows no send state.
		isSending = false;
		showExclamation = false;
		
		if (exclamation != null) {
			// Acts only after a timeout, resending through the manager that matches the current
			// chat type. Success becomes Resended, so spinner and marker clear.
			UIEventListener.Get (exclamation).onClick = go => {
				if (mState == SendState.TimeOut) {
					MsgBase msg = this.mData;
					if (ChatManager.Inst.CurType != DEF_CHAT.Type.Personal) {
						TabChannelDataManager manager = ChatSingleton<TabChannelDataManager>.instance;
						
						manager.SendChannelMessage(msg, true, "manual", (state) => {
							if (state == SendState.Success) {
								state = SendState.Resended;
							}
							
							OnSendCallback(state);
						}, null);
					} else {
						ChatPlayer target = mData.playerInfo;
						tabP2PDataManager manager = ChatSingleton<tabP2PDataManager>.instance;
						manager.SendP2PMessage(target, msg, true, "manual", state => {
							if (state == SendState.Success) {
								state = SendState.Resended;
							}
							
							OnSendCallback(state);
						});
					}			
				}
			};
		}
	}
}
