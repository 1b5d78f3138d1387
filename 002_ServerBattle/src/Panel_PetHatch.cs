/*
 * Shows a dialog that turns a pet's previous form into its next one. Open fills in both forms'
 * info panels, the next form's illusion material and two preview models. The hatch button works
 * only while that material is sufficient, and clicking it calls Illusion on the current pet. On
 * success, OnHatched plays an effect, selects the list item, and after a delay a coroutine hides
 * the dialog and asks the parent panel to open the preview. Closing through the mask after no
 * success tells the tree node to reset its last toggle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Panel_PetHatch : MonoBehaviour {
    Panel_PetTreeChildren parentPanel;
 
    Dictionary<string, UILabel> mLabels = null;
    Dictionary<string, UISprite> mSprites = null;
    
    GameObject leftPetObj;
    GameObject rightPetObj;
    Transform leftPreviewRoot;
    Transform rightPreviewRoot;

    /// <summary>
    /// Set on a successful hatch and cleared by Open and by a mask close that follows a success; it
    /// decides whether a mask close resets the tree node's toggle.
    /// </summary>
    bool isHuanHuaOK = false;
    
    IPetInfo curPet;
    ListItem_PetHuanHua petHhItem;
    ListItem_PetTreeNode petTreeNode;
    
    public void Open(IPetInfo prevPet, IPetInfo curPet, ListItem_PetHuanHua petHhItem){
        gameObject.SetActive(true);
        this.curPet = curPet;
        this.petHhItem = petHhItem;
        isHuanHuaOK = false;
        // The tree node is found by walking up from the list item, so petHhItem must not be null
        // here; OnMaskBtnClick uses it later.
        this.petTreeNode = NGUITools.FindInParents<ListItem_PetTreeNode>(petHhItem.gameObject);
        mLabels["Hatch"].text = TEXT.LABEL("PetHatch");
        
        SetPetInfo(mSprites["Pet1"], prevPet);
        SetPetInfo(mSprites["Pet2"], curPet);
        
        UpdateMaterial();
       
        DataProperty.Data dd = DataProperty.DataListManager.inst.GetData("Pet", prevPet.Type_id);
        DestroyImmediate(leftPetObj);
        leftPetObj = ZooUtil.MakePreviewPet(dd.Name, leftPreviewRoot);
        leftPetObj.transform.localPosition = new Vector3(0, -72f, 0);
        leftPetObj.transform.localScale = Vector3.one * 240;
        leftPetObj.transform.parent.localRotation = Quaternion.Euler(0, -145, 0);
        
        dd = DataProperty.DataListManager.inst.GetData("Pet", curPet.Type_id);
        DestroyImmediate(rightPetObj);
        rightPetObj = ZooUtil.MakePreviewPet(dd.Name, rightPreviewRoot);
        rightPetObj.transform.localPosition = new Vector3(0, -72f, 0);
        rightPetObj.transform.localScale = Vector3.one * 240;
        rightPetObj.transform.parent.localRotation = Quaternion.Euler(0, -145, 0);
        
        transform.localPosition = Vector3.forward * -350;
    }
    
    /// <summary>
    /// Uses the current pet's illusion material. A count below need grays and disables the hatch
    /// button and shows the Effyuan effect; otherwise the button is green with its highlight and
    /// the Effkuang effect shown.
    /// </summary>
    public void UpdateMaterial(){
        INeedMaterial ineedMaterial = curPet.IllusionMaterail;
        mSprites["Mat"].atlas = UI.AtlasList[ineedMaterial.Material.AtlasName];
        mSprites["Mat"].spriteName = ineedMaterial.Material.IconName;
        mLabels["Mat"].text = ineedMaterial.CurrentCount + " / " + ineedMaterial.NeedCount;
        if(ineedMaterial.CurrentCount < ineedMaterial.NeedCount){
            mSprites["Hatch"].spriteName = "Btn_Gray";
            mSprites["Hatch"].transform.collider.enabled = false;
            mSprites["HighLight"].enabled = false;
            mSprites["Effyuan"].gameObject.SetActive(true);
            mSprites["Effkuang"].gameObject.SetActive(false);
        }
        else {
            mSprites["Hatch"].spriteName = "Btn_Green";
            mSprites["Hatch"].transform.collider.enabled = true;
            mSprites["HighLight"].enabled = true;
            mSprites["Effyuan"].gameObject.SetActive(false);
            mSprites["Effkuang"].gameObject.SetActive(true);
        }
        Share.CardInfo acr=(Share.CardInfo)ineedMaterial.Material;
        // A material with TypeForFrame 3 and ItemType 3 gets "border1"; every other material gets
        // "Border2".
        if(acr.TypeForFrame==3 && acr.ItemType==3){
            mSprites["MatBorder"].spriteName="border1";
        }
        else{
            mSprites["MatBorder"].spriteName="Border2";
        }
    }
    
    /// <summary>
    /// The effect spawns at the highlight sprite and is removed after 1.5 seconds. The close
    /// coroutine starts at 1.45 seconds, just before that.
    /// </summary>
    void PlayGetEff(){
        GameObject Eff;
        Eff = Instantiate(Singleton<ResManager>.inst.ResLoad("Effect/UI/effect/UI_effect/chongwuhuanhua_Bomb", typeof(GameObject))) as GameObject;
        Eff.transform.position = mSprites["HighLight"].transform.position;
        mSprites["Effkuang"].gameObject.SetActive(false);
        Destroy(Eff, 1.5f);
        
        StartCoroutine(SOUND.PlaySoundDelay("Sound/system/pet_get", 0.5f));
        StartCoroutine(BeautifulEffectCallBack(1.45f));
    }
    
    /// <summary>
    /// Fills one info panel from child objects found by fixed paths, so the prefab layout must
    /// match these paths.
    /// </summary>
    void SetPetInfo(UISprite petInfoRoot, IPetInfo curPet){
        UILabel petName = petInfoRoot.transform.Find("Sprite_PetName/Label_PetName").GetComponent<UILabel>();        
        petName.text = curPet.Name;

        UILabel petLevel = petInfoRoot.transform.Find("Sprite_PetName/Label_PetLevel").GetComponent<UILabel>();    
        petLevel.text = "-" + curPet.Quality.ToString() + TEXT.LABEL("Stage") + "-";

        petInfoRoot.transform.Find("Label_FitValue").GetComponent<UILabel>();
        UILabel fitValue = petInfoRoot.transform.Find("Label_ExtraDamageValue").GetComponent<UILabel>();
        // Looks data up by Type_id here, as Open does for the model.
        DataProperty.Data dd = DataProperty.DataListManager.inst.GetData("Pet", curPet.Type_id);
        fitValue.text = TEXT.LABEL("PetExtraDamage") + "+" + dd.GetInt("SPDRatio")+"%";

        Transform starRoot = petInfoRoot.transform.Find("StarRoot");
        // Activates the first StarCount children, for example StarCount 3 with five children turns
        // on the first three. The grid is then repositioned so the active stars line up.
        for(int i = 0; i < starRoot.childCount; i ++){
            starRoot.GetChild(i).gameObject.SetActive(i < curPet.StarCount);
        }
        starRoot.GetComponent<UIGrid>().Reposition();
    }
    
    #region 初始化
    /// <summary>
    /// Like Panel_PetGet, the object is active only while the label and sprite dictionaries are
    /// built; both effect sprites start hidden until UpdateMaterial picks one.
    /// </summary>
    public void Init(Panel_PetTreeChildren parentPanel) {
        this.parentPanel = parentPanel;
        gameObject.SetActive(true);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        
        gameObject.SetActive(false);
        leftPreviewRoot = transform.Find("MainModel1");
        rightPreviewRoot = transform.Find("MainModel2");
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnMaskBtnClick;
        UIEventListener.Get(mSprites["Hatch"].gameObject).onClick = OnHatchBtnClick;
        UIEventListener.Get(mSprites["Mat"].gameObject).onClick = OnMatBtnClick;
        mSprites["Effyuan"].gameObject.SetActive(false);
        mSprites["Effkuang"].gameObject.SetActive(false);
        
	}
    
    /// <summary>
    /// Without a successful hatch, the tree node's previous toggle is restored; after one, only the
    /// flag is cleared. Either way both models are destroyed and the dialog hidden.
    /// </summary>
    void OnMaskBtnClick (GameObject go) {
        if(!isHuanHuaOK){
            petTreeNode.ReSetLastTog();
        }
        else{
            isHuanHuaOK = false;
        }
      DestroyImmediate(leftPetObj);
      DestroyImmediate(rightPetObj);
      gameObject.SetActive(false);
    }
    
    void OnHatchBtnClick (GameObject go) {
        curPet.Illusion(OnHatched);
    }
    
    void OnMatBtnClick (GameObject go) {
    }

    #endregion

    /// <summary>
    /// Only SUCCESS acts; the failure results leave the dialog as it is.
    /// </summary>
    void OnHatched(Message.Server.Game.Protocol.ZC.PKS_ZC_PetHatch msg) {
        switch(msg.result){
        case Message.Server.Game.Protocol.ZC.PKS_ZC_PetHatch.RESULT.SUCCESS:
            isHuanHuaOK = true;
            PlayGetEff();
            if(petHhItem){
                petHhItem.Select();
            }
            break;
        case Message.Server.Game.Protocol.ZC.PKS_ZC_PetHatch.RESULT.FAIL_UNKNOWN:
            break;
        case Message.Server.Game.Protocol.ZC.PKS_ZC_PetHatch.RESULT.NOT_ENOUGH_MATERIAL:
            break;

        }
    }
    
    /// <summary>
    /// Runs after the effect. It destroys both models, resets the position to zero, hides the
    /// dialog and plays a sound before asking the parent panel to open the preview for the new pet.
    /// </summary>
    IEnumerator BeautifulEffectCallBack(float delaytime){
        yield return new WaitForSeconds(delaytime);
        DestroyImmediate(leftPetObj);
        DestroyImmediate(rightPetObj);
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(false);
        SOUND.PlaySound("Sound/system/sys_status_wiz_up");
        
        parentPanel.OpenPreview(curPet);
    }
}
