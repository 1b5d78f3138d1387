/*
 * Drives one mode tile on the battle panel, using the same callback scheme as the benefit entry
 * tile. Mode, read in Awake, picks an unlock check and a click action for Single, Benefit,
 * WonderLand or Team. When locked, OnInvalidate shows the Disable overlay and clears the texture's
 * click. When unlocked, it shows the Enter sprite, wires the click and, for Single only, mirrors
 * PLAYER.SingleDunRedDot onto the red dot. A click plays a sound, fires the static guide callback,
 * hides Panel_Battle, then runs the mode's action, which opens the matching panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Util;

public class ListItem_DungeonEntry : MonoBehaviour
{

    private Dictionary<string, UILabel> mLabels = null;
    private Dictionary<string, UISprite> mSprites = null;
    /// <summary>
    /// This field is static, so one guide callback is shared by every tile, whichever mode gets
    /// clicked.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

    private Transform mEnable = null;
    private Transform mDisable = null;
    private UITexture myTexture = null;

    public enum Type
    {
        Single,
        Benefit,
        WonderLand,
        Team,
    }

    private delegate bool CheckUnlockCB();
    private delegate void ClickEventCB();

    public Type Mode;

    private CheckUnlockCB mUnlock;
    private ClickEventCB mClickEvent;

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        myTexture = GetComponentInChildren<UITexture>();

        mEnable = transform.FindChild("Enable");
        mDisable = transform.FindChild("Disable");

        // Mode must be set before Awake, because changes made later are not picked up.
        InitCB();
    }

    public void OnInvalidate()
    {
        // The unlock checks in this class write the Unlock label only when locked and never clear
        // it afterwards.
        if (!mUnlock())
        {
            mDisable.gameObject.SetActive(true);
            mSprites["Enter"].enabled = false;
            UIEventListener.Get(myTexture.gameObject).onClick = null;
        }
        else
        {
            if (Mode == Type.Single)
                mSprites["RedDot"].enabled = PLAYER.SingleDunRedDot;

            mDisable.gameObject.SetActive(false);
            mSprites["Enter"].enabled = true;
            UIEventListener.Get(myTexture.gameObject).onClick = OnClickImg;
        }
    }

    private void OnClickImg(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);

        // The guide callback fires before the battle panel is hidden and the target panel is
        // opened.
        if (GuideDoneList.Done != null)
        {
            GuideDoneList.Done();
        }

        // Panel_Battle is hidden before the mode action runs, so the panel the action opens takes
        // its place.
        UI.SetVisiblePanel<Panel_Battle>(false);
        mClickEvent();
    }

    void InitCB()
    {
        switch (Mode)
        {
            case Type.Single:
                mUnlock = new CheckUnlockCB(CheckSingleUnlock);
                mClickEvent = new ClickEventCB(SingleClick);
                break;

            case Type.Benefit:
                mUnlock = new CheckUnlockCB(CheckBenefitUnlock);
                mClickEvent = new ClickEventCB(BenefitClick);
                break;

            case Type.WonderLand:
                mUnlock = new CheckUnlockCB(CheckWonderlandUnlock);
                mClickEvent = new ClickEventCB(WonderLandClick);
                break;


            case Type.Team:
                mUnlock = new CheckUnlockCB(CheckTeamUnlock);
                mClickEvent = new ClickEventCB(TeamClick);
                break;

        }
    }

    /// <summary>
    /// Each check passes a verification id to Verify against the current actor. When locked, it
    /// formats BattleUnlock with GetLimitLevel for that same id.
    /// </summary>
    private bool CheckSingleUnlock()
    {
        var IsUnlock = Util.Verification.Verify(59, PLAYER.CurrentActor);
        if (!IsUnlock)
        {
            mLabels["Unlock"].text = string.Format(TEXT.LABEL("BattleUnlock"), Util.Verification.GetLimitLevel(59));
        }
        return IsUnlock;
    }

    private bool CheckBenefitUnlock()
    {
        var IsUnlock = Util.Verification.Verify(60, PLAYER.CurrentActor);
        if (!IsUnlock)
        {
            mLabels["Unlock"].text = string.Format(TEXT.LABEL("BattleUnlock"), Util.Verification.GetLimitLevel(60));
        }

        return IsUnlock;
    }

    private bool CheckWonderlandUnlock()
    {
        var IsUnlock = Util.Verification.Verify(13, PLAYER.CurrentActor);
        if (!IsUnlock)
        {
            mLabels["Unlock"].text = string.Format(TEXT.LABEL("BattleUnlock"), Util.Verification.GetLimitLevel(13));
        }

        return IsUnlock;
    }

    private bool CheckArenaUnlock()
    {
        var IsUnlock = Util.Verification.Verify(12, PLAYER.CurrentActor);
        if (!IsUnlock)
        {
            mLabels["Unlock"].text = string.Format(TEXT.LABEL("BattleUnlock"), Util.Verification.GetLimitLevel(12));

        }
        return IsUnlock;
    }

    private bool CheckTeamUnlock()
    {
        var IsUnlock = Util.Verification.Verify(61, PLAYER.CurrentActor);
        if (!IsUnlock)
        {
            mLabels["Unlock"].text = string.Format(TEXT.LABEL("BattleUnlock"), Util.Verification.GetLimitLevel(61));
        }

        return IsUnlock;
    }



    private bool CheckActivityUnlock()
    {
        var IsUnlock = Util.Verification.Verify(62, PLAYER.CurrentActor);
        if (!IsUnlock)
        {
            mLabels["Unlock"].text = string.Format(TEXT.LABEL("BattleUnlock"), Util.Verification.GetLimitLevel(62));
        }

        return IsUnlock;
    }

    private void SingleClick()
    {
        // The stage panel is only shown here, with no Init call, whereas BenefitClick and
        // TeamClick call Init before SetVisible.
        var panel = UI.GetPanel<Panel_DungeonStage>();
        panel.SetVisible(true, false, false);
    }

    private void BenefitClick()
    {
        var panel = UI.GetPanel<Panel_BenefitDungeon>();
        panel.Init();
        panel.SetVisible(true, false, false);
    }

    private void WonderLandClick()
    {
        // Auto-hunt mode is turned off first. If Panel_PlayerInfoSimple still reports auto-hunt,
        // it is turned off again and ResetAuto(false) is called.
        PLAYER.DisableAutoHuntMode();
        if (UI.GetPanel<Panel_PlayerInfoSimple>().IsAutoHunt())
        {
            PLAYER.DisableAutoHuntMode();
            PLAYER.ResetAuto(false);
        }

        var panel = UI.GetPanel<Panel_WonderLandMap>();
        // The map panel is made visible before Invalidate runs on it, and the resources panel is
        // hidden last.
        panel.SetVisible(true, false, false);
        panel.Invalidate();
        UI.GetPanel<Panel_Resources>().SetVisible(false, false, false);
    }

    private void ArenaClick()
    {
        PLAYER.CheckEnableJJC();
    }

    private void TeamClick()
    {
        var panel = UI.GetPanel<Panel_TeamDungeon>();
        panel.Init();
        panel.SetVisible(true, false, false);
    }


    private void ActivityClick()
    {

    }

}
