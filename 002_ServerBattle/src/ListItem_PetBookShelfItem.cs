/*
 * Shows an ability book on a shelf. Init loads the icon from the "Card" table row named by BookID
 * and sizes the border by ability count. Invalidate then shows one star for each solid star.
 */
using UnityEngine;
using System.Collections.Generic;
using DataProperty;

public class ListItem_PetBookShelfItem : MonoBehaviour
{
    public IAbiltyBook myBook;
    UIGrid starGrid;
    public List<UISprite> starList = new List<UISprite>();

    public void Init(IAbiltyBook myBook)
    {
        this.myBook = myBook;
        UISprite icon = transform.Find("Sprite_Icon").GetComponent<UISprite>();
        icon.SetDimensions(132, 132);
        starGrid = transform.Find("StarRoot").GetComponent<UIGrid>();
        // load icon
        Data abilityData = DataListManager.inst.GetData("Card", myBook.SlotData.GetInt("BookID"));

        UI.UpdateItemIconSprite(icon, abilityData.GetString("AtlasName"), abilityData.GetString("icon"));

        // The count is 1, plus one each for a castable A2 and A3. With only A2 castable it is 2,
        // giving "IconBg2_big" and size entry 1.
        int abilityLCnt = 1;
        if (myBook.A2.CanCast) abilityLCnt++;
        if (myBook.A3.CanCast) abilityLCnt++;
        UISprite border = GetComponent<UISprite>();
        border.spriteName = "IconBg" + abilityLCnt + "_big";
        border.SetDimensions((int)Panel_PetBookChildren.iconBgSizeAry[abilityLCnt - 1].x, (int)Panel_PetBookChildren.iconBgSizeAry[abilityLCnt - 1].y);

        Invalidate();
    }

    /// <summary>
    /// Relies on myBook and starGrid set by Init; call it again after the stars change.
    /// </summary>
    public void Invalidate()
    {
        int starCnt = GetStarCnt(myBook.Stars);
        SetStar(starCnt);
    }

    public int GetStarCnt(List<IStar> starList)
    {
        int cnt = 0;
        foreach (var item in starList)
        {
            if (item.IsSolid)
            {
                cnt++;
            }
        }
        return cnt;
    }

    void SetStar(int count)
    {
        for (int i = 0; i < starList.Count; i++)
        {
            // Stars beyond count are hidden, and the grid is repositioned to close the gaps.
            starList[i].gameObject.SetActive((i < count));
        }
        starGrid.Reposition();
    }
}
