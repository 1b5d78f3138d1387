/*
 * Drives one chat-message row in a list: it binds a message object, shows the sender's face, name,
 * level and camp badge, and reflects the message's send progress through a spinner, a timestamp
 * and a retry marker. Setting Data hooks the row's OnSendCallback onto the message, so later send
 * states reported for that message redraw this row; OnDestroy unhooks it again. OnInit must run
 * first, since it finds the child widgets that every other member writes to. Player should be set
 * after Data, because its setter reads mData.isLeft and, in personal chat, the message's sender
 * info. Clicking the retry marker resends a timed-out message, and clicking the face opens a chat
 * with that sender.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text.RegularExpressions;
using YunvaIM;

public class MsgBaseItem : WinItem
{
	/// <summary>
	/// Message currently shown; it stays null until Data is set, and most members dereference it.
	/// </summary>
	protected MsgBase mData;
	/// <summary>
	/// Last send state received; the retry click acts only while this is TimeOut.
	/// </summary>
	private SendState mState;
	private UITexture headIcon;
	private UILabel playerLevel;
	private UILabel playerName;
	private ChatPlayer mPlayer;
	/// <summary>
	/// Label shown in place of face, name and level on the local player's own lines in personal
	/// chat.
	/// </summary>
	private UILabel mP2PNameLabel;
	private UILabel timeStamp;
	private GameObject sending;
	private GameObject exclamation;
	private UISprite mCampIcon;

	public MsgBase Data
	{
		set
		{
			mData = value;
			// This is an assignment, not an addition, so it replaces any callback an earlier row
			// put on the same message, and only the row bound last gets updates.
			mData.sendCallback = this.OnSendCallback;
			// Runs after the callback is hooked, so subclass code sees a fully bound message.
			OnDataSet();
			// A line received from another is not sent from here: its row shows when it came.
			if (mData.isLeft)
				TimeStamp = mData.RecTime.ToString("HH:mm");
		}
	}

	void OnDestroy()
	{
		// Clears the callback, if it still belongs to this row, so the message stops calling into
		// a destroyed row. This throws if Data was never set.
		if (mData.sendCallback != null && mData.sendCallback.Target == (object)this) {
			mData.sendCallback = null;
		}
	}

	/// <summary>
	/// Maps each send state onto the row's widgets and records it in mState. Sending shows the
	/// spinner and blanks the time; Success hides the spinner and shows the message's own
	/// TimeStamp; TimeOut hides the spinner and shows the marker, which then becomes clickable
	/// because mState is TimeOut; Resended clears both without touching the time.
	/// </summary>
	protected virtual void OnSendCallback(SendState state)
	{
		mState = state;
		switch (state) {
		case SendState.Sending:
			isSending = true;
			TimeStamp = string.Empty;
			break;
		// NetError changes no widget; only mState is updated.
		case SendState.NetError:
			break;
		case SendState.Success:
			if (isSending) {
				isSending = false;
			}
			TimeStamp = this.mData.TimeStamp;
			break;
		case SendState.TimeOut:
			isSending = false;
			showExclamation = true;
			break;
		// Resended only comes from the retry handler in OnInit, which turns a Success of a manual
		// resend into this state.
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

	/// <summary>
	/// Sets the face only when the widget exists and either a built-in icon name or a custom face
	/// URL is present; with both empty, the texture is left as it was. mPlayer must already be set.
	/// </summary>
	string HeadIcon
	{
		set {
			if (headIcon != null) {

				if (!string.IsNullOrEmpty (value) || !string.IsNullOrEmpty (mPlayer.FaceUrl)) {
					this.SetHudIcon (value, headIcon);
				}
			}
		}
	}

	string PlayerLevel
	{
		get {
			return playerLevel.text;
		}
		set {
			
			if (playerLevel != null) {
				playerLevel.text = value; 
			}
		}
	}

	string PlayerName
	{
		get {
			return playerName.text;
		}
		set {
			// The name moves from x -245 to -210 when the sender has a camp, leaving room for the
			// camp badge.
			Vector3 localPos = playerName.transform.localPosition;
			if (mPlayer.Camp == string.Empty) {
				playerName.transform.localPosition = new Vector3 (-245, localPos.y, localPos.z);
			} else {
				playerName.transform.localPosition = new Vector3 (-210, localPos.y, localPos.z);
			}
			if (playerName != null) {
				playerName.text = value; 
			}
		}
	}

	/// <summary>
	/// Setting a null player leaves all widgets unchanged. In channels, the full header is shown:
	/// the name reads "Me" on the local player's lines (isLeft false) and the sender's nickname
	/// otherwise. Personal chat hands off to SetP2PPlayerInfo.
	/// </summary>
	public ChatPlayer Player
	{
		get {
			return mPlayer;
		}
		set {
			mPlayer = value;

			if (mPlayer != null) {
				if (ChatManager.Inst.CurType != DEF_CHAT.Type.Personal) {
					mP2PNameLabel.gameObject.SetActive (false);
					headIcon.gameObject.SetActive (true);
					playerName.gameObject.SetActive (true);
					playerLevel.gameObject.SetActive (true);
					// Any non-empty camp enables the badge, but SetCampIcon only changes the
					// sprite for two names, so other values keep whatever sprite was there.
					if (mPlayer.Camp != string.Empty) {
						this.SetCampIcon (mPlayer.Camp);
						mCampIcon.enabled = true;
					} else {
						mCampIcon.enabled = false;
					}
						
					if (!mData.isLeft) {
						PlayerName = COLOR.Chat_P2PTargetYellow + TEXT.LABEL ("Me") + COLOR.NEnd;
					} else {
						PlayerName = COLOR.Chat_P2PTargetYellow + mPlayer.NickName + COLOR.NEnd;
					}

					HeadIcon = mPlayer.HeadIcon;
					PlayerLevel = "Lv" + mPlayer.Level;
				} else {
					SetP2PPlayerInfo (!mData.isLeft, mPlayer);
				}
			}
		}
	}

	/// <summary>
	/// In personal chat, the local player's lines show only the "send to" label naming the current
	/// target. The other side's lines show face, level and a name followed by a "says to you" tag
	/// and the friendship points.
	/// </summary>
	private void SetP2PPlayerInfo(bool me, ChatPlayer chatter)
	{
		mP2PNameLabel.gameObject.SetActive(me);
		headIcon.gameObject.SetActive (!me);
		playerName.gameObject.SetActive (!me);
		playerLevel.gameObject.SetActive(!me);
		
		if(me)
		{
			P2PNameLabel = ChatManager.Inst.CurrentTarget.NickName;
		}
		else
		{
			// The points come from PLAYER.ChatterList, indexed by the sender's GameUID parsed as
			// an int; int.Parse throws on a non-numeric uid.
			PlayerName = COLOR.Chat_P2PTargetYellow + chatter.NickName + COLOR.NEnd + " " +
				COLOR.Chat_P2PTargetBlue +  TEXT.LABEL("SayToYou") + COLOR.NEnd + string.Format(TEXT.LABEL("ChatFriendDegree"), PLAYER.ChatterList[int.Parse(mData.playerInfo.GameUID)].Points);
			
			HeadIcon = mPlayer.HeadIcon;
			PlayerLevel = "Lv" + mPlayer.Level;
		}
	}

	public string P2PNameLabel
	{
		get
		{
			return mP2PNameLabel.text;
		}
		set
		{
			if(mP2PNameLabel!=null)
			{
				// The name is prefixed by the "send to" text in red and then shown in yellow; with
				// no label found, nothing happens.
				mP2PNameLabel.text = COLOR.NSkillInventoryRed + TEXT.LABEL("SendTo") + COLOR.NEnd +COLOR.Chat_P2PTargetYellow + value + COLOR.NEnd;
			}
		}
	}

	public string TimeStamp
	{
		get {
			return timeStamp.text;
		}
		set {
			if (timeStamp != null) {
				timeStamp.text = value;
			}
		}
	}

	/// <summary>
	/// Reading reports whether the spinner object is active. Writing starts or stops its
	/// AnimSending before toggling it, so the Sending child must exist and carry that component.
	/// </summary>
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

	/// <summary>
	/// Both accessors dereference exclamation, and OnInit calls the setter whether or not TimeOut
	/// was found, so the row needs that child.
	/// </summary>
	public bool showExclamation
	{
		get {
			return exclamation.activeSelf;
		}
		set {
			exclamation.SetActive (value);
		}
	}

	/// <summary>
	/// A custom face is drawn 94x94 at (-314, 22), and a built-in icon 113x113 at (-316, 36);
	/// SetHudIcon picks between them.
	/// </summary>
	private Vector3 customIconPos = new Vector3 (-314, 22, 0);
	private Vector3 defaultIconPos = new Vector3 (-316, 36, 0);

	/// <summary>
	/// Looks up each child by name and leaves missing ones null; only the setters with null checks
	/// tolerate a missing widget.
	/// </summary>
	protected override void OnInit ()
	{
		base.OnInit ();
		if(transform.FindChild("HeadIcon") != null)
		{
			headIcon = transform.Find ("HeadIcon").GetComponent<UITexture>();
		}
		if(transform.Find("CampIcon") != null)
		{
			mCampIcon = transform.Find ("CampIcon").GetComponent<UISprite>();
		}
		if(transform.Find("Name")!=null)
		{
			playerName = transform.Find("Name").GetComponent<UILabel>();
		}
		if(transform.Find("TimeStamp")!=null)
		{
			timeStamp = transform.Find("TimeStamp").GetComponent<UILabel>();
		}
		if(transform.Find("Level")!=null)
		{
			playerLevel = transform.Find("Level").GetComponent<UILabel>();
		}
		if (transform.Find ("P2PNameLabel") != null)
		{
			mP2PNameLabel = transform.Find("P2PNameLabel").GetComponent<UILabel>();
		}
		if(transform.Find("Sending") != null)
		{
			sending = transform.Find ("Sending").gameObject;
		}

		if (transform.Find ("TimeOut") != null) {
			
			exclamation = transform.Find ("TimeOut").gameObject;
		}

		// Starts with the marker hidden and the time blank, so a reused row shows nothing stale.
		showExclamation = false;
		TimeStamp = string.Empty;

		if (exclamation != null) {
			// Resends through the channel manager or the personal-chat manager, chosen by the
			// current chat type, with the "manual" tag. Renaming Success to Resended means a retry
			// clears spinner and marker but keeps the old time text; other states go through
			// OnSendCallback unchanged.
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
		if (headIcon != null) {
			UIEventListener.Get (headIcon.gameObject).onClick = (go) => {

				// A PlayerPrefs key equal to the sender's GameUID marks that player as blocked:
				// the click shows a floating notice and stops there.
				if (PlayerPrefs.HasKey ("" + mPlayer.GameUID)) {
					UI.FloatingBox (TEXT.MESSAGE ("PlayerAlreadyForbidden"), 100, default(Color), 400);
					return;
				}
				// In channels, clicking another player's face builds a PersonChat from the
				// message's sender info, marks it known when Friends has that uid, and opens the
				// communicate panel at (280, -210). Clicking one's own face does nothing.
				if (ChatManager.Inst.CurType != DEF_CHAT.Type.Personal) {
					if (!mPlayer.IsMySelf) {
						Panel_Communicate panel = UI.GetPanel<Panel_Communicate>();
						
						PersonChat person = new PersonChat();
						person.Name = mData.playerInfo.NickName;
						person.Uid = int.Parse (mData.playerInfo.GameUID);
						person.Hud = mData.playerInfo.HeadIcon;
						person.Level = int.Parse (mData.playerInfo.Level);
						
						IFriend friend = Friends.GetFriend (person.Uid);
						if ( friend != null) {
							person.IsKnown = true;
						}
						
						panel.SetTargetInfo(person);
						
						panel.SetVisible (true, false,false);
						panel.transform.localPosition = new Vector2 (280, -210);
					}
				} else {// 私聊 点击聊天对象的情况
					// Reuses and overwrites the current target object, or creates ChatPlayer(0)
					// when there is none; assigning it back makes this sender the active chat
					// partner.
					ChatPlayer player = ChatManager.Inst.CurrentTarget;
					if (player == null) {
						player = new ChatPlayer (0);
					}
					player.HeadIcon = mData.playerInfo.HeadIcon;
					player.IsMySelf = false;
					player.Level = mData.playerInfo.Level;
					player.GameUID = mData.playerInfo.GameUID;
					player.YunvaId = PLAYER.GetChatID (int.Parse (player.GameUID));
					player.NickName = mData.playerInfo.NickName;
					ChatManager.Inst.CurrentTarget = player;
				}
			};
		}
	}
		
	/// <summary>
	/// Only "camp1" and "camp2" map to sprites of the same name; any other value leaves the sprite
	/// unchanged.
	/// </summary>
	void SetCampIcon(string campName)
	{
		if (campName == "camp1") {
			mCampIcon.spriteName = "camp1";
		} else if (campName == "camp2") {
			mCampIcon.spriteName = "camp2";
		}
	}

	/// <summary>
	/// Layout depends only on whether mPlayer has a face URL. ChangeIconManager then receives both
	/// that URL and the built-in path and draws into the headIcon field.
	/// </summary>
	void SetHudIcon(string path, UITexture target)
	{
		if (string.IsNullOrEmpty (mPlayer.FaceUrl)) {
			headIcon.transform.localPosition = defaultIconPos;
			headIcon.SetDimensions (113, 113);
		} else {
			headIcon.transform.localPosition = customIconPos;
			headIcon.SetDimensions (94, 94);
		}
			
		Singleton<ChangeIconManager>.inst.UpdateFaceIcon(headIcon, mPlayer.FaceUrl, path);
	}

	/// <summary>
	/// load the url picture
	/// </summary>
	/// <returns>The down image.</returns>
	/// <param name="url">URL.</param>
	/// <param name="target">Target.</param>
	protected IEnumerator LoadDownImage(string url, UITexture target)
	{	
		// Loading goes ahead only when the URL contains an http, https or ftp address with a host
		// name or dotted IPv4 somewhere in it; otherwise the coroutine ends without touching the
		// texture.
		Regex regex = new Regex(@"((http|ftp|https)://)(([a-zA-Z0-9\._-]+\.[a-zA-Z]{2,6})|([0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}))(:[0-9]{1,4})*(/[a-zA-Z0-9\&%_\./-~-]*)?");
		if (!regex.IsMatch (url)) {
			yield break;
		}

		WWW www = new WWW (url);
		yield return www;

		if (www.isDone) {
			Texture2D currentText2D = new Texture2D (100, 100);
			currentText2D = www.texture;
			target.mainTexture = currentText2D;
		}
	}

	/// <summary>
	/// Reuses the cached friend entry for the uid and updates its equipment, or builds a new Friend
	/// from the reply. It then shows the detail panel two depth steps above the nearest enclosing
	/// UIPanel, so it draws on top of this row.
	/// </summary>
	private void DetailResult(Message.Server.Game.Protocol.ZC.PKS_ZC_PLAYER_DETAIL_INFO msg)
	{
		IFriend attacker = Friends.GetFriend(msg.uid);
		if (attacker == null)
			attacker = new Friend(msg);
		else
			attacker.SetEquipProp(msg);
		Panel_PlayerDetailInfo panel = UI.GetPanel<Panel_PlayerDetailInfo>();
		panel.friend = attacker;
		
		UIPanel myPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (myPanel)
		{
			panel.SetDepth(myPanel.depth + 2);
		}
		panel.SetVisible (true, false,false);
	}
}
