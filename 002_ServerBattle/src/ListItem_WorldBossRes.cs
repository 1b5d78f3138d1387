/*
 * Fills one row of a world boss damage ranking from a server rank entry and offers an add-friend
 * action. Init shows medal sprites for ranks 1–3 and a number otherwise, the player's share of
 * total damage as a whole percent, and a camp badge. The add-friend button appears only for other
 * players who are not yet friends. A click sends the request through the IFriend kept by Init, and
 * AddFriendResult reports the server's answer in a floating box.
 */
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;

public class ListItem_WorldBossRes : MonoBehaviour
{
	private void Awake()
	{
		this.labelDic = UI.GetUIElement<UILabel>(base.transform);
		this.spriteDic = UI.GetUIElement<UISprite>(base.transform);
		UISprite uisprite = this.spriteDic["Praise"];
		UIEventListener.Get(uisprite.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnPraiseBtnClick);
		UISprite uisprite2 = this.spriteDic["AddFriend"];
		UIEventListener.Get(uisprite2.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnAddFriendBtnClick);
	}

	public void Init(PKS_ZC_DAMAGE_RANK r, int allDamage)
	{
		this.labelDic["Name"].text = r.name;
		// Any rank below 4 uses the medal path, so a rank of 0 or less hides the number and all
		// three medals.
		if (r.rank < 4)
		{
			this.labelDic["RankValue"].enabled = false;
			this.spriteDic["Rank1"].enabled = (r.rank == 1);
			this.spriteDic["Rank2"].enabled = (r.rank == 2);
			this.spriteDic["Rank3"].enabled = (r.rank == 3);
		}
		else
		{
			this.labelDic["RankValue"].enabled = true;
			this.labelDic["RankValue"].text = r.rank.ToString();
		}
		// The share is truncated toward zero: 1234 damage of 10000 total shows 12%.
		int num = (int)((float)r.damage / (float)allDamage * 100f);
		this.labelDic["Damage"].text = string.Concat(new object[]
		{
			TEXT.LABEL("CauseDamage"),
			UI.CoinFormat(r.damage),
			"(",
			num,
			"%)"
		});
		// For the player's own row the button is hidden and myInfo is not assigned.
		if (r.uid == PLAYER.current_character_uid)
		{
			this.spriteDic["AddFriend"].gameObject.SetActive(false);
		}
		else
		{
			// A non-friend gets a new Friend built from the uid, so the add-friend click has an
			// object to send the request through.
			this.myInfo = Friends.GetFriend(r.uid);
			this.spriteDic["AddFriend"].gameObject.SetActive(this.myInfo == null);
			if (this.myInfo == null)
			{
				this.myInfo = new Friend(r.uid);
			}
		}
		// Camp 1 gets one badge sprite and every other camp value gets the other.
		this.spriteDic["Camp"].spriteName = ((r.camp != 1) ? "hjwd" : "zylm");
		// The praise button is hidden on every Init.
		this.spriteDic["Praise"].gameObject.SetActive(false);
	}

	private void OnPraiseBtnClick(GameObject go)
	{
		// The prompt fills its format string with the fixed value 10.
		string text = string.Format(TEXT.MESSAGE("PraisePlayer"), 10);
		UI.MessageBox_YesNo(text, "MESSAGE_YES", "MESSAGE_NO", new MessageCallback_YesNo(this.MsgBoxCallback), null);
	}

	private void MsgBoxCallback(bool isYes)
	{
		if (isYes)
		{
		}
	}

	private void OnAddFriendBtnClick(GameObject go)
	{
		this.myInfo.AddFriend(new NET.Callback_Request<PKS_ZC_ADD_FRIEND>(this.AddFriendResult));
	}

	public void AddFriendResult(PKS_ZC_ADD_FRIEND msg)
	{
		UIPanel uipanel = NGUITools.FindInParents<UIPanel>(base.gameObject);
		// SUCCESS shows a confirmation. FAILED shows "FriendFull" only when more than 50 friends
		// are held, and otherwise shows nothing. DELETED shows the cannot-add-now message. Depth +
		// 2 puts the box above the row's panel.
		if (msg.result == PKS_ZC_ADD_FRIEND.Result.SUCCESS)
		{
			UI.FloatingBox(TEXT.MESSAGE("AddFriendSuccess"), uipanel.depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
		}
		else if (msg.result == PKS_ZC_ADD_FRIEND.Result.FAILED)
		{
			if (Friends.allFriends.Count > 50)
			{
				UI.FloatingBox(TEXT.MESSAGE("FriendFull"), uipanel.depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
			}
		}
		else if (msg.result == PKS_ZC_ADD_FRIEND.Result.DELETED)
		{
			UI.FloatingBox(TEXT.MESSAGE("CantAddFriendImmed"), uipanel.depth + 2, default(Color), 400, "UI", "Sound/system/button_click_2");
		}
	}

	private Dictionary<string, UILabel> labelDic;

	private Dictionary<string, UISprite> spriteDic;

	private IFriend myInfo;

	private Dictionary<string, Color> colorDic = new Dictionary<string, Color>();
}
