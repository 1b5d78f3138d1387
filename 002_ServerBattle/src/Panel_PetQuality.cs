using System.Collections.Generic;
using UnityEngine;
using Message.Server.Game.Protocol.ZC;

/// <summary>
/// Pet refining: the chosen pet's quality and its quality experience, and the player's other
/// (unequipped) pets as ListItem_PetItem entries in select mode; each selected pet gives its EXP.
/// The selection may not push the experience past the pet's last quality (CanSelect). "Devour"
/// sends the selected pets; "Devour all" selects as many as fit first.
/// </summary>
public class Panel_PetQuality : IPanel
{
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    UIGrid mGrid;
    GameObject mEff;
    PetInfoNew mPet;
    bool mShowDetailOnClose;
    List<ListItem_PetItem> mItems = new List<ListItem_PetItem>();

    /// <param name="showDetailOnClose">Closing goes back to the pet's detail panel.</param>
    public void Init(PetInfoNew pet, bool showDetailOnClose = true)
    {
        mPet = pet;
        PLAYER.curPet = pet;
        mShowDetailOnClose = showDetailOnClose;
        foreach (ListItem_PetItem item in mItems)
        {
            Destroy(item.gameObject);
        }
        mItems.Clear();
        foreach (PetInfoNew other in PLAYER.m_pet_list)
        {
            if (other.Uid == pet.Uid || other.IsEquip)
                continue;
            ListItem_PetItem item = UI.CreateListItem<ListItem_PetItem>(mGrid.transform, Vector3.zero);
            item.Init(other, 1);
            mItems.Add(item);
        }
        mGrid.Reposition();
        Invalidate();
    }

    protected override void OnInvalidate()
    {
        if (mPet == null)
            return;
        UI.UpdateItemIconSprite(mSprites["Icon"], mPet.AtlasName, mPet.IconName);
        mLabels["Name"].text = mPet.Name_CN;
        mLabels["Quality"].text = mPet.QualityName;
        int max = mPet.QualityEXPMax;
        mLabels["Exp"].text = (mPet.QualityEXP + SelectedExp()) + "/" + max;
        mLabels["Cost"].text = mPet.QualityCost(mPet.CostParam).ToString();
    }

    int SelectedExp()
    {
        int exp = 0;
        foreach (PetInfoNew pet in SelectedPets())
        {
            exp += pet.EXP;
        }
        return exp;
    }

    /// <summary>
    /// True when the selection still fits under the last quality. The entry asking (giving exp) is
    /// already marked selected, so its exp is counted with the others.
    /// </summary>
    public bool CanSelect(int exp)
    {
        int total = SelectedExp();
        return !mPet.IsExceedMaxExp(mPet.QualityEXP + total);
    }

    List<PetInfoNew> SelectedPets()
    {
        List<PetInfoNew> list = new List<PetInfoNew>();
        foreach (ListItem_PetItem item in mItems)
        {
            if (item.isSelected)
                list.Add(item.petInfo);
        }
        return list;
    }

    void OnDevourClick(GameObject go)
    {
        List<PetInfoNew> pets = SelectedPets();
        if (pets.Count == 0)
        {
            UI.FloatingBox(TEXT.MESSAGE("PetQualitySelectNone"));
            return;
        }
        mPet.AddQualityEXP1(pets, OnQualityEXP1);
        if (GuideDoneList.Done != null)
            GuideDoneList.Done();
    }

    void OnDevourAllClick(GameObject go)
    {
        foreach (ListItem_PetItem item in mItems)
        {
            if (item.isSelected)
                continue;
            item.isSelected = true;
            if (CanSelect(item.petInfo.EXP))
                item.Select();
            else
                item.isSelected = false;
        }
        OnDevourClick(go);
    }

    /// <summary>The devour answer came (or, with null, the pets changed): the panel is built anew.</summary>
    public void OnQualityEXP1(PKS_ZC_PET_GAIN_REINFORCE_EXP msg)
    {
        if (mPet != null)
            Init(mPet, mShowDetailOnClose);
    }

    public void playEff()
    {
        mEff.SetActive(false);
        mEff.SetActive(true);
    }

    void OnCloseClick(GameObject go)
    {
        SetVisible(false);
        if (mShowDetailOnClose)
            UI.GetPanel<Panel_PetDetail>().SetVisible(true);
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_PetQuality>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mGrid = GetComponentInChildren<UIGrid>(true);
        mEff = transform.Find("Eff").gameObject;
        mEff.SetActive(false);
        UIEventListener.Get(mSprites["Devour"].gameObject).onClick = OnDevourClick;
        UIEventListener.Get(mSprites["DevourAll"].gameObject).onClick = OnDevourAllClick;
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
    }
}
