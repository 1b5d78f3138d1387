/*
 * Fills one camp ranking row from a CampCelebrity. The zero-based Rank picks the top-three styling
 * for the name colour, badge, icon background, name background and row background, and shows a
 * plain number from fourth place on. The peerage and prestige text come from Prestige. A row click
 * requests that player's details. DetailResult fills the player-detail panel, draws it above this
 * list and, once it closes, hands control back to Panel_Arena.ShowActors.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListItem_CampRank : MonoBehaviour
{
	private Dictionary<string, UILabel> labelDic;
	private Dictionary<string, UISprite> spriteDic;
	private UITexture myTexture;
	private int targetID;
	private Color no1NameColor = new Color(0xfd / 255.0f, 0x71 / 255.0f, 0x45 / 255.0f);
	private Color no2NameColor = new Color(0x62 / 255.0f, 0x8f / 255.0f, 0xc7 / 255.0f);
	private Color no3NameColor = new Color(0x9a / 255.0f, 0x54 / 255.0f, 0x32 / 255.0f);
	private Color no1LevelColor = new Color(0x87 / 255.0f, 0x60 / 255.0f, 0x35 / 255.0f);
	private Color no2LevelColor = new Color(0x69 / 255.0f, 0x76 / 255.0f, 0x88 / 255.0f);
	private Color no3LevelColor = new Color(0xa1 / 255.0f, 0x68 / 255.0f, 0x42 / 255.0f);
	private Color nameColor = new Color(0.37f, 0.33f, 0.29f);
	private Vector3 customIconPos = new Vector3(-132, -0.8f, 0);
	private Vector3 defaultIconPos = new Vector3(-132.54f, 4.5f, 0);
	
	/// <summary>
	/// Rank 0, 1 and 2 are first to third place. For example, Rank 4 shows the label "5" in
	/// nameColor with the "iconBg", "nameBg" and "itembg" sprites.
	/// </summary>
	public void Init(CampCelebrity celebrityInfo)
	{
		InitWidgets();

		if (string.IsNullOrEmpty(celebrityInfo.FaceUrl))
		{
			myTexture.transform.localPosition = defaultIconPos;
			myTexture.SetDimensions(128, 128);
		}
		else
		{
			myTexture.transform.localPosition = customIconPos;
			myTexture.SetDimensions(117, 117);
		}
		
		string tIcon = DataProperty.DataListManager.inst.GetData("Job", celebrityInfo.Job).GetString("face_Icon");
		
		ChangeIconManager.inst.UpdateFaceIcon(myTexture, celebrityInfo.FaceUrl, tIcon);
		
		labelDic["RecName"].text = celebrityInfo.Name;
		
		//顺序
		labelDic["RecName"].color = celebrityInfo.Rank == 0 ? no1NameColor : celebrityInfo.Rank == 1 ? no2NameColor : celebrityInfo.Rank == 2 ? no3NameColor : nameColor;
		
		// From fourth place on, the number label replaces the badge sprite and the icon background
		// is 102x88; the top three get 104x92.
		if (celebrityInfo.Rank > 2)
		{
			labelDic["Rank"].alpha = 1;
			spriteDic["Rank"].alpha = 0;
			spriteDic["RecIcoBg"].SetDimensions(102, 88);
		} else
		{
			labelDic["Rank"].alpha = 0;
			spriteDic["Rank"].alpha = 1;
			spriteDic["RecIcoBg"].SetDimensions(104, 92);
		}
		
		labelDic["Rank"].text = (celebrityInfo.Rank + 1).ToString();
		
		spriteDic["Rank"].spriteName = celebrityInfo.Rank == 0 ? "jjc_img_no1" : celebrityInfo.Rank == 1 ? "jjc_img_no2" : celebrityInfo.Rank == 2 ? "jjc_img_no3" : string.Empty;
		// The badge takes its atlas sprite's own size; for ranks past the third, the name is empty
		// and this is skipped.
		if (spriteDic["Rank"].spriteName != string.Empty)
		{
			UISpriteData spriteData = spriteDic["Rank"].atlas.GetSprite(spriteDic["Rank"].spriteName);
			spriteDic["Rank"].SetDimensions(spriteData.width, spriteData.height);
		}
		
		string spriteName = celebrityInfo.Rank == 0 ? "no1IconBg" : celebrityInfo.Rank == 1 ? "no2IconBg" : celebrityInfo.Rank == 2 ? "no3IconBg" : "iconBg";
		
		spriteDic["RecIcoBg"].spriteName = spriteName;
		
		spriteDic["NameBg"].spriteName = celebrityInfo.Rank == 0 ? "no1NameBg" : celebrityInfo.Rank == 1 ? "no2NameBg" : celebrityInfo.Rank == 2 ? "no3NameBg" : "nameBg";
		
		GetComponent<UISprite>().spriteName = celebrityInfo.Rank == 0 ? "no1Bg" : celebrityInfo.Rank == 1 ? "no2Bg" : celebrityInfo.Rank == 2 ? "no3Bg" : "itembg";
		
		targetID = celebrityInfo.Uid;
		
		labelDic["Peerage"].text = CampManager.GetPeerage(celebrityInfo.Prestige);
		
		labelDic["Peerage"].effectColor = celebrityInfo.Rank == 0 ? no1LevelColor : celebrityInfo.Rank == 1 ? no2LevelColor : celebrityInfo.Rank == 2 ? no3LevelColor : nameColor;
		
		// The prestige value is wrapped in an NGUI colour tag ([rrggbb]…[-]), so only the number
		// is coloured.
		labelDic["Prestige"].text = TEXT.LABEL("Coin5") + ": [844200]" + celebrityInfo.Prestige + "[-]";
	}
	
	/// <summary>
	/// Re-run on each Init; assigning onClick replaces the previous handler rather than adding a
	/// second.
	/// </summary>
	private void InitWidgets()
	{
		labelDic = UI.GetUIElement<UILabel>(this.transform);
		spriteDic = UI.GetUIElement<UISprite>(this.transform);
		myTexture = this.transform.Find("Texture").GetComponent<UITexture>();
		
		UIEventListener.Get(this.gameObject).onClick = TargetDetail;
	}
	private void TargetDetail(GameObject go)
	{
		//打开玩家信息面板
		if (targetID > 0 && targetID < 9900000)
		{
			if (targetID == PLAYER.current_character_uid)
			{
				UI.FloatingBox(TEXT.MESSAGE("IsMyself"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
				
				return;
			}
			
			UI.Wait(true);
			Friends.GetDetail(targetID, DetailResult);
		}
	}
	
	private void DetailResult(Message.Server.Game.Protocol.ZC.PKS_ZC_PLAYER_DETAIL_INFO msg)
	{
		UI.ReleaseWait();
		SOUND.PlaySound(SOUND_PATH.BtnClick6);
		
		// An existing friend entry is updated with the received equipment; otherwise a temporary
		// Friend is built from the message.
		IFriend friend = Friends.GetFriend(msg.uid);
		
		if (friend == null)
			friend = new Friend(msg);
		else
			friend.SetEquipProp(msg);
		
		//查看属性
		Panel_PlayerDetailInfo panel = UI.GetPanel<Panel_PlayerDetailInfo>();
		
		panel.friend = friend;
		
		UIPanel p = NGUITools.FindInParents<UIPanel>(gameObject);
		panel.SetDepth(p.depth + 2);
		panel.SetVisible(true, false, false);

        // When the detail panel closes, Panel_Arena.ShowActors runs, which follows the record view
        // being faded to zero alpha just below.
        panel.OnCloseEvent = UI.GetPanel<Panel_Arena>().ShowActors;

		UI.GetPanel<Panel_Arena>().SetRecAlpha(0);
	}
}
