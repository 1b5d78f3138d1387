/*
 * Shows a dialog for getting one pet: its name, stage, level requirement, up to three materials,
 * virtue progress, coin cost and a 3D preview model. Init must run once before Open, because it
 * caches the labels and sprites by name, finds the preview and material roots, wires the click
 * handlers and captures the enabled colors. While the dialog is open, currency refreshes re-run
 * the virtue, coin and button updates. The get button sends a purchase through the pet info, and
 * OnPetBuy either closes the dialog with an effect at the position given to Open or shows a
 * message box. Material and virtue clicks slide the dialog aside and open the material panel
 * beside it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Panel_PetGet : MonoBehaviour {
    Panel_PetTreeChildren parentPanel;
    
    Dictionary<string, UILabel> mLabels = null;
    Dictionary<string, UISprite> mSprites = null;
    UISlider virtueSlider;
    GameObject petObj;
    Transform previewRoot;
    Transform matGroup;

    IPetInfo myPetInfo;
    
    /// <summary>
    /// Fixed greyish color for a material count below its need; the enabled colors below are read
    /// from the prefab's labels in Init instead.
    /// </summary>
    Color matDisColor = new Color(0.58f ,0.55f ,0.51f ,1f);
    Color matEnaColor; // 获得时的材料颜色
    Color virtueEnaColor;
    /// <summary>
    /// Coin label color captured in Init, put back by RefreshCoin when gold is enough.
    /// </summary>
    Color coinEnaColor;

    /// <summary>
    /// World position given to Open, where PlayGetEff spawns the acquisition effect after a
    /// successful purchase.
    /// </summary>
    Vector3 EffPos;
    
    /// <summary>
    /// Needs Init first, since the label and sprite dictionaries are null until then. The handler
    /// added to PLAYER.RefreshCurrenciesTask at the end is removed in OnCloseBtnClick.
    /// </summary>
    public void Open(IPetInfo petInfo, Vector3 pos){
        gameObject.SetActive(true);
        myPetInfo = petInfo;;

        mLabels["PetName"].text = myPetInfo.Name;
        mLabels["PetLevel"].text = "-" + myPetInfo.Quality.ToString() + TEXT.LABEL("Stage") + "-";

        mLabels["LevelValue"].text = TEXT.LABEL("PetReqLevel") + myPetInfo.LevelLimit.ToString() + TEXT.LABEL("Lv");
        // The requirement label is hidden once the actor's level meets LevelLimit. RefreshMaterial
        // reads this alpha to decide whether to show material names, so it must be set before
        // RefreshMaterial runs.
        if(PLAYER.CurrentActorInfo.level >= myPetInfo.LevelLimit){
            mLabels["LevelValue"].alpha = 0;
        }
        else{
            mLabels["LevelValue"].alpha = 1;
        }
        RefreshMaterial();
        
        RefreshVirtue();
        RefreshCoin();
        RefreshGetBtn();
        // The pet table row for Type_id supplies SPDRatio for the extra damage text and the name
        // used to build the preview model.
        DataProperty.Data dd = DataProperty.DataListManager.inst.GetData("Pet", petInfo.Type_id);
        mLabels["ExtraDamageValue"].text = TEXT.LABEL("PetExtraDamage")+"+"+ dd.GetInt("SPDRatio").ToString()+"%";
        // Any model left from an earlier Open is destroyed first, so reopening does not stack
        // models under previewRoot.
        DestroyImmediate(petObj);
        petObj = ZooUtil.MakePreviewPet(dd.Name, previewRoot);
        petObj.transform.localPosition = new Vector3(0, -66.1f, 0);
        petObj.transform.localScale = Vector3.one * 240;
        petObj.transform.parent.localRotation = Quaternion.Euler(0, -145, 0);
        // Resting position at z -350; material clicks tween the panel to (-192, 0, -350) and
        // matPanel_OnClose tweens it back here.
        transform.localPosition = Vector3.forward * -350;

        PLAYER.RefreshCurrenciesTask += OnRefreshCurrencies;
        this.EffPos = pos;
    }
    
    // 更新材料、货币
    void OnRefreshCurrencies(){
        RefreshVirtue();
        RefreshCoin();
        RefreshGetBtn();
        
        UI.GetPanel<Panel_Mount>().UpdatePetTree();
    }
    
    #region 更新界面
    /// <summary>
    /// Fills slots Mat1 to Mat3 in list order, and the two branches differ only in the name label.
    /// When the level requirement label is hidden (level met), it shows the material's CNName;
    /// otherwise it shows an empty string. Each count reads "current/need" and is colored
    /// matDisColor while current is below need, otherwise matEnaColor.
    /// </summary>
    public void RefreshMaterial(){
        if(myPetInfo == null){
            return;
        }
        // Declared outside the loops so the final loop starts hiding at the first slot the list
        // did not fill.
        int i = 0;
        // 判定该宠物是否到达等级要求；若未达到则不显示材料名称
        if(mLabels["LevelValue"].alpha == 0){
            for(; i < myPetInfo.GetMaterailList().Count; i ++){
                INeedMaterial ineedMaterial = myPetInfo.GetMaterailList()[i];
                UI.UpdateItemIconSprite(mSprites["Mat"+(i+1)], ineedMaterial.Material.AtlasName, ineedMaterial.Material.IconName);

                if(ineedMaterial.CurrentCount < ineedMaterial.NeedCount){
                    mLabels["Mat"+(i+1)+"Count"].color = matDisColor;
                }
                else{
                    mLabels["Mat"+(i+1)+"Count"].color = matEnaColor;
                }
                mLabels["Mat"+(i+1)+"Name"].text = ineedMaterial.Material.CNName;
                mLabels["Mat"+(i+1)+"Count"].text = ineedMaterial.CurrentCount+"/"+ineedMaterial.NeedCount;

                Share.CardInfo card=(Share.CardInfo)ineedMaterial.Material;
                
                mSprites["Mat"+(i+1)].gameObject.SetActive(true);
            }
        }
        else{
            for(; i < myPetInfo.GetMaterailList().Count; i ++){
                INeedMaterial ineedMaterial = myPetInfo.GetMaterailList()[i];
                UI.UpdateItemIconSprite(mSprites["Mat"+(i+1)], ineedMaterial.Material.AtlasName, ineedMaterial.Material.IconName);
                if(ineedMaterial.CurrentCount < ineedMaterial.NeedCount){
                    mLabels["Mat"+(i+1)+"Count"].color = matDisColor;
                }
                else{
                    mLabels["Mat"+(i+1)+"Count"].color = matEnaColor;
                }
                mLabels["Mat"+(i+1)+"Name"].text = string.Empty;
                mLabels["Mat"+(i+1)+"Count"].text = ineedMaterial.CurrentCount+"/"+ineedMaterial.NeedCount;

                Share.CardInfo card=(Share.CardInfo)ineedMaterial.Material;
                
                mSprites["Mat"+(i+1)].gameObject.SetActive(true);
            }
        }
        
        // Hides the unused slots, for example with two materials i ends at 2 and only Mat3 is
        // hidden; with none, all three are hidden.
        for(int j = i; j < 3; j ++){
            mSprites["Mat"+(j+1)].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// GetVirtueValue gives the current virtue as Key and the required virtue as Value.
    /// </summary>
    public void RefreshVirtue(){
        if(myPetInfo == null){
            return;
        }
        mLabels["Virtue"].text = TEXT.LABEL("Virtue");
        KeyValuePair<int, int> virtueValue = myPetInfo.GetVirtueValue();
        mLabels["VirtueValue"].text = virtueValue.Key + " / " + virtueValue.Value;

        // Fill ratio for the slider: 0 when current is 0, 1 when the requirement is 0 but current
        // is not (avoiding a divide by zero), otherwise current/required, for example 30/120 gives
        // 0.25.
        float threshold = 0;
        if(virtueValue.Key == 0){
            threshold = 0;
        }
        else if(virtueValue.Value == 0){
            threshold = 1;
        }
        else{
            threshold = (float)virtueValue.Key / (float)virtueValue.Value;
        }
        virtueSlider.value = threshold; 
    }

    public void RefreshCoin(){
        if(myPetInfo == null){
            return;
        }
        
        // Only changes the text and color; RefreshGetBtn does not check gold, so a purchase can
        // still come back as NOT_ENOUGH_GOLD.
        if(PLAYER.Currrencise[CurrenciesType.GOLD] >=  myPetInfo.CoinNum) {
            mLabels["Coin"].text = TEXT.LABEL("GetPetCost") + ":" + myPetInfo.CoinNum.ToString();
            mLabels["Coin"].color = coinEnaColor;
		}
        else{
            mLabels["Coin"].text = TEXT.LABEL("NeedCost") + ":" + myPetInfo.CoinNum.ToString();
            mLabels["Coin"].color = COLOR.LightRedColor;
        }
    }

    /// <summary>
    /// The button is green and its collider is enabled only when level, materials and virtue all
    /// pass. A disabled collider keeps clicks from reaching OnGetPetBtnClick.
    /// </summary>
    public void RefreshGetBtn(){
        if(LevelCondition() && MaterialCondition() && VirtueCondition()){
            mSprites["GetPet"].spriteName = "Btn_Green";
            mSprites["GetPet"].transform.collider.enabled = true;
            mLabels["GetPet"].effectColor = COLOR.EffColor_Green;
        }
        else{
            mSprites["GetPet"].spriteName = "Btn_Gray";
            mSprites["GetPet"].transform.collider.enabled = false;
            mLabels["GetPet"].effectColor = COLOR.EffColor_Gray;
        }
    }

    bool LevelCondition(){
        if(myPetInfo == null){
            return false;
        }
        return PLAYER.CurrentActorInfo.level >= myPetInfo.LevelLimit;
    }
    /// <summary>
    /// True when every listed material meets its need, and also when the list is empty; the loop
    /// stops at the first shortfall.
    /// </summary>
    bool MaterialCondition(){
        if(myPetInfo == null){
            return false;
        }
        bool flag = true;
        for(int i = 0; i < myPetInfo.GetMaterailList().Count; i ++){
            INeedMaterial ineedMaterial = myPetInfo.GetMaterailList()[i];
            if(ineedMaterial.CurrentCount < ineedMaterial.NeedCount){
                flag = false;
                break;
            }
        }
        return flag;
    }
    /// <summary>
    /// Passes when current virtue reaches the requirement, for example 120/120 or 0/0.
    /// </summary>
    bool VirtueCondition(){
        if(myPetInfo == null){
            return false;
        }
        KeyValuePair<int, int> keyPair = myPetInfo.GetVirtueValue();
        return keyPair.Key >= keyPair.Value;
    }
    #endregion

    void Start () {
	
	}

    #region 初始化
    /// <summary>
    /// The object is switched on briefly so the child lookups can find components, then switched
    /// off until Open. Every child of MaterialGroup gets OnMatIconClick, and the enabled colors are
    /// taken from the prefab's labels here.
    /// </summary>
    public void Init(Panel_PetTreeChildren parentPanel) {
        this.parentPanel = parentPanel;
        gameObject.SetActive(true);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        virtueSlider = transform.GetComponentInChildren<UISlider>();
        gameObject.SetActive(false);
        previewRoot = transform.Find("left_bg/MainModel");
        matGroup = transform.Find("right_bg/MaterialGroup");
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseBtnClick;
        UIEventListener.Get(mSprites["GetPet"].gameObject).onClick = OnGetPetBtnClick;
        UIEventListener.Get(mSprites["AddVirtue"].gameObject).onClick = OnAddVirtueBtnClick;
        foreach(Transform trans in matGroup){
            UIEventListener.Get(trans.gameObject).onClick = OnMatIconClick;
        }

        matEnaColor = mLabels["Mat1Count"].color;
        virtueEnaColor = mLabels["Virtue"].color;
        coinEnaColor = mLabels["Coin"].color;
    }
    
    /// <summary>
    /// Undoes Open: removes the currency handler, destroys the preview model, hides the dialog and
    /// hides the material panel.
    /// </summary>
    void OnCloseBtnClick (GameObject go) {
        PLAYER.RefreshCurrenciesTask -= OnRefreshCurrencies;
        DestroyImmediate(petObj);
        gameObject.SetActive(false);
        UI.SetVisiblePanel<Panel_GetMaterial>(false);
    }
    
    void OnMatIconClick (GameObject go) {
        // Slot index comes from the last character of the clicked object's name, for example
        // "Mat2" gives 1, so names must end in a single digit.
        int index = int.Parse(go.name.Substring(go.name.Length - 1, 1)) - 1;
        INeedMaterial material = myPetInfo.GetMaterailList()[index];

        Panel_GetMaterial matPanel = UI.GetPanel<Panel_GetMaterial>();
        matPanel.Init(material.Material);
        matPanel.SetVisible(true, false);
        matPanel.SetMaskEnable(false);
        // The material panel starts one depth below the parent panel while it slides in.
        // OnGetMatOpen raises it above the parent when this panel's tween finishes, and
        // matPanel_OnClose lowers it again.
        matPanel.SetDepth(parentPanel.Depth - 1);
        matPanel.OnClose += matPanel_OnClose;
        // Plays the window-open sound when the dialog is not yet at the slid-aside position, and
        // the button click sound when it already is.
        if(transform.localPosition != new Vector3(-192, 0, -350)){
            SOUND.PlaySound("Sound/system/skill_window_open");
        }
        else{
            SOUND.PlaySound(SOUND_PATH.BtnClick6);
        }
        TweenPosition posAni = TweenPosition.Begin(gameObject, 0.2f, new Vector3(-192, 0, -350));
        posAni.AddOnFinished(OnGetMatOpen);
        matPanel.LayoutFadePos(0.2f, new Vector3(317 ,0 , -400));
    }

    void OnGetMatOpen(){
        Panel_GetMaterial matPanel = UI.GetPanel<Panel_GetMaterial>();
        matPanel.SetDepth(parentPanel.Depth + 1);
    }

    void matPanel_OnClose () {
        Panel_GetMaterial matPanel = UI.GetPanel<Panel_GetMaterial>();
        matPanel.SetDepth(parentPanel.Depth - 1);
        TweenPosition posAni = TweenPosition.Begin(gameObject, 0.2f, Vector3.forward * -350);
    }

    void OnAddVirtueBtnClick (GameObject go) {
        Panel_GetMaterial matPanel = UI.GetPanel<Panel_GetMaterial>();
        // Same flow as a material click, but the material panel is set up for the virtue currency
        // with no material.
        matPanel.Init(null,CurrenciesType.VirtueValue, 2);
        matPanel.SetVisible(true, false);
        matPanel.SetMaskEnable(false);
        matPanel.SetDepth(parentPanel.Depth - 1);
        matPanel.OnClose += matPanel_OnClose;
        if(transform.localPosition != new Vector3(-192, 0, -350)){
            SOUND.PlaySound("Sound/system/skill_window_open");
        }
        else{
            SOUND.PlaySound(SOUND_PATH.BtnClick6);
        }
        TweenPosition posAni = TweenPosition.Begin(gameObject, 0.2f, new Vector3(-192, 0, -350));
        posAni.AddOnFinished(OnGetMatOpen);
        matPanel.LayoutFadePos(0.2f, new Vector3(322 ,0 , -400));
    }
    #endregion

    void OnGetPetBtnClick (GameObject go) {
        // OpenPet sends the purchase, and its reply arrives in OnPetBuy.
        myPetInfo.OpenPet(OnPetBuy);
    }

    /// <summary>
    /// Confirming the not-enough-gold box opens Panel_BuyCoin two depths above the parent panel, at
    /// z -400.
    /// </summary>
    void MsgBoxCallback(bool isYes) {
        if(isYes){
            Panel_BuyCoin panel = UI.GetPanel<Panel_BuyCoin>();
            panel.SetDepth(parentPanel.Depth + 2);
            panel.Init();
            panel.SetVisible(true);
            panel.transform.localPosition = Vector3.forward * -400;
        }
    }
    
    /// <summary>
    /// On success, the material panel is hidden, the model destroyed, the dialog hidden, the effect
    /// played and Panel_Mount told to play its own effect. Each failure result shows its text in a
    /// message box, and only the gold case offers buying coins.
    /// </summary>
    void OnPetBuy(Message.Server.Game.Protocol.ZC.PKS_ZC_PetBuy msg){
        switch(msg.result){
        case Message.Server.Game.Protocol.ZC.PKS_ZC_PetBuy.RESULT.SUCCESS:
            CloseGetMatPanel();

            DestroyImmediate(petObj);
            gameObject.SetActive(false);
            PlayGetEff();
            UI.GetPanel<Panel_Mount>().setPlayEff(true);
            break;
        case Message.Server.Game.Protocol.ZC.PKS_ZC_PetBuy.RESULT.FAIL_UNKNOWN:
            UI.MessageBox_YesNo(TEXT.LABEL("FAIL_UNKNOWN"));
            break;
        case Message.Server.Game.Protocol.ZC.PKS_ZC_PetBuy.RESULT.NOT_ENOUGH_GOLD:
            UI.MessageBox_YesNo(TEXT.LABEL("NOT_ENOUGH_GOLD"), "MESSAGE_YES", "MESSAGE_NO", MsgBoxCallback);
            break;
        case Message.Server.Game.Protocol.ZC.PKS_ZC_PetBuy.RESULT.NOT_ENOUGH_MATERIAL:
            UI.MessageBox_YesNo(TEXT.LABEL("NOT_ENOUGH_MATERIAL"));
            break;
        case Message.Server.Game.Protocol.ZC.PKS_ZC_PetBuy.RESULT.NOT_ENOUGH_ROLE_LV:
            UI.MessageBox_YesNo(TEXT.LABEL("NOT_ENOUGH_ROLE_LV"));
            break;
        case Message.Server.Game.Protocol.ZC.PKS_ZC_PetBuy.RESULT.NOT_ENOUGH_VIRTUE:
            UI.MessageBox_YesNo(TEXT.LABEL("NOT_ENOUGH_VIRTUE"));
            break;
        }
        // Moves the message box just created to z -400, the same depth used for the coin panel.
        GameObject messageBoxPanel = GameObject.Find("UI Root/Panel_MessageBox(Clone)");
        if(messageBoxPanel){
            messageBoxPanel.transform.localPosition = Vector3.forward * -400;
        }
    }

    void CloseGetMatPanel(){
        if(UI.GetPanelExist<Panel_GetMaterial>()){
            UI.SetVisiblePanel<Panel_GetMaterial>(false);
        }
    }
    
    /// <summary>
    /// Loads and spawns the acquisition effect at EffPos, removes it after 1.5 seconds, then asks
    /// Panel_Mount for a delayed pet tree update.
    /// </summary>
    void PlayGetEff(){
        GameObject Eff;
        Eff = Instantiate(Singleton<ResManager>.inst.ResLoad("Effect/UI/effect/UI_effect/chongwuhuode_Bomb", typeof(GameObject))) as GameObject;
        Eff.transform.position = EffPos;
        Destroy(Eff, 1.5f);
		// 刷新宠物树
        UI.GetPanel<Panel_Mount>().UpdatePetTree_delay();
    }
}
