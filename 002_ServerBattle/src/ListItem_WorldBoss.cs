/*
 * One world boss entry. Init fills the icon, the name-plus-map text and the reward text from a
 * TeamBossDungeon. The Go button checks the player's level, then hides the world boss panel and
 * starts travel to the boss's NPC. Init must run before a click, because OnGoClick reads info.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListItem_WorldBoss : MonoBehaviour
{
	private void Awake()
	{
		this.labelDic = UI.GetUIElement<UILabel>(base.transform);
		this.spriteDic = UI.GetUIElement<UISprite>(base.transform);
		this.myTexture = base.transform.Find("Texture").GetComponent<UITexture>();
		UISprite uisprite = this.spriteDic["Go"];
		UIEventListener.Get(uisprite.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnGoClick);
	}

	private void OnGoClick(GameObject go)
	{
		// The selected dungeon is stored globally before the level check, so it is set even when
		// the player is too low to go.
		PLAYER.curTBDInfo = this.info;
		if (PLAYER.CurrentActorInfo.level < this.info.MinLevelReq)
		{
			UI.FloatingBox(TEXT.MESSAGE("LackLevel"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
			return;
		}
		QuestManager.FindTreasureState = false;
		UI.SetVisiblePanel<Panel_WorldBoss>(false, false);
		// The travel coroutine runs on the MapManager singleton, so it does not depend on this
		// item, whose panel was just hidden.
		Singleton<MapManager>.inst.StartCoroutine(Singleton<MapManager>.inst.StartMoveToTarget(this.info.MapID, this.info.NPCName));
	}

	public void Init(TeamBossDungeon info)
	{
		this.info = info;
		this.myTexture.material = (Singleton<ResManager>.inst.ResLoad("UI/Texture/Hud_Icon/mon/" + info.BossIcon, typeof(Material)) as Material);
		this.labelDic["Name"].text = info.BossName + info.BossMapName;
		this.labelDic["Reward"].text = info.BossReward;
	}

	private Dictionary<string, UILabel> labelDic;

	private Dictionary<string, UISprite> spriteDic;

	private UITexture myTexture;

	private TeamBossDungeon info;
}
