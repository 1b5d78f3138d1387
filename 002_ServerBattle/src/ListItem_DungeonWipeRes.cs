/*
 * Fills one numbered reward entry: a title, experience and gold labels, then one
 * ListItem_DungeonItem icon per IconList entry under the ItemList scroll view's Grid. Callers set
 * ID, EXP, GOLD and IconList before OnAvalidate, which relies on the lookups Awake prepares.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListItem_DungeonWipeRes : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    private UIScrollView mItemRoot;
    private Transform mGrid;

    public int ID;
    public string GOLD;
    public string EXP;
    public List<PLAYER.RewardInfo> IconList = new List<PLAYER.RewardInfo>();

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        mItemRoot = transform.FindChild("ItemList").GetComponent<UIScrollView>();
        mGrid = mItemRoot.GetComponent<Transform>().FindChild("Grid");
    }
    public void OnAvalidate()
    {
        // ID is zero-based: ID 0 shows the title text followed by " 1".
        mLabels["Title"].text = TEXT.LABEL("WIPEREWARD_TITLE") + " " + (ID + 1);
        mLabels["Exp"].text = TEXT.LABEL("rewardEXP") + " " + EXP;
        mLabels["Gold"].text = TEXT.LABEL("rewardGold") + " " + GOLD;

        UIGrid grid = mGrid.GetComponent<UIGrid>();
        for (int i = 0; i < IconList.Count; i++)
        {
            var item = UI.CreateListItem<ListItem_DungeonItem>(mGrid, Vector3.zero, null, "UI/ListItem/Dungeon/");
            item.Atlas = IconList[i].AtlasName;
            item.Icon = IconList[i].Icon;
            item.OnAvalidate(false);
        }

        // Repositioned once, after all icons exist, so the grid lays them out together.
        grid.Reposition();
    }
}
