/*
 * Shows one lucky-draw broadcast line by filling the message's Dec format string with player name
 * {0}, item name {1} and item count {2}, and keeps the message in Msg.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListItem_LuckyDrawReward : MonoBehaviour
{
	private void Awake()
	{
		this.labelDic = UI.GetUIElement<UILabel>(base.transform);
		this.spriteDic = UI.GetUIElement<UISprite>(base.transform);
	}

	public void UpdateInfo(LuckDrawMsg msg)
	{
		this.Msg = msg;
		this.labelDic["Msg"].text = string.Format(msg.Dec, msg.PlayerName, msg.ItemName, msg.ItemNum);
	}

	private Dictionary<string, UILabel> labelDic;

	private Dictionary<string, UISprite> spriteDic;

	public LuckDrawMsg Msg;
}
