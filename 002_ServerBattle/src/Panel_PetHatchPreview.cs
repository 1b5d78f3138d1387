/*
 * Shows three stages of a pet's growth line as models side by side. Init must run before the panel
 * opens, because it resolves all three stages from whichever one it is given. OnOpen builds a
 * model in each slot, and the close button destroys them and hides the panel. Init also points
 * OnCloseEvent at Panel_PetDetail's ShowModel.
 */
using System.Collections.Generic;
using UnityEngine;

public class Panel_PetHatchPreview : IPanel{
    Dictionary<string, UILabel> mLabels = null;
    Dictionary<string, UISprite> mSprites = null;
    
    Transform model1Slot;
    Transform model2Slot;
    Transform model3Slot;
    GameObject petObj1;
    GameObject petObj2;
    GameObject petObj3;
    
    PetInfoNew petInfo;
    PetInfoNew petInfo2;
    PetInfoNew petInfo3;
    public void Init(PetInfoNew pInfo){
        OnCloseEvent = UI.GetPanel<Panel_PetDetail>().ShowModel;
        // Position in the line is read from RevivalType. Type 0 is the first stage, the second is
        // its HatchID, and the third is the RevivalNext column of that row. Types 1 and 2 step
        // back by 100 per stage, for example ID 1205 of type 2 gives 1005 and 1105.
        if(pInfo.RevivalType == 0){//预览表
            this.petInfo = pInfo;
            this.petInfo2 = new PetInfoNew(petInfo.HatchID, 1, 1);
            DataProperty.Data tmp = DataProperty.DataListManager.inst.GetData("Pet", petInfo.HatchID);
            this.petInfo3 =  new PetInfoNew(tmp.GetInt("RevivalNext"), 1, 1);
        }
        else if(pInfo.RevivalType == 1){//培育表
            this.petInfo = new PetInfoNew(pInfo.ID - 100, 1, 1);
            this.petInfo2 = pInfo;
            this.petInfo3 = new PetInfoNew(pInfo.HatchID, 1, 1);
        }
        else if(pInfo.RevivalType == 2){//培育2表
            this.petInfo = new PetInfoNew(pInfo.ID - 200, 1, 1);
            this.petInfo2 = new PetInfoNew(pInfo.Id - 100, 1, 1);
            this.petInfo3 = pInfo;
        }
    }
    
    #region 按钮点击
    /// <summary>
    /// Destroys all three models and clears the references before hiding.
    /// </summary>
    void OnClickClose(GameObject go){
        DestroyImmediate(petObj1);
        DestroyImmediate(petObj2);
        DestroyImmediate(petObj3);
        petObj1 = null;
        petObj2 = null;
        petObj3 = null;
        SetVisible(false);
    }
    #endregion
    
    /// <summary>
    /// The model is built from the numeric Id as its name, and all three slots share the same
    /// offset, scale and 30-degree turn.
    /// </summary>
    GameObject CreateObj(PetInfoNew info, Transform slot){
        GameObject tempObj  = null;
        tempObj = ZooUtil.MakePreviewPet(info.Id.ToString(), slot);
        tempObj.transform.localPosition = Vector3.up * -148;
        tempObj.transform.localScale = Vector3.one * 280;
        tempObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 30, 0));
        return tempObj;
    }
    
    #region 继承接口
    protected override void OnAwake(){
        UI.AddPanel<Panel_PetHatchPreview>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        model1Slot = transform.Find("model1Slot");
        model2Slot = transform.Find("model2Slot");
        model3Slot = transform.Find("model3Slot");
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
    }
    
    protected override void OnOpen(){
        
        petObj1 = CreateObj(petInfo, model1Slot); //左上
        petObj2 = CreateObj(petInfo2, model2Slot);//右上
        petObj3 = CreateObj(petInfo3, model3Slot);//下
    }
    #endregion
}
