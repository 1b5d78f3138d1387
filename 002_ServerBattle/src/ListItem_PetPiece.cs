/*
 * A cell for a pet collected as pieces, showing its icon, name, type, quality border, a bar of
 * pieces held against pieces needed, and a red marker when CallPetPass is set. Once enough pieces
 * are held, the bar is hidden and a call button shown. Clicking the icon or the call button then
 * asks for confirmation, activates the pet, and opens the preview panel, refreshing Panel_Pet
 * after the reply. With fewer pieces, the icon opens a plain preview and the add button opens the
 * material-source panel. Awake caches the widgets and handlers, so it must run before Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Message.Server.Game.Protocol.ZC;
using DataProperty;

public class ListItem_PetPiece : MonoBehaviour
{
    public PetInfoNew petInfo;
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    UISlider slider;

    /// <summary>
    /// Bar widths and EXP label x positions come in two sets: the full set is used when enough
    /// pieces are held, and the shorter set is used while the add button is shown.
    /// </summary>
    int barBgFullLen = 273;
    int barFgFullLen = 264;

    int barBgLen = 237;
    int barFgLen = 228;

    int expFullX = 167;
    int expX = 122;

    UISprite foreground;

    public void Init(PetInfoNew petInfo)
    {
        this.petInfo = petInfo;

        UI.UpdateItemIconSprite(mSprites["Icon"],petInfo.AtlasName,petInfo.IconName);
        mLabels["Name"].text = this.petInfo.Name_CN.ToString();
        mLabels["Name"].color = this.petInfo.QualityColor;
        mSprites["Type"].spriteName = this.petInfo.TypeIcon;
        mSprites["Border"].spriteName = this.petInfo.QualityBorder;
        // The bar's foreground sprite follows the pet's quality.
        foreground.spriteName = this.petInfo.QualityPieceBG;
        // Hidden first, so only the enough-pieces branch below shows the call button.
        mSprites["Call"].gameObject.SetActive(false);

        // For example, 30 of 30 pieces takes this branch, while 29 of 30 shows "29/30" with the
        // bar at about 0.97.
        if (this.petInfo.PieceCount >= this.petInfo.PieceCntMax)
        {
            mSprites["Call"].gameObject.SetActive(true);
            mLabels["Count"].alpha = 0f;
            slider.gameObject.SetActive(false);
            mLabels["EXP"].text = string.Empty;
            // The widths are set even though the slider was just hidden, so the widget sizes match
            // this layout.
            slider.backgroundWidget.width = barBgFullLen;
            slider.foregroundWidget.width = barFgFullLen;

            Vector3 pos = mLabels["EXP"].transform.localPosition;
            pos.x = expFullX;
            mLabels["EXP"].transform.localPosition = pos;


            mSprites["Add"].alpha = 0f;

        }
        else
        {
            slider.gameObject.SetActive(true);
            mLabels["EXP"].text = string.Concat(this.petInfo.PieceCount, "/", this.petInfo.PieceCntMax);
            mLabels["Count"].alpha = 1f;
            slider.backgroundWidget.width = barBgLen;
            slider.foregroundWidget.width = barFgLen;

            Vector3 pos = mLabels["EXP"].transform.localPosition;
            pos.x = expX;
            mLabels["EXP"].transform.localPosition = pos;

            mSprites["Add"].alpha = 1f;
        }

        if (this.petInfo.CallPetPass)
            SetRed(true);
        else
            SetRed(false);

        // Set in both layouts; in the enough-pieces case the value is 1 or more.
        slider.value = (float)this.petInfo.PieceCount / (float)this.petInfo.PieceCntMax;
    }

    public void SetRed(bool enable)
    {
        mSprites["Red"].enabled = enable;
    }

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        slider = transform.GetComponentInChildren<UISlider>() as UISlider;
        foreground = transform.Find("Progress Bar/Foreground").GetComponent<UISprite>();
        UIEventListener.Get(mSprites["Call"].gameObject).onClick = OnIconClick;
        UIEventListener.Get(mSprites["Icon"].gameObject).onClick = OnIconClick;

        mSprites["Call"].gameObject.SetActive(false);
        UIEventListener.Get(mSprites["Add"].gameObject).onClick = OnAddClick;
    }

    private void OnIconClick(GameObject go)
    {
        Debug.Log("petPiece click!!  " + this.petInfo.PieceCount + "  " + this.petInfo.PieceCntMax);
        if (this.petInfo.PieceCount >= this.petInfo.PieceCntMax)
        {
            SOUND.PlaySound(SOUND_PATH.BtnClick6);
            // The confirmation comes first; the activation request is sent only on yes.
            UI.MessageBox_YesNo(TEXT.MESSAGE("GetPet"), OnMsgBoxCallback);
        }
        else
        {
            Panel_PetPreviewNew pan = UI.GetPanel<Panel_PetPreviewNew>();
            pan.Init(this.petInfo, false, false, false);
            pan.SetVisible(true);
        }
    }

    private void OnAddClick(GameObject go)
    {
        Panel_GetMaterialNew pan = UI.GetPanel<Panel_GetMaterialNew>();
        pan.prevPanel = NGUITools.FindInParents<IPanel>(this.gameObject);
        pan.Init(petInfo.dropInfo);
        pan.SetVisible(true);
    }

    private void OnMsgBoxCallback(bool isYes)
    {
        if (isYes)
        {
            Panel_PetPreviewNew pan = UI.GetPanel<Panel_PetPreviewNew>();
            // The preview opens at once with the second flag true, and OnActive opens it again
            // with false once the server replies.
            pan.Init(this.petInfo, true, false, false);
            pan.SetVisible(true);
            this.petInfo.Active(this.OnActive);
        }
    }

    private void OnActive(PKS_ZC_PET_ACTIVATION msg)
    {
        Panel_PetPreviewNew pan = UI.GetPanel<Panel_PetPreviewNew>();
        pan.Init(this.petInfo, false, false, false);
        pan.SetVisible(true);

        // Panel_Pet is refreshed only when it is visible.
        if (UI.GetPanel<Panel_Pet>().IsVisible())
        {
            Panel_Pet panel = UI.GetPanel<Panel_Pet>();
            panel.Invalidate();
        }
    }
}
