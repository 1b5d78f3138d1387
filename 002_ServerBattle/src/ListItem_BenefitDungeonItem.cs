/*
 * Shows one dungeon of a benefit category, using the DungeonInfo that OnInvalidate receives. It
 * loads the texture named by Altas. When CanEnter is false, it shows the Disable overlay, the
 * level requirement and Name1, and drops the click handler. A click first refreshes all three
 * benefit timers and checks the remaining-entry counter for the dungeon's type. With entries left,
 * it opens Panel_DungeonEntry for the dungeon ID; otherwise it shows a message box whose yes
 * answer calls OnAddClick on Panel_BenefitDungeonItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListItem_BenefitDungeonItem : MonoBehaviour
{

    private Dictionary<string, UILabel> mLabels = null;
    private Dictionary<string, UISprite> mSprites = null;

    private Transform mEnable = null;
    private Transform mDisable = null;
    private Transform mRest = null;

    private Transform mOutput = null;

    private DungeonInfo mInfo;

    public int Index = 0;

    private UITexture myTexture = null;

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        myTexture = GetComponentInChildren<UITexture>();

        mEnable = transform.FindChild("Enable");
        mDisable = transform.FindChild("Disable");
    }

    public void OnInvalidate(DungeonInfo info, int index)
    {
        // CheckUnlock and the click path both read mInfo, so OnInvalidate must run before any
        // click.
        mInfo = info;
        this.Index = index;
        var tp = Singleton<ResManager>.inst.ResLoad(mInfo.Altas, typeof(Texture2D)) as Texture2D;
        myTexture.mainTexture = tp;

        if (!CheckUnlock())
        {
            mDisable.gameObject.SetActive(true);
            mLabels["Unlock"].text = string.Format(TEXT.LABEL("BattleUnlock"), mInfo.LevelReq);
            mLabels["Name1"].text = mInfo.Name;
            mLabels["Name"].enabled = false;
            // Here the Enter sprite is hidden through alpha 0 and shown again with alpha 1 below,
            // rather than being disabled.
            mSprites["Enter"].alpha = 0;
            UIEventListener.Get(myTexture.gameObject).onClick = null;
        }
        else
        {
            mDisable.gameObject.SetActive(false);
            mLabels["Name"].enabled = true;
            mLabels["Name"].text = mInfo.Name;
            mSprites["Enter"].alpha = 1f;
            UIEventListener.Get(myTexture.gameObject).onClick = OnClickImg;
        }
    }

    private bool CheckUnlock()
    {
        var IsUnlock = false;
        IsUnlock = mInfo.CanEnter;
        return IsUnlock;
    }


    private void OnClickImg(GameObject go)
    {
        if (CheckRestTime())
        {
            Panel_DungeonEntry panel = UI.GetPanel<Panel_DungeonEntry>();
            // The ID is set and Invalidate is called before the panel is shown, so the panel opens
            // with this dungeon's data.
            panel.ID = mInfo.ID;
            panel.Invalidate();
            panel.SetVisible(true, false, false);
        }
        else
        {
            UI.MessageBoxInfo1(TEXT.MESSAGE("DungeonNotEnough"), "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", MessageBoxCallback);
        }
    }

    private void MessageBoxCallback(bool isYes)
    {
        if (isYes)
        {
            UI.GetPanel<Panel_BenefitDungeonItem>().OnAddClick(null);
        }
    }

    private bool CheckRestTime()
    {
        // All three timers are refreshed whatever this dungeon's type is, and this happens before
        // any counter is read.
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_BENIFIT_GOLD);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_BENIFIT_EXP);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_BENIFIT_TREASURE);

        // Types 6, 7 and 8 map to the coin, exp and treasure counters, and a count of 0 or less
        // blocks entry. Any other type falls through to true. For example, type 7 with
        // ExpDungeonCount at 0 returns false, and the click shows the message box.
        switch (mInfo.DungeonType)
        {
            case 6:
                if (PLAYER.Currrencise[CurrenciesType.CoinDungeonCount] <= 0)
                {
                    return false;
                }
                break;
            case 7:
                if (PLAYER.Currrencise[CurrenciesType.ExpDungeonCount] <= 0)
                {
                    return false;
                }
                break;
            case 8:
                if (PLAYER.Currrencise[CurrenciesType.TreasureDungeonCount] <= 0)
                {
                    return false;
                }
                break;
        }
        return true;
    }
}
