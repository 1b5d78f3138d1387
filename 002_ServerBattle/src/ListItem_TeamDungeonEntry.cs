/*
 * Shows one team dungeon entry button for the difficulty that Mode selects. Awake binds an unlock
 * check and a click action for that Mode. OnInvalidate runs the check, which also writes the
 * Unlock and Rest labels and toggles the Enter sprite. When the entry is locked, OnInvalidate
 * shows the Disable cover and drops the click handler. A click plays a sound, fires the shared
 * guide callback, hides Panel_TeamDungeon and opens Panel_TeamDungeonItem for the matching team
 * dungeon type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ListItem_TeamDungeonEntry : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private Transform mEnable;
    private Transform mDisable;

    private UITexture myTexture;

    /// <summary>
    /// Static, so one guide callback is shared by every entry, and a click on any entry fires it.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

    public enum Type
    {
        Normal1,
        Normal2,
        Normal3,
    }
    /// <summary>
    /// Read only in Awake, by InitCB, so Mode must be set before the object wakes. Changing it
    /// later keeps the old callbacks.
    /// </summary>
    public Type Mode;
    delegate bool CheckUnlockCB();
    CheckUnlockCB mUnlock;

    delegate void ClickEventCB();
    ClickEventCB mClickEvent;

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        myTexture = transform.GetComponentInChildren<UITexture>();
        mEnable = transform.FindChild("Enable");
        mDisable = transform.FindChild("Disable");
        InitCB();
    }

    public void OnInvalidate()
    {
        // Relies on the callbacks bound in Awake, and the check itself also rewrites the labels.
        if (!mUnlock())
        {
            mDisable.gameObject.SetActive(true);
            UIEventListener.Get(myTexture.gameObject).onClick = null;
        }
        else
        {
            mDisable.gameObject.SetActive(false);
            UIEventListener.Get(myTexture.gameObject).onClick = OnClickImg;
        }
    }

    void OnClickImg(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        if (GuideDoneList.Done != null)
            GuideDoneList.Done();
        // Panel_TeamDungeon is hidden before the mode's click action opens Panel_TeamDungeonItem.
        UI.SetVisiblePanel<Panel_TeamDungeon>(false);
        mClickEvent();
    }

    void InitCB()
    {
        switch (Mode)
        {
            case Type.Normal1:
                mUnlock = CheckNormal1Unlock;
                mClickEvent = Normal1Click;
                break;
            case Type.Normal2:
                mUnlock = CheckNormal2Unlock;
                mClickEvent = Normal2Click;
                break;
            case Type.Normal3:
                mUnlock = CheckNormal3Unlock;
                mClickEvent = Normal3Click;
                break;
        }
    }
    bool CheckNormal1Unlock()
    {
        // Both refresh types are refreshed before the verification and the remaining-count
        // currency are read.
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_TEAM);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.TeamNormalDungeonBuyFreq);

        // Failing the TEAM_NORMAL_DUNGEON_EASY limit check shows the required level and the closed
        // text in Rest, and disables the Enter sprite. Passing it shows the remaining entry count
        // instead.
        bool result = Util.Verification.Verify((int)Util.Verification.LimitType.TEAM_NORMAL_DUNGEON_EASY, PLAYER.CurrentActor, null);
        if (!result)
        {
            mLabels["Unlock"].text = string.Format(TEXT.LABEL("BattleUnlock"), Util.Verification.GetLimitLevel((int)Util.Verification.LimitType.TEAM_NORMAL_DUNGEON_EASY));
            mLabels["Rest"].text = TEXT.LABEL("Get_GuanBi");
            mSprites["Enter"].enabled = false;
        }
        else
        {
            mLabels["Rest"].text = string.Format(TEXT.LABEL("RestEnterTime"), PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_1]);
            mLabels["Unlock"].text = string.Empty;
            mSprites["Enter"].enabled = true;
        }

        return result;
    }
    /// <summary>
    /// Same as the Normal1 check, but with the NORMAL limit and TeamNormalDungeonCount_2. Normal3
    /// uses HELL and TeamNormalDungeonCount_3.
    /// </summary>
    bool CheckNormal2Unlock()
    {
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_TEAM);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.TeamNormalDungeonBuyFreq);

        bool result = Util.Verification.Verify((int)Util.Verification.LimitType.TEAM_NORMAL_DUNGEON_NORMAL, PLAYER.CurrentActor, null);
        if (!result)
        {
            mLabels["Unlock"].text = string.Format(TEXT.LABEL("BattleUnlock"), Util.Verification.GetLimitLevel((int)Util.Verification.LimitType.TEAM_NORMAL_DUNGEON_NORMAL));
            mLabels["Rest"].text = TEXT.LABEL("Get_GuanBi");
            mSprites["Enter"].enabled = false;
        }
        else
        {
            mLabels["Rest"].text = string.Format(TEXT.LABEL("RestEnterTime"), PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_2]);
            mLabels["Unlock"].text = string.Empty;
            mSprites["Enter"].enabled = true;
        }

        return result;
    }
    bool CheckNormal3Unlock()
    {
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_TEAM);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.TeamNormalDungeonBuyFreq);

        bool result = Util.Verification.Verify((int)Util.Verification.LimitType.TEAM_NORMAL_DUNGEON_HELL, PLAYER.CurrentActor, null);
        if (!result)
        {
            mLabels["Unlock"].text = string.Format(TEXT.LABEL("BattleUnlock"), Util.Verification.GetLimitLevel((int)Util.Verification.LimitType.TEAM_NORMAL_DUNGEON_HELL));
            mLabels["Rest"].text = TEXT.LABEL("Get_GuanBi");
            mSprites["Enter"].enabled = false;
        }
        else
        {
            mLabels["Rest"].text = string.Format(TEXT.LABEL("RestEnterTime"), PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_3]);
            mLabels["Unlock"].text = string.Empty;
            mSprites["Enter"].enabled = true;
        }

        return result;
    }
    void Normal1Click()
    {
        // Shows the panel before Init passes the team dungeon type: TeamNormal1 here, and
        // TeamNormal2 or TeamNormal3 in the other two actions.
        var panel = UI.GetPanel<Panel_TeamDungeonItem>();
        panel.SetVisible(true);
        panel.Init((int)PLAYER.DungeonType.TeamNormal1);
    }
    void Normal2Click()
    {
        var panel = UI.GetPanel<Panel_TeamDungeonItem>();
        panel.SetVisible(true);
        panel.Init((int)PLAYER.DungeonType.TeamNormal2);
    }
    void Normal3Click()
    {
        var panel = UI.GetPanel<Panel_TeamDungeonItem>();
        panel.SetVisible(true);
        panel.Init((int)PLAYER.DungeonType.TeamNormal3);
    }
}
