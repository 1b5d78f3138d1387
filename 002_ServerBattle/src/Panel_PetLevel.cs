/*
 * Shows a pet's icon, name, level and experience bar, and fills a grid with one material list item
 * per entry from PLAYER.GetPetLvMaterial(). Init rebuilds the grid from scratch. OnInvalidate
 * instead re-initialises the existing children in the same order, so it needs the grid to still
 * hold as many children as the material list has entries. Each item reports clicks through
 * OnClickNotify, which resets every other item. Closing clears the grid and may bring back the pet
 * detail panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Share;

public class Panel_PetLevel : IPanel
{
    public bool guideFlg = false;
    private PetInfoNew petInfo;
    private UISlider expSlider;
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private UIGrid grid;
    private bool mShowPetDetail = true;
    /// <summary>
    /// closeShowPetDetail decides whether closing this panel shows Panel_PetDetail again. It
    /// applies only to the next close; OnCloseClick then sets it back to true.
    /// </summary>
    public void Init(PetInfoNew petInfo, bool closeShowPetDetail = true)
    {
        this.petInfo = petInfo;
        ClearGrid();
        int index = 0;
        foreach (var tmp in PLAYER.GetPetLvMaterial())
        {
            ListItem_PetLevelMaterial item = UI.CreateListItem<ListItem_PetLevelMaterial>(grid.transform, Vector3.zero);
            // The pre-increment numbers items from 1, so the first material gets index 1 and the
            // second gets index 2.
            item.Init(petInfo, tmp, ++index, OnClickNotify);
        }
        mShowPetDetail = closeShowPetDetail;
    }

    public void OnClickNotify(int index)
    {
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            var item = grid.transform.GetChild(i).GetComponent<ListItem_PetLevelMaterial>();
            // While guideFlg is set, the item with index 2 gets an effect each time OnClickNotify
            // runs, whichever item was clicked.
            if (guideFlg && item.Index == 2)
            {
                item.AddEff();
            }
            if (item.Index!=index)
            {
                item.OnResetClickTime();
            }
        }
    }

    protected override void OnInvalidate()
    {
        UI.UpdateItemIconSprite(mSprites["Icon"], petInfo.AtlasName, petInfo.IconName);
        mLabels["Name"].text = petInfo.Name_CN;
        mLabels["Name"].color = petInfo.QualityColor;
        mSprites["Border"].spriteName = petInfo.QualityBorder;
        mLabels["Level"].text = "[b]Lv." + petInfo.Level + "[/b]";
        expSlider.value = petInfo.EXPNormalize;
        // The slider's fill widget is hidden whenever the normalised experience is zero or below.
        expSlider.foregroundWidget.enabled = petInfo.EXPNormalize > 0;
        mLabels["Process"].text = petInfo.EXP_Label;
        int index = 0;
        foreach (var tmp in PLAYER.GetPetLvMaterial())
        {
            // index is read by GetChild before it is incremented, so child 0 gets index 1, which
            // matches the numbering Init gave.
            ListItem_PetLevelMaterial item = grid.transform.GetChild(index++).GetComponent<ListItem_PetLevelMaterial>();
            item.Init(petInfo, tmp, index, OnClickNotify);
        }
        grid.Reposition();
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_PetLevel>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        expSlider = transform.GetComponentInChildren<UISlider>();
        grid = transform.Find("Scroll View/Grid").GetComponent<UIGrid>();
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
    }

    private void ClearGrid()
    {
        while (grid.transform.childCount > 0)
            DestroyImmediate(grid.transform.GetChild(0).gameObject);
    }

    private void OnCloseClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1, false, null);
        ClearGrid();
        SetVisible(false);
        if (mShowPetDetail)
        { 
            UI.GetPanel<Panel_PetDetail>().SetVisible(true);
        }
        mShowPetDetail = true;
    }

    #region overrides
    protected override void OnOpen()
    {
        guideFlg = false;
        transform.localPosition = Vector3.forward * -200;
        grid.Reposition();
    }
    #endregion

    public void playEff()
    {
        UI.AddEffect(mSprites["Icon"].transform, "Eff_UI_ChongWu_shengji_yuanbao");
    }
}
