using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a pet chest (draw) gave: one ListItem_PetBoxReward per reward, revealed one after the
/// other, and whether diamonds paid for it. A click on the mask closes it.
/// </summary>
public class Panel_PetBoxRes : IPanel
{
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

    Dictionary<string, UISprite> mSprites;
    UIGrid mGrid;
    GameObject mOpenEff;
    List<ListItem_PetBoxReward> mItems = new List<ListItem_PetBoxReward>();

    public void Init(List<PetBoxReward> rewards, bool isCostDiamond)
    {
        foreach (ListItem_PetBoxReward item in mItems)
        {
            Destroy(item.gameObject);
        }
        mItems.Clear();
        foreach (PetBoxReward reward in rewards)
        {
            ListItem_PetBoxReward item = UI.CreateListItem<ListItem_PetBoxReward>(mGrid.transform, Vector3.zero);
            item.Init(reward);
            mItems.Add(item);
        }
        mGrid.Reposition();
        mSprites["Diamond"].enabled = isCostDiamond;
    }

    /// <summary>Plays the chest opening and reveals the rewards one by one.</summary>
    public void PlayOpenEff()
    {
        mOpenEff.SetActive(false);
        mOpenEff.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(Reveal());
    }

    IEnumerator Reveal()
    {
        foreach (ListItem_PetBoxReward item in mItems)
        {
            yield return new WaitForSeconds(0.2f);
            item.setLabel();
            item.playEff();
        }
    }

    protected override void OnOpen()
    {
        PlayOpenEff();
    }

    public void OnClickMask()
    {
        SetVisible(false);
        if (GuideDoneList.Done != null)
            GuideDoneList.Done();
    }

    void OnMaskClick(GameObject go)
    {
        OnClickMask();
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_PetBoxRes>(this);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mGrid = GetComponentInChildren<UIGrid>(true);
        mOpenEff = transform.Find("Eff_Open").gameObject;
        mOpenEff.SetActive(false);
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnMaskClick;
    }
}
