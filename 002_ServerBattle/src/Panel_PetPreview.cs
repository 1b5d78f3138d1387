/*
 * Shows a slide-in preview of a pet: its name, stage, the extra-damage percentage from the Pet
 * data table, a 3D model and its stars. Init caches the UI elements and hooks the model root's
 * enable event. Open rebuilds the model each time and tweens the panel down from above. The
 * rotation coroutine waits until a model exists before turning the root.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Panel_PetPreview : MonoBehaviour
{
    private Panel_PetTreeChildren parentPanel;

    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private IPetInfo petInfo;
    private GameObject petObj;

    private Transform previewRoot;
    public void Open(IPetInfo petInfo)
    {
        gameObject.SetActive(true);
        // Any model from a previous opening is destroyed before the new one is made, so only one
        // pet model sits under the preview root.
        DestroyImmediate(petObj);
        mLabels["PetName"].text = petInfo.Name;
        mLabels["PetLevel"].text = "-" +  petInfo.Quality + TEXT.LABEL("Stage") +  "-";

        DataProperty.Data petData = DataProperty.DataListManager.inst.GetData("Pet", petInfo.Type_id);

        mLabels["ExtraDamageValue"].text = TEXT.LABEL("PetExtraDamage") + "+" +  petData.GetInt("SPDRatio") + "%";
        petObj = ZooUtil.MakePreviewPet(petData.Name, previewRoot, true, true);
        petObj.transform.localPosition = new Vector3(0, -100, 0);
        petObj.transform.localScale = Vector3.one * 300;

        Transform starRoot = transform.Find("StarRoot");
        for (int i = 0; i < starRoot.childCount; i ++)
        {
            // Star children are shown in order: with 3 stars, children 0, 1 and 2 are active and
            // the rest are hidden.
            starRoot.GetChild(i).gameObject.SetActive(i < petInfo.StarCount);
        }
        starRoot.GetComponent<UIGrid>().Reposition();

        transform.localPosition = new Vector3(0, 630, -400);
        // The panel starts 630 units up and tweens to y 0 over 0.3 seconds, keeping z at -400.
        TweenPosition.Begin(gameObject, 0.3f, new Vector3(transform.localPosition.x, 0, -400));
    }

    private void ResetObjRotation()
    {
        StartCoroutine(DoObjRot());
    }

    private IEnumerator DoObjRot()
    {
        // Unity's bool conversion treats a destroyed object as missing, so the loop waits frame by
        // frame until a live model exists.
        while (!petObj)
        {
            yield return new WaitForEndOfFrame();
        }
        previewRoot.transform.localRotation = Quaternion.Euler(0, -145, 0);
        yield break;
    }

    public void Init(Panel_PetTreeChildren parentPanel)
    {
        this.parentPanel = parentPanel;
        gameObject.SetActive(true);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
  
        gameObject.SetActive(false); 

        previewRoot = transform.Find("MainModel");
        previewRoot.GetComponent<CharModelRotate>().OnEnableAction += ResetObjRotation;

        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnMaskBtnClick;
        UIEventListener.Get(mSprites["Bg"].gameObject).onClick = OnMaskBtnClick;
    }

    private void OnMaskBtnClick(GameObject go)
    {
        gameObject.SetActive(false);
    }
}
