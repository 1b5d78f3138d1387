/*
 * Shows one family dungeon: a boss preview model, a remaining-health bar, and either a results
 * view (fastest clear and top damage names) when the dungeon status is UnLock or a battle view
 * (total damage and participant count) otherwise. OnAwake caches labels, sprites and child
 * objects. Init must run next: it sets the manager's current id and takes the per-dungeon record
 * that every display method reads. The fight button spends a remaining attempt. When none are left
 * and more can be bought, it runs a chain of message boxes that ends in a purchase request or a
 * payment prompt. The 3D monster model is hidden while overlaying dialogs are up, and their
 * callbacks show it again.
 */
using System.Collections.Generic;
using Message;
using UnityEngine;

public partial class Panel_FamilyDungeonEntry : IPanel
{
    /// <summary>
    /// Keyed by element name as collected by UI.GetUIElement; indexing a name the prefab lacks
    /// throws KeyNotFoundException.
    /// </summary>
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    private FamilyDungeonManager mManager;
    private DungeonInfo mInfo;
    /// <summary>
    /// Record taken from the manager in Init; every Update* method and GetReward read it, so none
    /// of them can run before Init.
    /// </summary>
    private FamilyDungeonManager.FamilyDungeonInfo mDungeonInfo;
    private GameObject mResult;
    private GameObject mBattle;
    private UISlider mBloodSlider;
    private Transform mainModel;

    private GameObject monsterObj;
    private UITexture mTexture;
    /// <summary>
    /// Read only in CloseClick: when true, the close event is redirected to the manager's
    /// return-to-item-list call and the flag is cleared.
    /// </summary>
    private bool BackToDungeonItem;
    private int mBloodWidth = 565;
    /// <summary>
    /// Set at the end of OnAddClick from the diamond balance against the next purchase cost and
    /// read later in MessageBoxCallback1, so it reflects the balance when the offer box opened.
    /// </summary>
    private bool mIsDiamondEnough = false;
    protected override void OnAwake()
    {
        // Registration comes first so UI.GetPanel<Panel_FamilyDungeonEntry>() in OpenDungeonEntry
        // and CheckEnableMonster can find this instance.
        UI.AddPanel<Panel_FamilyDungeonEntry>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mManager = FamilyDungeonManager.Inst;
        mResult = this.transform.FindChild("Rank").gameObject;
        mBattle = this.transform.FindChild("Fighting").gameObject;
        mBloodSlider = transform.Find("Process").GetComponent<UISlider>();
        mainModel = this.transform.Find("MainModel");
        mTexture = transform.Find("Texture").GetComponent<UITexture>();

        UIEventListener.Get(mSprites["RewardPreview"].gameObject).onClick = this.GetRewardPreview;
        UIEventListener.Get(mSprites["Rank"].gameObject).onClick = this.RankClick;
        UIEventListener.Get(mSprites["Fighting"].gameObject).onClick = this.Fighting;
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = this.CloseClick;
        UIEventListener.Get(mSprites["Note"].gameObject).onClick = this.IClick;
    }

    /// <summary>
    /// 创建模型
    /// </summary>
    void CreateObj(DungeonInfo.MonsterInfo monsterInfo)
    {
        // Removes the previous preview before building a new one, so repeated Init calls leave at
        // most one model under MainModel.
        DestroyImmediate(monsterObj);

        DataProperty.Data info = DataProperty.DataListManager.inst.GetData("Monster", monsterInfo.ID);      
        monsterObj = ZooUtil.MakePreviewMonster(info.Name, CreateArray(), this.transform.Find("MainModel"), true);

        // Placement follows the monster's "type" text: "juchong" gives height -55 and scale 200,
        // "dragon" gives -192 and scale 155, anything else gives -100 and scale 200; the first
        // match wins, so a type containing both words gets the "juchong" values.
        if (info.GetString("type").Contains("juchong"))
        {
            monsterObj.transform.localPosition = Vector3.up * -55f;
            monsterObj.transform.localScale = Vector3.one * 200f;
        }
        else if (info.GetString("type").Contains("dragon"))
        {
            monsterObj.transform.localPosition = Vector3.up * -192f;
            monsterObj.transform.localScale = Vector3.one * 155f;
        }
        else
        {
            monsterObj.transform.localPosition = Vector3.up * -100f;
            monsterObj.transform.localScale = Vector3.one * 200f;
        }

        // Turns the model 50 degrees about the vertical axis for an angled view.
        monsterObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 50f, 0f));

        // Moves the whole model hierarchy onto the UI_Overstory layer, the same layer name the
        // message boxes below are opened on.
        ZooUtil.ChangeLayersRecursively(monsterObj.transform, LayerMask.NameToLayer("UI_Overstory"));
    }

    /// <summary>
    /// Builds the ten-element int array passed to MakePreviewMonster; its entries keep their
    /// default value.
    /// </summary>
    int[] CreateArray()
    {
        var nums = new int[10];
        return nums;
    }

    /// <summary>
    /// Does nothing when no model has been built yet.
    /// </summary>
    public void RecoveryModel()
    {
        if (monsterObj != null)
            monsterObj.SetActive(true);
    }

    protected override void OnClose()
    {
        // Hides rather than destroys the model, so RecoveryModel can show it again.
        if (monsterObj != null && monsterObj.activeSelf)
            monsterObj.SetActive(false);
    }

    protected override void OnOpen()
    {
        if (UI.IsPanelVisible<Panel_Resources>())
        {
            UI.GetPanel<Panel_Resources>().SetVisible(false, false, false);
        }
    }

    /// <summary>
    /// Sets the manager's current dungeon id and looks up its record by the same id before anything
    /// is drawn.
    /// </summary>
    public void Init(DungeonInfo info)
    {
        mInfo = info;
        mManager.CurId = info.ID;
        mDungeonInfo = mManager.Infos[info.ID];
        mLabels["TitleName"].text = info.Name;
        UpdateMonster();
        UpdateMonsterBlood();
        // If the loaded asset is not a Texture2D, the as cast yields null and the texture is
        // cleared.
        var load = Singleton<ResManager>.inst.ResLoad(mInfo.Icon, typeof(Texture2D));
        var txt = load as Texture2D;
        mTexture.mainTexture = txt;

        mLabels["Note"].text = mInfo.Description;
        // UnLock selects the results view; any other status shows the battle view.
        if (mInfo.DungeonStat == DungeonInfo.Stat.UnLock)
        {
            UpdateResult();
        }
        else
        {
            UpdateBattleInfo();
        }
        // The reward handler is chosen only here, so a RewardGot change after Init takes effect on
        // the next Init; GetReward checks the flag again anyway.
        if (mDungeonInfo.RewardGot)
        {
            UIEventListener.Get(mSprites["GetReward"].gameObject).onClick = RewardAlreadyGot;
        }
        else
        {
            UIEventListener.Get(mSprites["GetReward"].gameObject).onClick = GetReward;
        }
    }

    void UpdateMonster()
    {
        if (mInfo != null && mInfo.MonsterList.Count >= 1)
            CreateObj(mInfo.MonsterList[0]);
    }

    void UpdateMonsterBlood()
    {
        // The cast avoids integer division: RestBlood 300 of MaxBlood 1200 gives 0.25, shown as
        // "25%" with the slider at a quarter.
        float value = (float)mDungeonInfo.RestBlood / mDungeonInfo.MaxBlood;
        mLabels["Percentage"].text = value * 100f + "%";
        mBloodSlider.value = value;
    }

    void UpdateBattleInfo()
    {
        mResult.SetActive(false);
        mBattle.SetActive(true);
        UpdateMTotalDamage();
        UpdateBattleMember();
    }

    void UpdateResult()
    {
        mResult.SetActive(true);
        mBattle.SetActive(false);
        UpdateFast();
        UpdateSingleTopDamage();
        UpdateTotalTopDamage();
    }

    void UpdateFast()
    {
        // Each results row is a sprite (bg1, bg2, bg3) whose child Label_Name receives the name.
        var mLable = mSprites["bg1"].transform.FindChild("Label_Name").GetComponent<UILabel>();
        mLable.text = mDungeonInfo.FastPassFamilyName;
    }

    void UpdateSingleTopDamage()
    {
        var mLable = mSprites["bg2"].transform.FindChild("Label_Name").GetComponent<UILabel>();
        mLable.text = mDungeonInfo.SingleTopDamangeName;
    }

    void UpdateTotalTopDamage()
    {
        var mLable = mSprites["bg3"].transform.FindChild("Label_Name").GetComponent<UILabel>();
        mLable.text = mDungeonInfo.TotalTopDamageName;
    }

    void UpdateMTotalDamage()
    {
        mLabels["DamageValue"].text = mDungeonInfo.MTotalDamage.ToString();
    }

    void UpdateBattleMember()
    {
        // Shown as participants over the manager's total, e.g. "12/30".
        mLabels["Number"].text = mDungeonInfo.BattleMemCnt + "/" + mManager.BattleTotalCnt;
    }

    void RewardAlreadyGot(GameObject obj)
    {
        UI.FloatingBox(TEXT.MESSAGE("FamilyDungeonNoReward"));
    }
    /// <summary>
    /// A reward is requested only when the status is UnLock, the reward is not yet taken and total
    /// damage is nonzero; zero damage shows BossNoDamage and the other cases show
    /// FamilyDungeonNoReward.
    /// </summary>
    void GetReward(GameObject obj)
    {
        if (mInfo.DungeonStat == DungeonInfo.Stat.UnLock)
        {
            if (!mDungeonInfo.RewardGot)
            {
                if (mDungeonInfo.MTotalDamage == 0)
                    UI.FloatingBox(TEXT.MESSAGE("BossNoDamage"));
                else
                    mManager.RequestReward(mInfo.ID);
            }
            else
            {
                UI.FloatingBox(TEXT.MESSAGE("FamilyDungeonNoReward"));
            }
        }
        else
        {
            UI.FloatingBox(TEXT.MESSAGE("FamilyDungeonNoReward"));
        }
    }

    void GetRewardPreview(GameObject obj)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        // Hidden before the preview opens; unlike HideMonsterObj this does not check for a null
        // model.
        monsterObj.SetActive(false);
        mManager.ShowRewardPreview();
    }
    //由于rewordpanel层级问题 使monsterobj显示问题提前将monsterobj隐藏
    public void HideMonsterObj(bool enable)
    {
        if (monsterObj != null)
        {
            if (enable)
            {
                monsterObj.SetActive(true);
            }
            else
            {
                monsterObj.SetActive(false);
            }
        }
    }
    void OpenDungeonEntry()
    {
        // Works on the registered instance rather than this, then brings its model back.
        var panel = UI.GetPanel<Panel_FamilyDungeonEntry>();
        panel.SetVisible(true, false, false);
        panel.RecoveryModel();
    }

    /// <summary>
    /// Opens the family dungeon boards of the rank panel on the fastest-clear board.
    /// </summary>
    private void RankClick(GameObject obj)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        var panel = UI.GetPanel<Panel_Ranks>();
        panel.SetMode(Panel_Ranks.Mode.Family);
        panel.SetVisible(true);
        panel.SetSelect("FamilyDungeon", "FastPass", "FamilyDungeon");
    }

    private void IClick(GameObject obj)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        var panel = UI.GetPanel<Panel_DungeonDetailInfo>();
        panel.Info = mInfo;
        panel.SetVisible(true, false, false);
        panel.Invalidate();
        // Five depth steps above this panel so the detail panel draws on top of it.
        panel.SetDepth(GetComponent<UIPanel>().depth + 5);
    }


    void CloseClick(GameObject obj)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        if (BackToDungeonItem)
        {
            // The redirect is set before SetVisible so it applies to this close.
            OnCloseEvent = mManager.BackToFamilyDungeonItem;
            BackToDungeonItem = false;
        }
        SetVisible(false, false, false);
    }
    void Fighting(GameObject obj)
    {
        SOUND.PlaySound("Sound/system/Turn");
        // With attempts left, shows the wait indicator and asks the manager to enter battle;
        // otherwise offers a purchase only if the manager allows buying, else shows
        // FamilyDungeonNoRest.
        if (CheckRestTime())
        {
            UI.Wait();
            mManager.RequestEnterBattle(mInfo.ID);
        }
        else
        {
            if (mManager.CanBuyCnt)
            {
                HideMonsterObj(false);
                UI.MessageBoxInfo1(TEXT.MESSAGE("DungeonNotEnough"), "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory", MessageBoxCallback);
            }
            else
            {
                UI.FloatingBox(TEXT.MESSAGE("FamilyDungeonNoRest"));
            }
        }
    }

    /// <summary>
    /// Yes continues into the purchase flow; No brings the hidden model back.
    /// </summary>
    private void MessageBoxCallback(bool isYes)
    {
        if (isYes)
        {
            OnAddClick(null);
        }
        else
        {
            HideMonsterObj(true);
        }
    }

    public void OnAddClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        var need = 0;
        var buy = 0;
        string text = string.Empty;
        // Refreshes the purchase counter before it is read. Purchases left = VIP allowance minus
        // purchases made, e.g. 5 − 2 = 3; the price comes from DungeonCost row 3 (purchases made
        // plus one).
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.FamilyDungeonBuyFreq);
        buy = PLAYER.CurrentActorInfo.VIPData.GetInt("FamilyDungeonBuyFreq") - PLAYER.Currrencise[CurrenciesType.FamilyDungeonBuyFreq];
        var cost = DataProperty.DataListManager.inst.GetData("DungeonCost", PLAYER.Currrencise[CurrenciesType.FamilyDungeonBuyFreq] + 1);
        if (cost != null)
        {
            // If no cost row exists, need stays 0 and the text stays empty, so the diamond check
            // below passes.
            need = cost.GetInt("Family");
            text = string.Format(TEXT.MESSAGE("FamilyDungeonBuy"), need);
        }
        // Positive remaining purchases show the price confirmation. Exactly zero shows the pay
        // prompt with callbacks that bring the model back after payment. A negative value opens no
        // dialog.
        if (buy > 0)
        {
            UI.MessageBoxInfo1(text, "MESSAGE_YES", "MESSAGE_NO", false, "UI_Overstory",MessageBoxCallback1);
        }
        else if (buy == 0)
        {
            Panel_VIP.OnPayFinish = CheckEnableMonster;
            UI.OnPayFinish = RecoveryModel;
            UI.MessageBox_YesNo(TEXT.LABEL("WonderLandTimeNotEnough"), "MESSAGE_YES", "MESSAGE_NO", UI.PayBoxCallBack);
        }

        if (PLAYER.Currrencise[CurrenciesType.Diamond] >= need)
            mIsDiamondEnough = true;
        else
            mIsDiamondEnough = false;
    }

    /// <summary>
    /// Yes with enough diamonds sends the purchase request; without enough it opens a diamond
    /// payment prompt with the model-restoring callbacks; No shows the model again.
    /// </summary>
    private void MessageBoxCallback1(bool isYes)
    {
        if (isYes)
        {
            if (mIsDiamondEnough)
            {
                NET.GAME_REQ.Request_FamilyDungeonFreBuy();
            }
            else
            {
                UI.OnPayFinish = RecoveryModel;
                Panel_VIP.OnPayFinish = CheckEnableMonster;
                UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
            }
        }
        else
        {
            HideMonsterObj(true);
        }
    }

    /// <summary>
    /// Used as the VIP panel's pay-finish callback; restores the model only if this panel is still
    /// visible.
    /// </summary>
    void CheckEnableMonster()
    {
        if (UI.IsPanelVisible<Panel_FamilyDungeonEntry>())
        {
            var panel = UI.GetPanel<Panel_FamilyDungeonEntry>();
            panel.RecoveryModel();
        }
    }

    private bool CheckRestTime()
    {
        // Refreshes the attempt counter first; any count above zero allows entry.
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_FAMILY_DUNGEON);
        var enable = true;
        if (PLAYER.Currrencise[CurrenciesType.FamilyDungeon] <= 0)
        {
            enable = false;
        }
        return enable;
    }
}
