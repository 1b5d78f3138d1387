/*
 * Runs the family blessing panel: daily gold and diamond blessings and unlocking frozen
 * contribution. OnOpen registers currency callbacks with PLAYER, keyed by this object's instance
 * ID, so that changes to the blessing counts or contributions redraw the matching labels. Init
 * asks RefreshTimer to refresh both rest counts, then draws everything from the current currency
 * values. Each button handler reads its cost back from a label that an Update method wrote, checks
 * the player's funds, and only then sends the request through FamilyManager. Opening hides the
 * camp panel; closing reopens it unless OnCloseEvent is set.
 */
using UnityEngine;
using System.Collections.Generic;
using static Protocol;
using DataProperty;

public class Panel_FamilyBless:IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    FamilyInfo mInfo;

    FamilyManager mManager;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_FamilyBless>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
        UIEventListener.Get(mSprites["Unlock"].gameObject).onClick = OnUnlockClick;

        UIEventListener.Get(mSprites["DailyBless"].gameObject).onClick = OnGlodBlessClick;
        UIEventListener.Get(mSprites["DiamondBless"].gameObject).onClick = OnDiamondBlessClick;

        mManager = FamilyManager.Inst;
    }

    protected override void OnOpen()
    {
        // The four callbacks are registered with this object's instance ID on each open.
        PLAYER.RegisterCoinTask(CurrenciesType.FamilyBlessGold, OnRefreshGoldBlessRestTime, gameObject.GetInstanceID());
        PLAYER.RegisterCoinTask(CurrenciesType.FamilyBlessDiamond, OnRefreshDiamondBlessRestTime, gameObject.GetInstanceID());
        PLAYER.RegisterCoinTask(CurrenciesType.FamilyContribution, OnRefreshContribution, gameObject.GetInstanceID());
        PLAYER.RegisterCoinTask(CurrenciesType.FamilyFreezeContribution, OnRefreshUnlockContribution, gameObject.GetInstanceID());

        Panel_Camp camp = UI.GetPanel<Panel_Camp>();
        if (camp.IsVisible())
            camp.SetVisible(false);
    }

    private void OnRefreshGoldBlessRestTime(int before, int after)
    {
        // The Unity object comparison with null detects a destroyed panel whose callback still
        // fires. An inactive panel skips the redraw, and Init redraws it later.
        if (this == null) return;
        if (gameObject == null || !gameObject.activeSelf) return;
        int count = after;
        UpdateGoldBless(count);
    }

    private void OnRefreshDiamondBlessRestTime(int before, int after)
    {
        if (this == null) return;
        if (gameObject == null || !gameObject.activeSelf) return;
        int count = after;
        UpdateDiamondBless(count);
    }

    private void OnRefreshContribution(int before, int after)
    {
        if (this == null) return;
        if (gameObject == null || !gameObject.activeSelf) return;
        int count = after;
        // Pairs the new contribution with the current frozen value so both show together.
        int unlock = PLAYER.Currrencise[CurrenciesType.FamilyFreezeContribution, null];
        UpdateContributeInfo(count,unlock);
    }

    private void OnRefreshUnlockContribution(int before, int after)
    {
        if (this == null) return;
        if (gameObject == null || !gameObject.activeSelf) return;

        // The new frozen value is paired with the current contribution.
        int unlock = after;
        int count = PLAYER.Currrencise[CurrenciesType.FamilyContribution, null];
        UpdateContributeInfo(count, unlock);
    }

    void OnCloseClick(UnityEngine.GameObject obj)
    {
        SetVisible(false);
    }

    void OnUnlockClick(UnityEngine.GameObject obj)
    {
        // int.Parse reads the cost written by UpdateContributeInfo, so the label must hold a plain
        // integer or a FormatException is thrown.
        int cost = int.Parse(mLabels["UnlockValue"].text);
        // As used here, a true result means the player lacks enough currency, and the request is
        // not sent.
        bool lack = UI.CheckDiamondEnough(cost, true);
        if (lack)
            return;
        mManager.SendUnlcok();
    }

    void OnGlodBlessClick(UnityEngine.GameObject obj)
    {
        // The gold cost comes from the label that UpdateGoldBless wrote.
        int cost = int.Parse(mLabels["GoldCost"].text);
        bool lack = UI.CheckMoneyEnough(cost, true);
        if (lack)
            return;
        mManager.SendGoldBless();
    }

    void OnDiamondBlessClick(UnityEngine.GameObject obj)
    {
        int cost = int.Parse(mLabels["DiamondCost"].text);
        bool lack = UI.CheckDiamondEnough(cost, true);
        if (lack)
            return;
        mManager.SendDiamondBless();
    }

    public void UpdateGoldBless(int restTime)
    {
        Data constConfig = DataListManager.inst.GetData("ConstConfig", 1);
        int maxBless = constConfig.GetInt("DailyBlessTotal");

        // Picks the table row for the next blessing. For example, with a maximum of 5: rest 5
        // gives row 1, rest 2 gives row 4, and rest 0 gives 6, which is clamped to row 5.
        int blessTimes = maxBless - restTime + 1;
        if (blessTimes > maxBless)
            blessTimes = maxBless;

        Data dataBless = DataListManager.inst.GetData("FamilyBlessRest", blessTimes);
        // This text is overwritten by both branches below with a colour-tagged version.
        mLabels["DailyRest"].text = string.Format(TEXT.LABEL("FamilyBlessRest"), restTime, maxBless);
        mLabels["GoldBlessAdd"].text = "+" + dataBless.GetInt("goldContributeAdd");
        mLabels["GoldCost"].text = dataBless.GetInt("gold").ToString();
        // When no blessings are left, the button is greyed and its BoxCollider is disabled, so
        // clicks never reach the handler.
        if (restTime == 0)
        {
            mLabels["DailyRest"].text = string.Format(TEXT.LABEL("FamilyBlessRest"), "[ffe238]" + restTime + "[-]", "[e7d9c7]" + maxBless + "[-]");
            mSprites["DailyBless"].spriteName = "btn_new_gray";
            mSprites["DailyBless"].GetComponent<BoxCollider>().enabled = false;
            mLabels["GoldCost"].effectColor = COLOR.EffColor_Gray;
        }
        else
        {
            mLabels["DailyRest"].text = string.Format(TEXT.LABEL("FamilyBlessRest"), "[ffe238]" + restTime + "[-]", "[e7d9c7]" + maxBless + "[-]");
            mSprites["DailyBless"].spriteName = "tip_btn_green";
            mSprites["DailyBless"].GetComponent<BoxCollider>().enabled = true;
            mLabels["GoldCost"].effectColor = COLOR.EffColor_Green;
        }
    }

    public void UpdateDiamondBless(int restTime)
    {
        Data constConfig = DataListManager.inst.GetData("ConstConfig", 1);
        int maxBless = constConfig.GetInt("DiamondBlessTotal");

        // Same row choice as the gold blessing, but bounded by DiamondBlessTotal; both read the
        // FamilyBlessRest table.
        int blessTimes = maxBless - restTime + 1;
        if (blessTimes > maxBless)
            blessTimes = maxBless;

        Data dataBless = DataListManager.inst.GetData("FamilyBlessRest", blessTimes);
        mLabels["DiamondBlessAdd"].text = "+" + dataBless.GetInt("diamondContributeAdd");
        mLabels["DiamondCost"].text = dataBless.GetInt("diamond").ToString();
        if (restTime == 0)
        {
            mLabels["DiamondRest"].text = string.Format(TEXT.LABEL("FamilyBlessRest"), "[ffe238]" + restTime + "[-]", "[e7d9c7]" + maxBless + "[-]");
            mSprites["DiamondBless"].spriteName = "btn_new_gray";
            mSprites["DiamondBless"].GetComponent<BoxCollider>().enabled = false;
            mLabels["DiamondCost"].effectColor = COLOR.EffColor_Gray;
        }
        else
        {
            mLabels["DiamondRest"].text = string.Format(TEXT.LABEL("FamilyBlessRest"), "[ffe238]" + restTime + "[-]", "[e7d9c7]" + maxBless + "[-]");
            mSprites["DiamondBless"].spriteName = "btn_new_red";
            mSprites["DiamondBless"].GetComponent<BoxCollider>().enabled = true;
            mLabels["DiamondCost"].effectColor = COLOR.EffColor_Red;
        }
    }
    
    public void UpdateContributeInfo(int contribute, int unlockValue)
    {
        // The unlock button and its price show only while some contribution is frozen.
        if (unlockValue > 0)
        {
            mSprites["Unlock"].gameObject.SetActive(true);
            DataList unlockList = DataListManager.inst.GetDataList("FamilyBlessUnlock");
            int count = 0;
            bool ok = false;
            // Takes the cost of the first row, in table order, whose range exceeds unlockValue.
            // For example, with ranges 100 and 500 and a frozen value of 300, the second row's
            // cost is used; with 600, no row matches and the last row's cost is used.
            for (int index = 0; index < unlockList.Count; ++index)
            { 
                Data next = unlockList.GetByIndex(index);
                int range = next.GetInt("range");
                if (range > unlockValue)
                {
                    count = next.GetInt("cost");
                    ok = true;
                    break;
                }
            }
            if (!ok)
            {
                Data last = unlockList.GetByIndex(unlockList.Count-1);
                count = last.GetInt("cost");
            }

            mLabels["UnlockValue"].text = count.ToString();
            // Shows the contribution followed by the frozen amount in parentheses, each wrapped in
            // its own colour tag.
            mLabels["ContributionValue"].text = "[e7d9c7]" + contribute + "[-]" + "[52a236]" + "(" + unlockValue + ")" + "[-]";
        }
        else
        { 
            mSprites["Unlock"].gameObject.SetActive(false);
            mLabels["ContributionValue"].text = "[e7d9c7]" + contribute.ToString() + "[-]";
        }
    }

    public void Init(FamilyInfo info)
    {
        // Asks RefreshTimer to refresh both rest counts before the currency values are read.
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.FamilyBlessGoldRest);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.FamilyBlessDiamondRest);

        mInfo = info;

        int countGold = PLAYER.Currrencise[CurrenciesType.FamilyBlessGold, null];
        int countDoamond = PLAYER.Currrencise[CurrenciesType.FamilyBlessDiamond, null];
        UpdateGoldBless(countGold);
        UpdateDiamondBless(countDoamond);

        int unlock = PLAYER.Currrencise[CurrenciesType.FamilyFreezeContribution, null];
        int count = PLAYER.Currrencise[CurrenciesType.FamilyContribution, null];
        UpdateContributeInfo(count, unlock);
    }

    protected override void OnClose()
    {
        // Reopens the camp panel through Init(1) only when no OnCloseEvent handler is set.
        if (OnCloseEvent == null)
        {
            Panel_Camp camp = UI.GetPanel<Panel_Camp>();
            camp.Init(1);
            camp.SetVisible(true);
        }
    }
}
