/*
 * Rebuilds the party result every time it opens: the experience label and a fresh grid of reward
 * items. The panel checks for each optional element (the ExpVal label, the Confirm button, the
 * grid) before using it, so a layout without one of them still works. The grid is emptied
 * completely and then recreated from PLAYER.FamilyPartyRewards.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Result of a family party: the experience gained during the party (PLAYER.FamilyPartyExp, added
/// up by Widget_PartyTimer) and the items picked up (PLAYER.FamilyPartyRewards). Confirm leaves
/// the party dungeon like the other dungeon results.
/// </summary>
public class Panel_FamilyPartyRes : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private Transform mGrid;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_FamilyPartyRes>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        Transform grid = transform.Find("ScrollView/Grid");
        // Looks for the grid under the scroll view first, then as a direct child; if neither
        // exists, mGrid is null and OnInvalidate fills in only the experience.
        mGrid = grid != null ? grid : transform.Find("Grid");
        if (mSprites.ContainsKey("Confirm"))
            UIEventListener.Get(mSprites["Confirm"].gameObject).onClick = OnConfirmClick;
    }

    protected override void OnOpen()
    {
        Invalidate();
    }

    protected override void OnInvalidate()
    {
        if (mLabels.ContainsKey("ExpVal"))
            mLabels["ExpVal"].text = TEXT.LABEL("EXP") + PLAYER.FamilyPartyExp;

        if (mGrid == null)
            return;
        // DestroyImmediate is needed because the loop tests childCount. Destroy is deferred to the
        // end of the frame, so the count would never drop and the loop would not end.
        while (mGrid.childCount > 0)
            Object.DestroyImmediate(mGrid.GetChild(0).gameObject);

        foreach (PLAYER.RewardInfo reward in PLAYER.FamilyPartyRewards)
        {
            // Rewards without data info are skipped and get no row.
            if (reward.DataInfo == null)
                continue;
            ListItem_DungeonItem item = UI.CreateListItem<ListItem_DungeonItem>(mGrid, Vector3.zero, null, "UI/ListItem/Dungeon/");
            item.Atlas = reward.AtlasName;
            item.Icon = reward.Icon;
            item.SetData(reward.DataInfo);
            // Any reward type other than ITEM is shown as a pet.
            item.SetType(reward.Type == PLAYER.RewardInfo.RewardType.ITEM ? ListItem_DungeonItem.ItemType.ITEM : ListItem_DungeonItem.ItemType.PET);
            item.Num = reward.Num;
            item.OnAvalidate(false);
        }
        UIGrid g = mGrid.GetComponent<UIGrid>();
        if (g != null)
            g.Reposition();
    }

    private void OnConfirmClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        SetVisible(false, false, false);
        PLAYER.SendDungeonLeave();
    }
}
