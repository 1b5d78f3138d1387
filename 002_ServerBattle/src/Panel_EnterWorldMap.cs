/*
 * Drives a scrolling menu of activity entries, each tied to a sprite and label of the same name
 * (such as "JJC" or "NSYZ"). OnAwake collects the panel's labels and sprites into name-keyed
 * dictionaries, wires a click handler per entry, writes the label texts and lays out the
 * full-screen scroll grid. CheckShow runs on open and on every update, and colours each entry
 * white or gray depending on whether the current actor passes that entry's Verification id. Each
 * click handler repeats the same check: on success it opens another panel, sends a request or asks
 * for confirmation; on failure it shows a floating message built from that id's limit value.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Util;
using JetBrains.Annotations;


public class Panel_EnterWorldMap : IPanel
{
    /// <summary>
    /// Child UILabels keyed by name. Every SetLabelText and CheckShow line indexes this directly,
    /// so a missing child throws KeyNotFoundException.
    /// </summary>
    Dictionary<string, UILabel> mLabels;
    /// <summary>
    /// Child UISprites keyed by name. Each entry needs both "X" and "Xbg" keys, because CheckShow
    /// recolours both.
    /// </summary>
    Dictionary<string, UISprite> mSprites;
    /// <summary>
    /// Grid inside the scroll view. It is assigned in OnAwake before InitTexture runs, and
    /// InitTexture needs it.
    /// </summary>
    Transform mGrid;
    /// <summary>
    /// Holds the message box returned when the JDMG confirmation opens.
    /// </summary>
    IPanel PVP2ConfirmPanel;
    [UsedImplicitly ]
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();
    /// <summary>
    /// Registers the panel with UI and fills both dictionaries before any handler or SetLabelText
    /// runs, because all of them look up elements by name.
    /// </summary>
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_EnterWorldMap>(this);
        EnableFade();
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        // Each handler is attached to the sprite's GameObject, so the sprite must carry a
        // collider-driven UIEventListener target for clicks to arrive.
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
        UIEventListener.Get(mSprites["JJC"].gameObject).onClick = OnJJCClick;
        UIEventListener.Get(mSprites["JBFB"].gameObject).onClick = OnJBFBClick;
        UIEventListener.Get(mSprites["JYFB"].gameObject).onClick = OnJYFBClick;
        UIEventListener.Get(mSprites["BZFB"].gameObject).onClick = OnBZFBClick;
        UIEventListener.Get(mSprites["XSRW"].gameObject).onClick = OnXSRWClick;
        UIEventListener.Get(mSprites["DSWC"].gameObject).onClick = OnDSWCClick;
        UIEventListener.Get(mSprites["ZDFBZB"].gameObject).onClick = OnZDFBZBClick;
        UIEventListener.Get(mSprites["ZDFBCL"].gameObject).onClick = OnZDFBCLClick;
        UIEventListener.Get(mSprites["JYDX"].gameObject).onClick = OnJYDXClick;
        UIEventListener.Get(mSprites["JH"].gameObject).onClick = OnJHClick;
        UIEventListener.Get(mSprites["JDMG"].gameObject).onClick = OnJDMGClick;
        UIEventListener.Get(mSprites["ZDFBBS"].gameObject).onClick = OnZDFBBSClick;
        UIEventListener.Get(mSprites["JZJH"].gameObject).onClick = OnJZJHClick;
        UIEventListener.Get(mSprites["RYZZ"].gameObject).onClick = OnRYZZClick;
        UIEventListener.Get(mSprites["ZYFB"].gameObject).onClick = OnZYFBClick;
        UIEventListener.Get(mSprites["JZFB"].gameObject).onClick = OnJZFBClick;
        UIEventListener.Get(mSprites["NSYZ"].gameObject).onClick = OnNSYZClick;
        
        SetLabelText();
        
        // The clip region is centred at the origin and spans the full screen size, so its left
        // edge lies at -size.x / 2.
        Vector2 size = UIAdapterUtil.GetFullScreenSize();
        transform.Find("ScrollView").localPosition = new Vector3(0f, 0f, 0f);
		transform.Find("ScrollView").GetComponent<UIPanel> ().baseClipRegion = new Vector4 (0f, 0f, size.x, size.y);
		// Moves the grid so its first cell's centre sits half a cell in from the clip region's
		// left edge. Example: with size.x 1280 and cellWidth 200, x = 100 - 640 = -540, so that
		// cell spans -640 to -440.
		transform.Find("ScrollView/Grid").localPosition = new Vector3(transform.Find("ScrollView/Grid").GetComponent<UIGrid>().cellWidth / 2f - size.x / 2f, 0f, 0f);
		mGrid = transform.Find ("ScrollView/Grid");
		// Reposition lays the children out again after the grid has moved and the clip region has
		// changed.
		mGrid.GetComponent<UIGrid> ().Reposition ();
		InitTexture ();
    }

	/// <summary>
	/// Puts a loaded texture on the grid child "Sprite_1". The `as Texture` cast leaves mainTexture
	/// null if the load returns something else.
	/// </summary>
	private void InitTexture () {
		UITexture MyTexture;
		MyTexture = mGrid.Find ("Sprite_1").GetComponent <UITexture> ();
		MyTexture.mainTexture = Singleton<ResManager>.inst.ResLoad("UI/Texture/WorldMap/enter_world_map", typeof(Texture)) as Texture;
	}
    
    /// <summary>
    /// Each label text is the limit value from Verification.GetLimitLevel, then label "4365", then
    /// the entry's own text. The id passed in each line must match the one used for that entry in
    /// CheckShow and in its click handler.
    /// </summary>
    void SetLabelText()
    {
        // JJC takes its displayed limit from id 12, while CheckShow and OnJJCClick decide its
        // state through PLAYER.IsJJCOpen.
        mLabels["JJC"].text = Verification.GetLimitLevel(12) + TEXT.LABEL("4365") + TEXT.LABEL("MenuArena");
        mLabels["JBFB"].text = Verification.GetLimitLevel(69) + TEXT.LABEL("4365") + TEXT.LABEL("DungeonGold");
        mLabels["JYFB"].text = Verification.GetLimitLevel(70) + TEXT.LABEL("4365") + TEXT.LABEL("DungeonExp");
        mLabels["BZFB"].text = Verification.GetLimitLevel(71) + TEXT.LABEL("4365") + TEXT.LABEL("DungeonTreasure");
        mLabels["XSRW"].text = Verification.GetLimitLevel(125) + TEXT.LABEL("4365") + TEXT.LABEL("5108");
        mLabels["DSWC"].text = Verification.GetLimitLevel(13) + TEXT.LABEL("4365") + TEXT.LABEL("WonderLand");
        mLabels["ZDFBZB"].text = Verification.GetLimitLevel(94) + TEXT.LABEL("4365") + TEXT.LABEL("ZDFBZB");
        mLabels["ZDFBCL"].text = Verification.GetLimitLevel(92) + TEXT.LABEL("4365") + TEXT.LABEL("ZDFBCL");
        mLabels["JYDX"].text = Verification.GetLimitLevel(123) + TEXT.LABEL("4365") + TEXT.LABEL("5002");
        mLabels["JH"].text = Verification.GetLimitLevel(154) + TEXT.LABEL("4365") + TEXT.LABEL("4841");
        mLabels["JDMG"].text = Verification.GetLimitLevel(122) + TEXT.LABEL("4365") + TEXT.LABEL("JDMG");
        mLabels["ZDFBBS"].text = Verification.GetLimitLevel(93) + TEXT.LABEL("4365") + TEXT.LABEL("ZDFBBS");
        mLabels["NSYZ"].text = Verification.GetLimitLevel(130) + TEXT.LABEL("4365") + TEXT.LABEL("NSYZ");
        mLabels["JZFB"].text = Verification.GetLimitLevel(128) + TEXT.LABEL("4365") + TEXT.LABEL("JZFB");
        mLabels["ZYFB"].text = Verification.GetLimitLevel(114) + TEXT.LABEL("4365") + TEXT.LABEL("5004");
        // RYZZ and ZYFB both use id 114, so they show the same limit and unlock together.
        mLabels["RYZZ"].text = Verification.GetLimitLevel(114) + TEXT.LABEL("4365") + TEXT.LABEL("RYZZ");
        mLabels["JZJH"].text = Verification.GetLimitLevel(127) + TEXT.LABEL("4365") + TEXT.LABEL("JZJH");
    }

    /// <summary>
    /// Refreshes the colours as soon as the panel opens, so a stale state from the last session is
    /// never shown.
    /// </summary>
    protected override void OnOpen()
    {
        CheckShow();        
    }

    /// <summary>
    /// Rechecks every update, so an entry changes colour in the frame the actor first passes its
    /// check, with no event needed.
    /// </summary>
    protected override void OnUpdate()
    {
        CheckShow();
    }

    /// <summary>
    /// For each entry, a passing check sets the icon and "bg" sprites to WhiteColor and the label
    /// to LabelColor. A failing check sets all three to EffColor_Gray1. Only colour changes, so
    /// gray entries still take clicks, and the handlers repeat the same check.
    /// </summary>
    void CheckShow()
    {
        if (PLAYER.IsJJCOpen())
        {
            mSprites["JJC"].color = COLOR.WhiteColor;
            mSprites["JJCbg"].color = COLOR.WhiteColor;
            mLabels["JJC"].color = COLOR.LabelColor;
        }
        else
        {
            mSprites["JJC"].color = COLOR.EffColor_Gray1;
            mSprites["JJCbg"].color = COLOR.EffColor_Gray1;
            mLabels["JJC"].color = COLOR.EffColor_Gray1;
        }
        if (Verification.Verify(69, PLAYER.CurrentActor))
        {
            mSprites["JBFB"].color = COLOR.WhiteColor;
            mSprites["JBFBbg"].color = COLOR.WhiteColor;
            mLabels["JBFB"].color = COLOR.LabelColor;
        }
        else
        {
            mSprites["JBFB"].color = COLOR.EffColor_Gray1;
            mSprites["JBFBbg"].color = COLOR.EffColor_Gray1;
            mLabels["JBFB"].color = COLOR.EffColor_Gray1;
        }
        if (Verification.Verify(70, PLAYER.CurrentActor))
        {
            mSprites["JYFB"].color = COLOR.WhiteColor;
            mSprites["JYFBbg"].color = COLOR.WhiteColor;
            mLabels["JYFB"].color = COLOR.LabelColor;
        }
        else
        {
            mSprites["JYFB"].color = COLOR.EffColor_Gray1;
            mSprites["JYFBbg"].color = COLOR.EffColor_Gray1;
            mLabels["JYFB"].color = COLOR.EffColor_Gray1;
        }
        if (Verification.Verify(71, PLAYER.CurrentActor))
        {
            mSprites["BZFB"].color = COLOR.WhiteColor;
            mSprites["BZFBbg"].color = COLOR.WhiteColor;
            mLabels["BZFB"].color = COLOR.LabelColor;
        }
        else
        {
            mSprites["BZFB"].color = COLOR.EffColor_Gray1;
            mSprites["BZFBbg"].color = COLOR.EffColor_Gray1;
            mLabels["BZFB"].color = COLOR.EffColor_Gray1;
        }
        if (Verification.Verify(125, PLAYER.CurrentActor))
        {
            mSprites["XSRW"].color = COLOR.WhiteColor;
            mSprites["XSRWbg"].color = COLOR.WhiteColor;
            mLabels["XSRW"].color = COLOR.LabelColor;
        }
        else
        {
            mSprites["XSRW"].color = COLOR.EffColor_Gray1;
            mSprites["XSRWbg"].color = COLOR.EffColor_Gray1;
            mLabels["XSRW"].color = COLOR.EffColor_Gray1;
        }
        if (Verification.Verify(13, PLAYER.CurrentActor))
        {
            mSprites["DSWC"].color = COLOR.WhiteColor;
            mSprites["DSWCbg"].color = COLOR.WhiteColor;
            mLabels["DSWC"].color = COLOR.LabelColor;
        }
        else
        {
            mSprites["DSWC"].color = COLOR.EffColor_Gray1;
            mSprites["DSWCbg"].color = COLOR.EffColor_Gray1;
            mLabels["DSWC"].color = COLOR.EffColor_Gray1;
        }
        if (Verification.Verify(94, PLAYER.CurrentActor))
        {
            mSprites["ZDFBZB"].color = COLOR.WhiteColor;
            mSprites["ZDFBZBbg"].color = COLOR.WhiteColor;
            mLabels["ZDFBZB"].color = COLOR.LabelColor;
        }
        else
        {
            mSprites["ZDFBZB"].color = COLOR.EffColor_Gray1;
            mSprites["ZDFBZBbg"].color = COLOR.EffColor_Gray1;
            mLabels["ZDFBZB"].color = COLOR.EffColor_Gray1;
        }
        if (Verification.Verify(92, PLAYER.CurrentActor))
        {
            mSprites["ZDFBCL"].color = COLOR.WhiteColor;
            mSprites["ZDFBCLbg"].color = COLOR.WhiteColor;
            mLabels["ZDFBCL"].color = COLOR.LabelColor;
        }
        else
        {
            mSprites["ZDFBCL"].color = COLOR.EffColor_Gray1;
            mSprites["ZDFBCLbg"].color = COLOR.EffColor_Gray1;
            mLabels["ZDFBCL"].color = COLOR.EffColor_Gray1;
        }
        if (Verification.Verify(123, PLAYER.CurrentActor))
        {
            mSprites["JYDX"].color = COLOR.WhiteColor;
            mSprites["JYDXbg"].color = COLOR.WhiteColor;
            mLabels["JYDX"].color = COLOR.LabelColor;
        }
        else
        {
            mSprites["JYDX"].color = COLOR.EffColor_Gray1;
            mSprites["JYDXbg"].color = COLOR.EffColor_Gray1;
            mLabels["JYDX"].color = COLOR.EffColor_Gray1;
        }
        if (Verification.Verify(154, PLAYER.CurrentActor))
        {
            mSprites["JH"].color = COLOR.WhiteColor;
            mSprites["JHbg"].color = COLOR.WhiteColor;
            mLabels["JH"].color = COLOR.LabelColor;
        }
        else
        {
            mSprites["JH"].color = COLOR.EffColor_Gray1;
            mSprites["JHbg"].color = COLOR.EffColor_Gray1;
            mLabels["JH"].color = COLOR.EffColor_Gray1;
        }
        if (Verification.Verify(122, PLAYER.CurrentActor))
        {
            mSprites["JDMG"].color = COLOR.WhiteColor;
            mSprites["JDMGbg"].color = COLOR.WhiteColor;
            mLabels["JDMG"].color = COLOR.LabelColor;
        }
        else
        {
            mSprites["JDMG"].color = COLOR.EffColor_Gray1;
            mSprites["JDMGbg"].color = COLOR.EffColor_Gray1;
            mLabels["JDMG"].color = COLOR.EffColor_Gray1;
        }
        if (Verification.Verify(93, PLAYER.CurrentActor))
        {
            mSprites["ZDFBBS"].color = COLOR.WhiteColor;
            mSprites["ZDFBBSbg"].color = COLOR.WhiteColor;
            mLabels["ZDFBBS"].color = COLOR.LabelColor;
        }
        else
        {
            mSprites["ZDFBBS"].color = COLOR.EffColor_Gray1;
            mSprites["ZDFBBSbg"].color = COLOR.EffColor_Gray1;
            mLabels["ZDFBBS"].color = COLOR.EffColor_Gray1;
        }
        if (Verification.Verify(127, PLAYER.CurrentActor))
        {
            mSprites["JZJH"].color = COLOR.WhiteColor;
            mSprites["JZJHbg"].color = COLOR.WhiteColor;
            mLabels["JZJH"].color = COLOR.LabelColor;
        }
        else
        {
            mSprites["JZJH"].color = COLOR.EffColor_Gray1;
            mSprites["JZJHbg"].color = COLOR.EffColor_Gray1;
            mLabels["JZJH"].color = COLOR.EffColor_Gray1;
        }
        if (Verification.Verify(114, PLAYER.CurrentActor))
        {
            mSprites["RYZZ"].color = COLOR.WhiteColor;
            mSprites["RYZZbg"].color = COLOR.WhiteColor;
            mLabels["RYZZ"].color = COLOR.LabelColor;
        }
        else
        {
            mSprites["RYZZ"].color = COLOR.EffColor_Gray1;
            mSprites["RYZZbg"].color = COLOR.EffColor_Gray1;
            mLabels["RYZZ"].color = COLOR.EffColor_Gray1;
        }
        if (Verification.Verify(114, PLAYER.CurrentActor))
        {
            mSprites["ZYFB"].color = COLOR.WhiteColor;
            mSprites["ZYFBbg"].color = COLOR.WhiteColor;
            mLabels["ZYFB"].color = COLOR.LabelColor;
        }
        else
        {
            mSprites["ZYFB"].color = COLOR.EffColor_Gray1;
            mSprites["ZYFBbg"].color = COLOR.EffColor_Gray1;
            mLabels["ZYFB"].color = COLOR.EffColor_Gray1;
        }
        if (Verification.Verify(128, PLAYER.CurrentActor))
        {
            mSprites["JZFB"].color = COLOR.WhiteColor;
            mSprites["JZFBbg"].color = COLOR.WhiteColor;
            mLabels["JZFB"].color = COLOR.LabelColor;
        }
        else
        {
            mSprites["JZFB"].color = COLOR.EffColor_Gray1;
            mSprites["JZFBbg"].color = COLOR.EffColor_Gray1;
            mLabels["JZFB"].color = COLOR.EffColor_Gray1;
        }
        if (Verification.Verify(130, PLAYER.CurrentActor))
        {
            mSprites["NSYZ"].color = COLOR.WhiteColor;
            mSprites["NSYZbg"].color = COLOR.WhiteColor;
            mLabels["NSYZ"].color = COLOR.LabelColor;
        }
        else
        {
            mSprites["NSYZ"].color = COLOR.EffColor_Gray1;
            mSprites["NSYZbg"].color = COLOR.EffColor_Gray1;
            mLabels["NSYZ"].color = COLOR.EffColor_Gray1;
        }
    }

    /// <summary>
    /// Hides this panel only; panels opened from it stay as they are.
    /// </summary>
    void OnCloseClick(GameObject go)
    {
        SetVisible(false);
    }

    /// <summary>
    /// Entry is refused while TeamManager.InTeam is true. Otherwise auto-hunt is disabled, and auto
    /// state is reset when the simple player-info panel reports auto-hunt. Only then is
    /// CheckEnableJJC called and the guide callback fired.
    /// </summary>
    void OnJJCClick(GameObject go)
    {
        if (PLAYER.IsJJCOpen())
        {
            if (TeamManager.InTeam)
            {
                UI.FloatingBox(TEXT.MESSAGE("TeamLeaveDungeon"));
            }
            else
            {

                PLAYER.DisableAutoHuntMode();
                if (UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
                    PLAYER.ResetAuto();

                PLAYER.CheckEnableJJC();
                if (GuideDoneList.Done != null) GuideDoneList.Done();
            }
        }
        else
        {
            // Failure message pattern used by every handler: limit value followed by the
            // "LevelOpen" label, e.g. "30" + label text when the limit is 30.
            UI.FloatingBox(Verification.GetLimitLevel(12) + TEXT.LABEL("LevelOpen"));
        }
    }

    /// <summary>
    /// JBFB, JYFB and BZFB share Panel_BenefitDungeonItem and differ only in the value passed to
    /// Init (6, 7 and 8). The panel is made visible before Init is called.
    /// </summary>
    void OnJBFBClick(GameObject go)
    {
        if (Verification.Verify(69, PLAYER.CurrentActor))
        {
            Panel_BenefitDungeonItem panel = UI.GetPanel<Panel_BenefitDungeonItem>();
            panel.SetVisible(true);
            panel.Init(6);
        }
        else
        {
            UI.FloatingBox(Verification.GetLimitLevel(69) + TEXT.LABEL("LevelOpen"));
        }
    }

    void OnJYFBClick(GameObject go)
    {
        if (Verification.Verify(70, PLAYER.CurrentActor))
        {
            Panel_BenefitDungeonItem panel = UI.GetPanel<Panel_BenefitDungeonItem>();
            panel.SetVisible(true);
            panel.Init(7);
        }
        else
        {
            UI.FloatingBox(Verification.GetLimitLevel(70) + TEXT.LABEL("LevelOpen"));
        }
    }

    void OnBZFBClick(GameObject go)
    {
        if (Verification.Verify(71, PLAYER.CurrentActor))
        {
            Panel_BenefitDungeonItem panel = UI.GetPanel<Panel_BenefitDungeonItem>();
            panel.SetVisible(true);
            panel.Init(8);
        }
        else
        {
            UI.FloatingBox(Verification.GetLimitLevel(71) + TEXT.LABEL("LevelOpen"));
        }
    }

    /// <summary>
    /// ZDFBCL, ZDFBZB, ZDFBBS and NSYZ share Panel_TeamDungeonItem with Init values 9, 11, 10 and
    /// 23.
    /// </summary>
    void OnZDFBCLClick(GameObject go)
    {
        if (Verification.Verify(92, PLAYER.CurrentActor))
        {
            Panel_TeamDungeonItem panel = UI.GetPanel<Panel_TeamDungeonItem>();
            panel.SetVisible(true);
            panel.Init(9);
        }
        else
        {
            UI.FloatingBox(Verification.GetLimitLevel(92) + TEXT.LABEL("LevelOpen"));
        }
    }

    void OnZDFBZBClick(GameObject go)
    {
        if (Verification.Verify(94, PLAYER.CurrentActor))
        {
            Panel_TeamDungeonItem panel = UI.GetPanel<Panel_TeamDungeonItem>();
            panel.SetVisible(true);
            panel.Init(11);
        }
        else
        {
            UI.FloatingBox(Verification.GetLimitLevel(94) + TEXT.LABEL("LevelOpen"));
        }
    }

    void OnZDFBBSClick(GameObject go)
    {
        if (Verification.Verify(93, PLAYER.CurrentActor))
        {
            Panel_TeamDungeonItem panel = UI.GetPanel<Panel_TeamDungeonItem>();
            panel.SetVisible(true);
            panel.Init(10);
        }
        else
        {
            UI.FloatingBox(Verification.GetLimitLevel(93) + TEXT.LABEL("LevelOpen"));
        }
    }

    /// <summary>
    /// Nothing is entered directly. A yes/no box is shown, and MsgBoxEnterJYDXCallback acts only on
    /// yes.
    /// </summary>
    void OnJYDXClick(GameObject go)
    {
        if (Verification.Verify(123, PLAYER.CurrentActor))
        {
            string str = TEXT.MESSAGE("JYDXEnter");

            UI.MessageBoxInfo1(str, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", MsgBoxEnterJYDXCallback);
        }
        else
        {            
            UI.FloatingBox(Verification.GetLimitLevel(123) + TEXT.LABEL("LevelOpen"));
        }
    }

    /// <summary>
    /// Sends an enter request for the first dungeon in the enumeration order of
    /// TotalDungeonInfo[19].Values. An empty collection makes dungeonList[0] throw, and a missing
    /// key 19 throws on lookup. It hides Panel_Activity but leaves this panel visible.
    /// </summary>
    void MsgBoxEnterJYDXCallback(bool isYes)
    {
        if (isYes)
        {
            List<DungeonInfo> dungeonList = PLAYER.TotalDungeonInfo[19].Values.ToList();

            NET.GAME_REQ.Request_EnterDungeon(dungeonList[0].ID, PLAYER.CurrentActor.Info.uid, Message.Server.Game.Protocol.CZ.PKS_CZ_ENTER_DUNGEON.DungeonIdType.Dungeon);

            UI.SetVisiblePanel<Panel_Activity>(false);
        }
    }

    /// <summary>
    /// Clears auto-hunt before showing the map, then hides Panel_Resources after Invalidate has
    /// refreshed Panel_WonderLandMap.
    /// </summary>
    void OnDSWCClick(GameObject go)
    {
        if (Verification.Verify(13, PLAYER.CurrentActor))
        {

            PLAYER.DisableAutoHuntMode();
            if (UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
            {
                PLAYER.DisableAutoHuntMode();
                PLAYER.ResetAuto();
            }
            Panel_WonderLandMap panel = UI.GetPanel<Panel_WonderLandMap>();
            panel.SetVisible(true);
            panel.Invalidate();

            UI.GetPanel<Panel_Resources>().SetVisible(false);
        }
        else
        {
            UI.FloatingBox(Verification.GetLimitLevel(13) + TEXT.LABEL("LevelOpen"));
        }
    }

    /// <summary>
    /// Opens Panel_HonorBattle with no extra setup; it uses the same id 114 check as ZYFB.
    /// </summary>
    void OnRYZZClick(GameObject go)
    {
        if (Verification.Verify(114, PLAYER.CurrentActor))
        {
            Panel_HonorBattle panel = UI.GetPanel<Panel_HonorBattle>();
            panel.SetVisible(true);
        }
        else
        {
            UI.FloatingBox(Verification.GetLimitLevel(114) + TEXT.LABEL("LevelOpen"));
        }
    }

    /// <summary>
    /// Confirmation comes first; the move itself happens in MsgBoxEnterZYFBCallback.
    /// </summary>
    void OnZYFBClick(GameObject go)
    {

        if (Verification.Verify(114, PLAYER.CurrentActor))
        {
            string str = TEXT.MESSAGE("ZYFBEnter");

            UI.MessageBoxInfo1(str, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", MsgBoxEnterZYFBCallback);
        }
        else
        {
            UI.FloatingBox(Verification.GetLimitLevel(114) + TEXT.LABEL("LevelOpen"));
        }
    }

    /// <summary>
    /// Acts only on yes and only when CampBattleManager allows entry; otherwise it returns silently
    /// with no message. The target map becomes the manager's BattleID. Auto-pathfinding state is
    /// cleared (0, empty target, type -1), the actor is marked as starting a wrap and moved into
    /// the WRAP state, and quest tracking is dropped. This panel stays open here, unlike the JDMG
    /// path.
    /// </summary>
    void MsgBoxEnterZYFBCallback(bool isYes)
    {
        if (isYes)
        {
            if (Singleton<CampBattleManager>.inst.CanEnterWorldMap(PLAYER.CurrentActor))
            {
                PLAYER.WrapToWorldMapIndex = Singleton<CampBattleManager>.inst.BattleID;
				PLAYER.isAutoPathfinding = 0;
				PLAYER.autoPFTarget = string.Empty;
				PLAYER.autoPFType = -1;
                
				PLAYER.CurrentActorInfo.WrapInfo = Share.Actor_Info.QuestWrapStatus.Start;
				PLAYER.CurrentActor.ChangeState(CharacterState.WRAP);

				QuestManager.FindTreasureState = false;
                BattleAssistManager.inst.AutoNPCInPVP2 = true;
				PLAYER.curQuestInfo = null;
            }
        }
    }

    /// <summary>
    /// Three gates must pass in order. The actor needs a family id other than -1, then the family
    /// level must pass IsFamilyLevelUnlock, then the actor must pass IsActorLevelUnlock. Each
    /// failure formats the limitLevel returned through out into its message. Success only sends
    /// RequesetFamilyDungeonInfo; no panel is opened here.
    /// </summary>
    void OnJZFBClick(GameObject go)
    {
        if (Verification.Verify(128, PLAYER.CurrentActor))
        {
            if (FamilyManager.Inst.RealTimeFamilyId == -1)
            {
                UI.FloatingBox(TEXT.MESSAGE("FamilyFirst"));
            }
            else
            {
                int limitLevel = 0;
                if (!FamilyDungeonManager.Inst.IsFamilyLevelUnlock(FamilyManager.Inst.RealTimeLevel, out limitLevel))
                {
                    UI.FloatingBox(string.Format(TEXT.MESSAGE("FamilyLevelForbidden"), limitLevel));
                }
                else if (!FamilyDungeonManager.Inst.IsActorLevelUnlock(out limitLevel))
                {
                    UI.FloatingBox(string.Format(TEXT.MESSAGE("LevelForbidden"), limitLevel));
                }
                else
                {
                    FamilyDungeonManager.Inst.RequesetFamilyDungeonInfo();
                }
            }
        }
        else
        {
            UI.FloatingBox(Verification.GetLimitLevel(128) + TEXT.LABEL("LevelOpen"));
        }
    }

    /// <summary>
    /// Passing the Verification check is not enough. GameManager must also allow joining at this
    /// moment, otherwise the floating box shows the string from GetFamilyPartyStartTime.
    /// </summary>
    void OnJZJHClick(GameObject go)
    {
		bool opend = Verification.Verify(127, PLAYER.CurrentActor);
		if (opend) {
            if (Singleton<GameManager>.inst.CanJoinFamilyParty())
            {
                NET.GAME_REQ.Request_EnterFamilyBar();
            }
            else
            {
                UI.FloatingBox(Singleton<GameManager>.inst.GetFamilyPartyStartTime());
            }
		}
		else {
			int limitLv = Verification.GetLimitLevel(127);
			UI.FloatingBox(limitLv + TEXT.LABEL("LevelOpen"));
    	}
    }

    /// <summary>
    /// The tab index is set before the panel is shown, so it opens on tab 1.
    /// </summary>
    void OnXSRWClick(GameObject go)
    {
        if (Verification.Verify(125, PLAYER.CurrentActor))
        {
            Panel_QuestDetail panel = UI.GetPanel<Panel_QuestDetail>();
            panel.SetTabIndex(1);

            panel.SetVisible(true);
        }
        else
        {
            UI.FloatingBox(Verification.GetLimitLevel(125) + TEXT.LABEL("LevelOpen"));
        }
    }

    /// <summary>
    /// The returned message box is kept in PVP2ConfirmPanel; MsgBoxEnterCallback handles the
    /// answer.
    /// </summary>
    void OnJDMGClick(GameObject go)
    {
        if (Verification.Verify(122, PLAYER.CurrentActor))
        {
            string str = TEXT.MESSAGE("PVPEnter");
            PVP2ConfirmPanel = UI.MessageBoxInfo1(str, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", MsgBoxEnterCallback);            
        }
        else
        {            
            UI.FloatingBox(Verification.GetLimitLevel(122) + TEXT.LABEL("LevelOpen"));
        }
    }

    /// <summary>
    /// Requires a card matching PVPExpManager's TicketId with pileNum above zero; a null card or
    /// zero count shows the ticket message instead. The target map is chosen from the actor's
    /// level. Wrap and pathfinding state are reset as in the ZYFB path, and then this panel hides
    /// itself.
    /// </summary>
    void MsgBoxEnterCallback(bool isYes)
    {
        if (isYes)
        {
            Share.CardInfo card = PLAYER.GetCardByID(PVPExpManager.Inst.TicketId);
            if (null != card && card.pileNum > 0)
            {
                PLAYER.WrapToWorldMapIndex = PVPExpManager.Inst.GetSuitableMapId(PLAYER.CurrentActorInfo.level);
                PLAYER.isAutoPathfinding = 0;
                PLAYER.autoPFTarget = string.Empty;
                PLAYER.autoPFType = -1;
                
                QuestManager.FindTreasureState = false;
                PLAYER.CurrentActorInfo.WrapInfo = Share.Actor_Info.QuestWrapStatus.Start;
                PLAYER.CurrentActor.ChangeState(CharacterState.WRAP);
                PLAYER.curQuestInfo = null;

                SetVisible(false);
            }
            else
            {
                UI.FloatingBox(TEXT.MESSAGE("PVPExpTicketNotEnough"));                
            }
        }
    }

    /// <summary>
    /// Unlike the other panel openers, Init(2) runs before SetVisible here.
    /// </summary>
    void OnJHClick(GameObject go)
    {
        if (Verification.Verify(154, PLAYER.CurrentActor))
        {
            Panel_Camp panel = UI.GetPanel<Panel_Camp>();
            panel.Init(2);
            panel.SetVisible(true);
        }
        else
        {
            UI.FloatingBox(Verification.GetLimitLevel(154) + TEXT.LABEL("LevelOpen"));
        }
    }

    /// <summary>
    /// Opens the team dungeon panel, then assigns OnCloseEvent so closing it shows
    /// Panel_ActivityEntry. Assignment replaces any callback set earlier, and it stays in place for
    /// later opens of that panel from elsewhere.
    /// </summary>
    void OnNSYZClick(GameObject go)
    {
        if (Verification.Verify(130, PLAYER.CurrentActor))
        {
            Panel_TeamDungeonItem panel = UI.GetPanel<Panel_TeamDungeonItem>();
            panel.SetVisible(true);
            panel.Init(23);
            panel.OnCloseEvent = ()=>{
                Panel_ActivityEntry tmpPanel = UI.GetPanel<Panel_ActivityEntry>();
                tmpPanel.SetVisible(true);
            };
        }
        else
        {
            UI.FloatingBox(Verification.GetLimitLevel(130) + TEXT.LABEL("LevelOpen"));
        }
    }

}
