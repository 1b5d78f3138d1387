/*
 * Drives a target HUD widget that shows a selected actor's name, level, HP gauge and portrait, and
 * offers a pop-up list of social actions for player-like targets. OnInit must run first: the first
 * time, it finds child widgets by name, then stores the target and fills the display through
 * OnInitValues. Afterwards OnInvalidate sets new HP targets, and the owner's per-frame OnUpdate
 * calls ease both gauges toward them. The pop-up buttons send friend, team, chat, fight and detail
 * requests, and their callbacks show floating messages or open other panels.
 */
using System;
using System.Collections;
using UnityEngine;
using Share;
using static NET;
using Message.Server.Game.Protocol.ZC;

public class Widget_Hud_Target : MonoBehaviour
{
	private UILabel label_hp;
	private UILabel label_name;
	private UILabel label_level;
	private UILabel label_targetname;
	private UILabel label_targetlevel;
	private UISprite sprite_hpgauge;
	private UISprite sprite_hpeffectgauge;
	private UISprite spriteFriendbtn;
	private GameObject popList;
	private UITexture textureJob;
	private UITexture textureMonIcon;
	private UITexture textureNPC;
	/// <summary>
	/// The curr fields hold the fill each gauge shows now; the next fields hold the fill it is
	/// easing toward. OnUpdate moves each curr value toward its next value.
	/// </summary>
	private float m_curr_gauge_fillamount;
	private float m_curr_effectgauge_fillamount;
	private float m_next_gauge_fillamount;
	private float m_next_effectgauge_fillamount;
	/// <summary>
	/// The smaller custom position and size are used when the target has a face URL; the default
	/// position and 128x128 size are used when it has none.
	/// </summary>
	private Vector3 customIconPos = new Vector3(-6f, 1f, 0);
	private Vector3 defaultIconPos = new Vector3(-7.81f, 2.37f, 0);
	private bool isInitialized = false;
	private Actor_Info m_target_info;
	public Share.Actor_Info TargetInfo
	{
		get
		{
			return this.m_target_info;
		}
	}
	public void OnInit(Share.Actor_Info target_info)
	{
		// Child widgets are looked up only once. Later calls reuse the cached references and just
		// rebind the target and refresh the values.
		if (!this.isInitialized)
		{
			this.isInitialized = true;
			UILabel[] componentsInChildren = base.GetComponentsInChildren<UILabel>();
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				// These checks are separate ifs, so if two labels share a name, the later one in
				// the child order wins.
				UILabel uILabel = componentsInChildren[i];
				if (uILabel.name == "Label_name")
				{
					this.label_name = uILabel;
				}
				if (uILabel.name == "Label_hp")
				{
					this.label_hp = uILabel;
				}
				if (uILabel.name == "Label_level")
				{
					this.label_level = uILabel;
				}
				if (uILabel.name == "Label_TargetName")
				{
					this.label_targetname = uILabel;
				}
				if (uILabel.name == "Label_TargetLevel")
				{
					this.label_targetlevel = uILabel;
				}
			}
			UISprite[] componentsInChildren2 = base.GetComponentsInChildren<UISprite>();
			for (int j = 0; j < componentsInChildren2.Length; j++)
			{
				UISprite uISprite = componentsInChildren2[j];
				if (uISprite.name == "Sprite_hpGauge")
				{
					this.sprite_hpgauge = uISprite;
				}
				else if (uISprite.name == "Sprite_hpEffectGauge")
				{
					this.sprite_hpeffectgauge = uISprite;
				}
				else if (uISprite.name == "Sprite_Friend")
				{
					this.spriteFriendbtn = uISprite;
				}
			}
			UITexture[] componentsInChildren3 = base.GetComponentsInChildren<UITexture>();
			for (int k = 0; k < componentsInChildren3.Length; k++)
			{
				UITexture uITexture = componentsInChildren3[k];
				if (uITexture.name == "Texture_job")
				{
					this.textureJob = uITexture;
				}
				if (uITexture.name == "Texture_monicon")
				{
					this.textureMonIcon = uITexture;
				}
				if (uITexture.name == "Texture_npc")
				{
					this.textureNPC = uITexture;
				}
			}
			// Find returns null if no child is named PopList, and reading gameObject from it then
			// throws.
			this.popList = base.transform.Find("PopList").gameObject;
		}
		// The pop-up list is closed on every retarget, so no menu for the previous target stays
		// open.
		this.popList.SetActive(false);
		this.m_target_info = target_info;
		this.OnInitValues();
		this.InitBtnEvents();
	}
	private void InitBtnEvents()
	{
		// Assigning onClick replaces any earlier delegate, so calling this on each OnInit does not
		// stack handlers.
		UIEventListener.Get(this.popList.transform.Find("grid/Sprite_Chat").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnChat);
		UIEventListener.Get(this.popList.transform.Find("grid/Sprite_Friend").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnFriend);
		UIEventListener.Get(this.popList.transform.Find("grid/Sprite_JoinTeam").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnJoinTeam);
		UIEventListener.Get(this.popList.transform.Find("grid/Sprite_InviteTeam").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnInviteTeam);
		UIEventListener.Get(this.popList.transform.Find("grid/Sprite_ShowEquip").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnShowEquip);
		UIEventListener.Get(this.popList.transform.Find("grid/Sprite_Fight").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnFight);
		UIEventListener.Get(this.popList.transform.Find("grid/Sprite_Forbid").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnForbid);
	}
	private void OnForbid(GameObject go)
	{
		UI.MessageBox_YesNo(TEXT.MESSAGE("ForbidConfirm"), new MessageCallback_YesNo(this.ForbidConfirm), "UI");
	}
	private void ForbidConfirm(bool isYes)
	{
		// The presence of a PlayerPrefs key equal to the target's uid marks that player as
		// forbidden; the stored value is never read here. If the key already exists, nothing
		// happens and the HUD stays open.
		if (isYes && !PlayerPrefs.HasKey(this.m_target_info.uid.ToString()))
		{
			PlayerPrefs.SetString(this.m_target_info.uid.ToString(), string.Empty);
			PlayerPrefs.Save();
			UI.FloatingBox(TEXT.MESSAGE("ForbidPlayerSuccess"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
			this.HideHud();
		}
	}
	private void OnChat(GameObject go)
	{
		Panel_ChatPerson panel = UI.GetPanel<Panel_ChatPerson>();
		PersonChat personChat = new PersonChat();
		personChat.IsOnline = true;
		personChat.IsKnown = false;
		personChat.EventNum = 0;
		personChat.Name = this.m_target_info.name;
		personChat.Level = this.m_target_info.level;
		personChat.Uid = this.m_target_info.uid;
		personChat.Hud = this.m_target_info.hudIcon;
		personChat.TimeStamp = DateTime.Now;
		ChatManager.Inst.UpdateChatter(personChat);
		panel.SetVisible(true, false, false);
		this.HideHud();
	}
	private void HideHud()
	{
		UI.GetPanel<Panel_PlayerInfoSimple>().notInvalidate_TargetHud();
		this.popList.SetActive(false);
	}
	private void OnFriend(GameObject go)
	{
		// Only the uid is filled in, which is enough for the friend lookup and the add request
		// below.
		FRIEND_SIMPLE_INFO data = new FRIEND_SIMPLE_INFO
		{
			uid = this.m_target_info.uid
		};
		Friend friend = new Friend(data);
		// If the target is already a friend, the button removes them after a yes/no confirmation.
		// Otherwise it sends an add request at once. ShowPopList sets the button sprite by the
		// same test.
		if (Friends.GetFriend(data.uid) != null)
		{
			string text = TEXT.MESSAGE("RemoveFriendConfirm");
			UI.MessageBoxInfo1(text, "MESSAGE_YES", "MESSAGE_NO", false, "UI", new MessageCallback_YesNo(this.MsgBoxCallback), null);
			this.popList.SetActive(false);
			return;
		}
		friend.AddFriend(new Callback_Request<PKS_ZC_ADD_FRIEND>(this.AddFriendResult));
		this.popList.SetActive(false);
	}
	private void MsgBoxCallback(bool isYes)
	{
		if (isYes)
		{
			FRIEND_SIMPLE_INFO data = new FRIEND_SIMPLE_INFO
			{
				uid = this.m_target_info.uid
			};
			IFriend friend = new Friend(data);
			friend.Remove(new Callback_Request<PKS_ZC_REMOVE_FRIEND>(this.RemoveResult));
		}
	}
	private void RemoveResult(PKS_ZC_REMOVE_FRIEND msg)
	{
		if (msg.result == PKS_ZC_REMOVE_FRIEND.Result.SUCCESS)
		{
			UI.FloatingBox(TEXT.MESSAGE("RemoveFriendSuccess"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
		}
	}
	public void AddFriendResult(PKS_ZC_ADD_FRIEND msg)
	{
		// The floating messages use the enclosing panel's depth plus 2 so they draw above this
		// HUD.
		UIPanel uIPanel = NGUITools.FindInParents<UIPanel>(base.gameObject);
		if (msg.result == PKS_ZC_ADD_FRIEND.Result.SUCCESS)
		{
			UI.FloatingBox(TEXT.MESSAGE("AddFriendSuccess"), uIPanel.depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
			return;
		}
		if (msg.result == PKS_ZC_ADD_FRIEND.Result.FAILED)
		{
			// A FAILED result shows the full-list message only when more than 50 friends are
			// cached; otherwise no message is shown.
			if (Friends.allFriends.Count > 50)
			{
				UI.FloatingBox(TEXT.MESSAGE("FriendFull"), uIPanel.depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
				return;
			}
		}
		else if (msg.result == PKS_ZC_ADD_FRIEND.Result.DELETED)
		{
			UI.FloatingBox(TEXT.MESSAGE("CantAddFriendImmed"), uIPanel.depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
			return;
		}
	}
	private void OnJoinTeam(GameObject go)
	{
		// The request is sent and the wait message is shown at once, without waiting for a reply.
		TeamManager.AskJoinTeam(0L, this.m_target_info.uid, false, 0L);
		this.popList.SetActive(false);
		UI.FloatingBox(TEXT.MESSAGE("TeamJoinWait"), 100, default(Color), 600, "UI", "Sound/system/button_click_2");
	}
	private void OnInviteTeam(GameObject go)
	{
		TeamManager.InviteJoinTeam(this.m_target_info.uid, this.m_target_info.name);
		this.popList.SetActive(false);
	}
	private void OnShowEquip(GameObject go)
	{
		Friends.GetDetail(this.m_target_info.uid, new Callback_Request<PKS_ZC_PLAYER_DETAIL_INFO>(this.DetailResult));
		this.popList.SetActive(false);
	}
	private void OnFight(GameObject go)
	{
		FRIEND_SIMPLE_INFO data = new FRIEND_SIMPLE_INFO
		{
			uid = this.m_target_info.uid,
			level = this.m_target_info.level
		};
		Friend friend = new Friend(data);
		friend.AskFight();
		this.popList.SetActive(false);
	}
	public void OnInitPcHud(string hudIcon, string faceUrl)
	{
		// Uses the same sizing rule as the player-like branch of OnInitValues, so a portrait
		// refreshed later keeps a consistent layout.
		if (string.IsNullOrEmpty(faceUrl))
		{
			this.textureJob.transform.localPosition = this.defaultIconPos;
			this.textureJob.SetDimensions(128, 128);
		}
		else
		{
			this.textureJob.transform.localPosition = this.customIconPos;
			this.textureJob.SetDimensions(107, 107);
		}
		Singleton<ChangeIconManager>.inst.UpdateFaceIcon(this.textureJob, faceUrl, hudIcon, null, false);
	}
	private void OnInitValues()
	{
		int level = this.m_target_info.level;
		int hp = this.m_target_info.hp;
		// Max HP comes from the target's nature table, not from a plain field.
		int newValue = this.m_target_info.nature[NatureType.PRO_MAX_HP, (Action)null];
		this.label_name.text = this.m_target_info.name;
		this.label_targetname.text = this.m_target_info.name;
		this.label_targetlevel.text = "Lv" + level;
		if (this.m_target_info.IsTrigger)
		{
			this.label_level.text = string.Empty;
		}
		else
		{
			this.label_level.text = "Lv" + level.ToString();
		}
		this.label_hp.text = hp.ToString() + "/" + newValue.ToString();
		// Example: 300 HP of 1200 max gives 0.25. All four gauge values and both sprites start at
		// that fill, so no easing runs right after init.
		float num = (float)hp / (float)newValue;
		this.m_curr_gauge_fillamount = num;
		this.m_next_gauge_fillamount = num;
		this.m_curr_effectgauge_fillamount = num;
		this.m_next_effectgauge_fillamount = num;
		this.sprite_hpgauge.fillAmount = num;
		this.sprite_hpeffectgauge.fillAmount = num;
		string spriteName = "hud_target_bg_gage";
		this.sprite_hpgauge.spriteName = spriteName;
		// Three display cases follow. APC, PC and wedding-model targets get the clickable job
		// portrait. Triggers get the NPC texture. Every other target gets the monster icon.
		if (this.m_target_info.isAPC || this.m_target_info.isPc || this.m_target_info.isWeddingModel)
		{
			this.textureJob.enabled = true;
			this.textureMonIcon.enabled = false;
			this.textureNPC.enabled = false;
			// Wedding models show the portrait, but its collider is off, so clicks cannot open the
			// pop-up list.
			this.textureJob.GetComponent<BoxCollider>().enabled = !this.m_target_info.isWeddingModel;
			UIEventListener.Get(this.textureJob.gameObject).onClick = new UIEventListener.VoidDelegate(this.ShowPopList);
			if (string.IsNullOrEmpty(this.m_target_info.faceUrl))
			{
				this.textureJob.transform.localPosition = this.defaultIconPos;
				this.textureJob.SetDimensions(128, 128);
			}
			else
			{
				this.textureJob.transform.localPosition = this.customIconPos;
				this.textureJob.SetDimensions(107, 107);
			}
			Singleton<ChangeIconManager>.inst.UpdateFaceIcon(this.textureJob, this.m_target_info.faceUrl, this.m_target_info.hudIcon, null, false);
			return;
		}
		if (this.m_target_info.IsTrigger)
		{
			this.textureNPC.enabled = true;
			this.textureJob.GetComponent<BoxCollider>().enabled = false;
			this.textureJob.enabled = false;
			this.textureMonIcon.enabled = false;
			// World bosses take their icon material from the monster folder, even though the NPC
			// texture shows it.
			if (this.m_target_info.IsWorldBoss)
			{
				this.textureNPC.material = (Singleton<ResManager>.inst.ResLoad("UI/Texture/Hud_Icon/mon/" + this.m_target_info.hudIcon, typeof(Material)) as Material);
				return;
			}
			this.textureNPC.material = (Singleton<ResManager>.inst.ResLoad("UI/Texture/Hud_Icon/npc/" + this.m_target_info.hudIcon, typeof(Material)) as Material);
			return;
		}
		else
		{
			this.textureMonIcon.enabled = true;
			this.textureJob.GetComponent<BoxCollider>().enabled = false;
			this.textureJob.enabled = false;
			this.textureNPC.enabled = false;
			this.textureMonIcon.material = (Singleton<ResManager>.inst.ResLoad("UI/Texture/Hud_Icon/mon/" + this.m_target_info.hudIcon, typeof(Material)) as Material);
		}
	}
	public void OnUpdate()
	{
		// Returning here until OnInit has run keeps the gauges from being touched while the sprite
		// references are still null.
		if (!base.gameObject.activeSelf || !this.isInitialized)
		{
			return;
		}
		this.m_curr_gauge_fillamount = this.LerpFillAmount(this.sprite_hpgauge, this.m_curr_gauge_fillamount, this.m_next_gauge_fillamount, true, true);
		this.m_curr_effectgauge_fillamount = this.LerpFillAmount(this.sprite_hpeffectgauge, this.m_curr_effectgauge_fillamount, this.m_next_effectgauge_fillamount, true, true);
	}
	/// <summary>
	/// Mathf.Lerp clamps t to 0..1, so each call covers a fraction of the remaining gap that
	/// depends on frame time. Example: at deltaTime 1/60, t is 0.2, so a gauge going from 1.0 to
	/// 0.5 shows 0.9 this frame. When the two values are equal, toValue is returned unchanged.
	/// </summary>
	private float LerpFillAmount(UISprite lerpTarget, float fromValue, float toValue, bool increaseLerp = true, bool decreaseLerp = true)
	{
		float num = toValue;
		if ((increaseLerp && fromValue < toValue) || (decreaseLerp && fromValue > toValue))
		{
			num = Mathf.Lerp(fromValue, toValue, 12f * Time.deltaTime);
		}
		lerpTarget.fillAmount = num;
		return num;
	}
	private IEnumerator SetNextEffectGaugeFillAmount(float value)
	{
		// The 0.1 second delay means the effect gauge starts easing after the main gauge, so it
		// trails behind it.
		yield return new WaitForSeconds(0.1f);
		this.m_next_effectgauge_fillamount = value;
	}
	public void OnInvalidate(int Hp, int MaxHp, int Lv)
	{
		// Triggers show no level text, which matches OnInitValues.
		if (this.m_target_info.IsTrigger)
		{
			this.label_level.text = string.Empty;
		}
		else
		{
			this.label_level.text = "Lv" + Lv.ToString();
		}
		// The gauge target uses the raw Hp passed in. The clamp to 0..MaxHp below affects only the
		// label text.
		this.m_next_gauge_fillamount = (float)Hp / (float)MaxHp;
		base.StartCoroutine(this.SetNextEffectGaugeFillAmount(this.m_next_gauge_fillamount));
		Hp = Mathf.Clamp(Hp, 0, MaxHp);
		this.label_hp.text = Hp.ToString() + "/" + MaxHp.ToString();
	}
	public void ShowPopList(GameObject go)
	{
		// The friend sprite is refreshed on each open, so it matches the branch OnFriend will take
		// for the current friend list.
		this.popList.SetActive(true);
		if (Friends.GetFriend(this.m_target_info.uid) != null)
		{
			this.spriteFriendbtn.spriteName = "friendDel";
			return;
		}
		this.spriteFriendbtn.spriteName = "friendAdd";
	}
	private void DetailResult(PKS_ZC_PLAYER_DETAIL_INFO msg)
	{
		UI.ReleaseWait();
		SOUND.PlaySound(SOUND_PATH.BtnClick6, false, null, 1f);
		// A cached friend entry gets the equipment data from the reply. An unknown player gets a
		// new Friend built from the message. Either way, the detail panel receives it.
		IFriend friend = Friends.GetFriend(msg.uid);
		if (friend == null)
		{
			friend = new Friend(msg);
		}
		else
		{
			friend.SetEquipProp(msg);
		}
		Panel_PlayerDetailInfo panel = UI.GetPanel<Panel_PlayerDetailInfo>();
		panel.friend = friend;
		panel.SetVisible(true, false, false);
	}
	private void OnDisable()
	{
		// popList is set only in OnInit, so this check keeps a disable that happens before init
		// from throwing.
		if (this.popList)
		{
			this.popList.SetActive(false);
		}
	}
	public void ShowTargetActorEquip()
	{
		this.popList.SetActive(false);
	}
}
