/*
 * Each time the panel opens, it fills the grid from WeddingManager.rankings. It reuses grid
 * children by position, creates rows only when needed and hides any surplus rows. The player's
 * couple goes in a separate MyRank row outside the grid, which appears only when myRankingInfo is
 * set. The Empty label shows when there are no rankings at all.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The happiness ranking of the couples (WeddingManager.rankings) with the player's couple at
/// the bottom.
/// </summary>
public class Panel_LoverRanking : IPanel
{
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    UIGrid mGrid;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_LoverRanking>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mGrid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseClick;
    }

    protected override void OnOpen()
    {
        WeddingManager manager = WeddingManager.inst;
        int index = 0;
        foreach (WeddingManager.RankingInfo info in manager.rankings)
        {
            // For example, 4 existing children and 6 rankings reuse rows 0 to 3 and create two
            // more; 6 children and 4 rankings hide rows 4 and 5.
            Listitem_HappinessRank item = index < mGrid.transform.childCount
                ? mGrid.transform.GetChild(index).GetComponent<Listitem_HappinessRank>()
                : UI.CreateListItem<Listitem_HappinessRank>(mGrid.transform, Vector3.zero);
            item.gameObject.SetActive(true);
            item.Init(info);
            index++;
        }
        for (; index < mGrid.transform.childCount; index++)
            mGrid.transform.GetChild(index).gameObject.SetActive(false);
        mGrid.Reposition();

        Listitem_HappinessRank mine = transform.Find("MyRank").GetComponent<Listitem_HappinessRank>();
        // The row is hidden rather than left showing stale data when the couple has no ranking.
        mine.gameObject.SetActive(manager.myRankingInfo != null);
        if (manager.myRankingInfo != null)
        {
            mine.Init(manager.myRankingInfo);
        }
        mLabels["Empty"].enabled = manager.rankings.Count == 0;
    }

    void OnCloseClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        SetVisible(false);
    }
}
