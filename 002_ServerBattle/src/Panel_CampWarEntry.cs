/*
 * Shows the camp battle help and time text. On Entry it sends the player to the camp battle map,
 * but only if both the feature check and the map-open check pass.
 */
using UnityEngine;
using System.Collections.Generic;
using Util;

/// <summary>
/// 阵营战提示
/// </summary>
public class Panel_CampWarEntry : IPanel
{
	private Dictionary<string, UILabel> mLabels = null;
	private Dictionary<string, UISprite> mSprites = null;

	protected override void OnAwake()
	{
		UI.AddPanel<Panel_CampWarEntry>(this);
		mLabels = UI.GetUIElement<UILabel>(transform);
		mSprites = UI.GetUIElement<UISprite>(transform);
		UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
		UIEventListener.Get(mSprites["Entry"].gameObject).onClick = OnClickEnter;
	}

	protected override void OnOpen()
	{
		mLabels["Name"].text = TEXT.LABEL("CampBattleHelp");
		mLabels["Time"].text = TEXT.LABEL("CampBattleTime");
	}

	protected override void OnInvalidate()
	{

	}

	void OnClickClose(GameObject go)
	{
		SetVisible(false);
	}

	bool CheckOpen()
	{
		return Util.Verification.Verify(114, PLAYER.CurrentActor, null);
	}

	void OnClickEnter(GameObject go)
	{
		if (!CheckOpen())
		{
			UI.FloatingBox(TEXT.MESSAGE("Function_Closed"));
			return;
		}

		// Both checks must pass before any player state is touched; each failure shows only a
		// floating message.
		bool mapState = Singleton<CampBattleManager>.inst.CanEnterWorldMap(PLAYER.CurrentActor);
		if (!mapState)
		{
			UI.FloatingBox(TEXT.MESSAGE("CampBattleMapClose"));
			return;
		}
		// Points the wrap at the battle's id and clears any auto-pathfinding target before the
		// actor is put into the WRAP state.
		PLAYER.WrapToWorldMapIndex = Singleton<CampBattleManager>.inst.BattleID;
		PLAYER.isAutoPathfinding = 0;
		PLAYER.autoPFTarget = System.String.Empty;
		PLAYER.autoPFType = -1;

		PLAYER.CurrentActorInfo.WrapInfo = Share.Actor_Info.QuestWrapStatus.Start;
		PLAYER.CurrentActor.ChangeState(CharacterState.WRAP);
		QuestManager.FindTreasureState = false;
		// OnCloseEvent is set to null before hiding, so any handler it held is dropped on this
		// path.
		OnCloseEvent = null;
		SetVisible(false);
	}
}
