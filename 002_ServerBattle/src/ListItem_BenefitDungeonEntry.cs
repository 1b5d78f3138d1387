/*
 * Drives one entry tile on the benefit-dungeon panel. Its Mode, read once in Awake, picks a pair
 * of callbacks: an unlock check that also fills the tile's labels, and a click action.
 * OnInvalidate runs the unlock check, shows or hides the Disable overlay, and attaches or removes
 * the texture's click handler. A click plays a sound, hides Panel_BenefitDungeon, then opens
 * Panel_BenefitDungeonItem with a number tied to the mode. Mode must be set before Awake, because
 * the callbacks are bound only there.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListItem_BenefitDungeonEntry : MonoBehaviour
{

    /// <summary>
    /// Label and sprite lookups keyed by child name. The checks below index "Unlock", "Rest" and
    /// "Enter", so those children must exist or the Dictionary indexer throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string, UILabel> mLabels = null;
    private Dictionary<string, UISprite> mSprites = null;

    private Transform mEnable = null;
    private Transform mDisable = null;
    private UITexture myTexture = null;

    public enum Type
    {
        Gold,
        Exp,
        Treasure
    }


    private delegate bool CheckUnlockCB();
    private delegate void ClickEventCB();

    /// <summary>
    /// Only InitCB reads this, during Awake, so changing it afterwards leaves the earlier callbacks
    /// bound.
    /// </summary>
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

        // Runs after the lookups above because the bound checks write to those labels and sprites.
        InitCB();

    }

    public void OnInvalidate()
    {
        // Calling the unlock callback also rewrites the Unlock and Rest labels and the Enter
        // sprite, so each invalidate refreshes the text as well as the overlay and click state.
        if (!mUnlock())
        {
            mDisable.gameObject.SetActive(true);
            // Clearing the handler keeps a locked tile from opening anything even though its
            // texture stays visible.
            UIEventListener.Get(myTexture.gameObject).onClick = null;
        }
        else
        {
            mDisable.gameObject.SetActive(false);
            UIEventListener.Get(myTexture.gameObject).onClick = OnClickImg;
        }
    }

    private void OnClickImg(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        // The benefit panel is hidden before the mode's click action opens the item panel.
        UI.SetVisiblePanel<Panel_BenefitDungeon>(false);
        mClickEvent();
    }

    void InitCB()
    {
        switch (Mode)
        {
            case Type.Gold:
                mUnlock = new CheckUnlockCB(CheckGoldUnlock);
                mClickEvent = new ClickEventCB(GoldClick);
                break;

            case Type.Exp:
                mUnlock = new CheckUnlockCB(CheckExpUnlock);
                mClickEvent = new ClickEventCB(ExpClick);
                break;

            case Type.Treasure:
                mUnlock = new CheckUnlockCB(CheckTreasureUnlock);
                mClickEvent = new ClickEventCB(TreasureClick);
                break;
        }
    }

    private bool CheckGoldUnlock()
    {
        // The gold rest-time refresh is requested before CoinDungeonCount is read further down.
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_BENIFIT_GOLD);
        var IsUnlock = Util.Verification.Verify(69, PLAYER.CurrentActor);
        if (!IsUnlock)
        {
            // Locked case: the Unlock label gets the level limit for the same verification id, the
            // Rest label gets a fixed text, and the Enter sprite is hidden.
            mLabels["Unlock"].text = string.Format(TEXT.LABEL("BattleUnlock"), Util.Verification.GetLimitLevel(69));
            mLabels["Rest"].text = TEXT.LABEL("Get_GuanBi");
            mSprites["Enter"].enabled = false;
        }
        else
        {
            // Unlocked case: the Rest label shows the remaining CoinDungeonCount and the Unlock
            // label is emptied.
            mLabels["Rest"].text = string.Format(TEXT.LABEL("RestEnterTime"), PLAYER.Currrencise[CurrenciesType.CoinDungeonCount]);
            mLabels["Unlock"].text = string.Empty;
            mSprites["Enter"].enabled = true;
        }
        return IsUnlock;
    }

    /// <summary>
    /// Follows the same steps as CheckGoldUnlock, but with the exp timer, verification id 70 and
    /// ExpDungeonCount.
    /// </summary>
    private bool CheckExpUnlock()
    {
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_BENIFIT_EXP);
        var IsUnlock = Util.Verification.Verify(70, PLAYER.CurrentActor);
        if (!IsUnlock)
        {
            mLabels["Unlock"].text = string.Format(TEXT.LABEL("BattleUnlock"), Util.Verification.GetLimitLevel(70));
            mLabels["Rest"].text = TEXT.LABEL("Get_GuanBi");
            mSprites["Enter"].enabled = false;
        }
        else
        {
            mLabels["Rest"].text = string.Format(TEXT.LABEL("RestEnterTime"), PLAYER.Currrencise[CurrenciesType.ExpDungeonCount]);
            mLabels["Unlock"].text = string.Empty;
            mSprites["Enter"].enabled = true;
        }
        return IsUnlock;
    }

    /// <summary>
    /// Follows the same steps as CheckGoldUnlock, but with the treasure timer, verification id 71
    /// and TreasureDungeonCount.
    /// </summary>
    private bool CheckTreasureUnlock()
    {
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_BENIFIT_TREASURE);
        var IsUnlock = Util.Verification.Verify(71, PLAYER.CurrentActor);
        if (!IsUnlock)
        {
            mLabels["Unlock"].text = string.Format(TEXT.LABEL("BattleUnlock"), Util.Verification.GetLimitLevel(71));
            mLabels["Rest"].text = TEXT.LABEL("Get_GuanBi");
            mSprites["Enter"].enabled = false;
        }
        else
        {
            mLabels["Rest"].text = string.Format(TEXT.LABEL("RestEnterTime"), PLAYER.Currrencise[CurrenciesType.TreasureDungeonCount]);
            mLabels["Unlock"].text = string.Empty;
            mSprites["Enter"].enabled = true;
        }
        return IsUnlock;
    }

    /// <summary>
    /// Passes 6 to the item panel. In ListItem_BenefitDungeonItem.CheckRestTime, a DungeonType of 6
    /// is checked against CoinDungeonCount, the same counter this tile shows. ExpClick and
    /// TreasureClick pass 7 and 8, which pair with the exp and treasure counters in the same way.
    /// </summary>
    private void GoldClick()
    {
        var panel = UI.GetPanel<Panel_BenefitDungeonItem>();
        panel.SetVisible(true, false, false);
        panel.Init(6);
    }

    private void ExpClick()
    {
        var panel = UI.GetPanel<Panel_BenefitDungeonItem>();
        panel.SetVisible(true, false, false);
        panel.Init(7);
    }

    private void TreasureClick()
    {
        var panel = UI.GetPanel<Panel_BenefitDungeonItem>();
        panel.SetVisible(true, false, false);
        panel.Init(8);
    }
}
