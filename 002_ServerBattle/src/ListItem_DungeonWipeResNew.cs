/*
 * Fills one numbered reward entry with experience, gold and a row of reward icons under
 * ScrollView/Grid, in one of two ways. OnAvalidate creates every icon at once and lets the UIGrid
 * lay them out. Init fills the labels and starts one coroutine per icon, so icons appear one by
 * one with a reward sound each. Init returns how many icons will appear. ID, EXP, GOLD and
 * IconList must be set first, and Awake must have run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ListItem_DungeonWipeResNew : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;

    private Transform mGrid;

    public int ID;
    public string GOLD;
    public string EXP;
    public List<PLAYER.RewardInfo> IconList = new List<PLAYER.RewardInfo>();

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        mGrid = transform.Find("ScrollView/Grid");
    }
    public void OnAvalidate()
    {
        // The title text is a format string that takes the one-based number, so ID 2 fills in 3.
        mLabels["Title"].text = string.Format(TEXT.LABEL("WIPEREWARD_TITLE"), (ID + 1));
        mLabels["ExpNumber"].text = EXP;
        mLabels["GoldNumber"].text = GOLD;

        UIGrid grid = mGrid.GetComponent<UIGrid>();
        for (int i = 0; i < IconList.Count; i++)
        {
            var item = UI.CreateListItem<ListItem_DungeonItem>(mGrid, Vector3.zero, null, "UI/ListItem/Dungeon/");
            item.Atlas = IconList[i].AtlasName;
            item.Icon = IconList[i].Icon;
            // Only ITEM and PET rewards get data and a type. Other rewards show just their atlas,
            // icon and count.
            if (IconList[i].Type == PLAYER.RewardInfo.RewardType.ITEM)
            {
                item.SetData(IconList[i].DataInfo);
                item.SetType(ListItem_DungeonItem.ItemType.ITEM);
            }
            else if (IconList[i].Type == PLAYER.RewardInfo.RewardType.PET)
            {
                item.SetData(IconList[i].DataInfo);
                item.SetType(ListItem_DungeonItem.ItemType.PET);
            }
            item.Num = IconList[i].Num;
            item.OnAvalidate(false);
        }

        grid.Reposition();
    }

    /*
    startDelay -> delay of startTime
    */
    public int Init(float startDelay = 0.2f)
    {
        // The labels are set immediately; the icons follow through the coroutines started below.
        mLabels["Title"].text = string.Format(TEXT.LABEL("WIPEREWARD_TITLE"), (ID + 1));
        mLabels["ExpNumber"].text = EXP;
        mLabels["GoldNumber"].text = GOLD;
        for (int i = 0; i < IconList.Count; i++)
        {
            // Staggers icons by 0.25 s after startDelay. With the default 0.2, icons 0, 1 and 2
            // appear at 0.2, 0.45 and 0.7 s.
            StartCoroutine(CreateItem(0.25f * i + startDelay, i));
        }
        // The count is returned at once, before any icon has been created.
        return IconList.Count;
    }

    IEnumerator CreateItem(float delayTime, int index)
    {
        yield return new WaitForSeconds(delayTime);

        var item = UI.CreateListItem<ListItem_DungeonItem>(mGrid, Vector3.zero, null, "UI/ListItem/Dungeon/");
        item.Atlas = IconList[index].AtlasName;
        item.Icon = IconList[index].Icon;
        // Placed by hand 100 units apart instead of through grid.Reposition, so index 3 sits at x
        // = 300.
        item.transform.localPosition = new Vector3(index * 100, 0, 0);
        if (IconList[index].Type == PLAYER.RewardInfo.RewardType.ITEM)
        {
            item.SetData(IconList[index].DataInfo);
            item.SetType(ListItem_DungeonItem.ItemType.ITEM);
            // Here Num is set only for ITEM and PET rewards, unlike OnAvalidate, which sets it for
            // every reward.
            item.Num = IconList[index].Num;
        }
        else if (IconList[index].Type == PLAYER.RewardInfo.RewardType.PET)
        {
            item.SetData(IconList[index].DataInfo);
            item.SetType(ListItem_DungeonItem.ItemType.PET);
            item.Num = IconList[index].Num;
        }
        item.OnAvalidate(true);
        SOUND.PlaySound(SOUND_PATH.GetReward_SaoDang);
    }

    public void SetTouchMask(bool enable)
    {
        // Shows or hides the object that holds the TouchEvent sprite.
        mSprites["TouchEvent"].gameObject.SetActive(enable);
    }
}
