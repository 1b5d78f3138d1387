/*
 * Renders one dungeon row from a DungeonInfo: the icon, the name, up to three stars from StarNum,
 * and a highlight plus a New marker when the row is selected. Only rows not in the Lock state get
 * a click handler. Clicking opens Panel_DungeonEntry and then fires the shared guide callback when
 * CanEnter holds; otherwise it shows the limit information. GuideDoneList is static, so one Done
 * callback is shared by every row.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;

public class ListItem_Dungeon : MonoBehaviour
{

    private const string Star = "star";
    private const string StarDark = "star_dark";

    private Dictionary<string, UILabel> mLabels = null;
    private Dictionary<string, UISprite> mSprites = null;

    private DungeonInfo mCurDungeon;

    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
    }

    public void Init(DungeonInfo info, bool isSelect)
    {
        mCurDungeon = info;

        int star = mCurDungeon.StarNum;
        UI.UpdateItemIconSprite(mSprites["Icon"], mCurDungeon.Altas, mCurDungeon.Icon);
        UpdateStar(mCurDungeon.StarNum);


        mLabels["Title"].text = mCurDungeon.Name;

        if (isSelect)
        {
            mSprites["BgLight"].enabled = true;
            mSprites["New"].enabled = true;
        }
        else
        {
            mSprites["BgLight"].enabled = false;
            mSprites["New"].enabled = false;
        }

        // Any state other than Lock is clickable, while Lock rows are drawn in black with no
        // handler.
        if (mCurDungeon.DungeonStat != DungeonInfo.Stat.Lock)
        {
            mSprites["Icon"].color = COLOR.WhiteColor;
            mSprites["Bg"].spriteName = "listitem_bg";
            // The handler sits on the row's own GameObject. The Lock branch sets it to null, which
            // replaces any handler an earlier Init call attached.
            UIEventListener.Get(gameObject).onClick = OnItemClick;
        }
        else if (mCurDungeon.DungeonStat == DungeonInfo.Stat.Lock)
        {
            mSprites["Icon"].color = COLOR.BlackColor;
            mSprites["Bg"].spriteName = "listitem_bg";
            UIEventListener.Get(gameObject).onClick = null;
        }
    }


    /// <summary>
    /// All three stars are reset to dark first, then the first cnt of them are lit. For example,
    /// cnt 2 gives star, star, star_dark; 3 or more lights all three, and 0 or less lights none.
    /// </summary>
    private void UpdateStar(int cnt)
    {
        mSprites["Star1"].spriteName = StarDark;
        mSprites["Star2"].spriteName = StarDark;
        mSprites["Star3"].spriteName = StarDark;

        if (cnt > 0)
        {
            mSprites["Star1"].spriteName = Star;
        }
        if (cnt > 1)
        {
            mSprites["Star2"].spriteName = Star;
        }
        if (cnt > 2)
        {
            mSprites["Star3"].spriteName = Star;
        }
    }

    private void OnItemClick(GameObject obj)
    {
        // CanEnter is checked separately from the Lock state, so an unlocked row that cannot be
        // entered shows the limit information instead.
        if (mCurDungeon.CanEnter)
        {
            Panel_DungeonEntry panel = UI.GetPanel<Panel_DungeonEntry>();
            panel.ID = mCurDungeon.ID;
            panel.Invalidate();
            panel.SetVisible(true, false, false);

            // Done runs only after the entry panel is shown, and only on the CanEnter path.
            if (GuideDoneList.Done != null)
            {
                GuideDoneList.Done();
            }
        }
        else
        {
            PLAYER.ShowLimitInfomation(mCurDungeon);
        }

    }
}
