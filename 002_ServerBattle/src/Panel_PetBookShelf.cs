/*
 * Init stores the host panel, gathers labels and sprites while the object is briefly active,
 * leaves the shelf hidden and wires the mask and close button. Open shows the shelf and rebuilds
 * it from the given dictionary: old items are destroyed, one item is created per book in the
 * dictionary's value order, and the grid is laid out again. A book click passes the book and its
 * item to Panel_PetBookChildren.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shelf of the ability books the player holds, one ListItem_PetBookShelfItem each, hosted by
/// Panel_PetTreeChildren; Init must run before Open. A click on a book shows its detail.
/// </summary>
public class Panel_PetBookShelf : MonoBehaviour
{
    private Panel_PetTreeChildren parentPanel;

    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private UIGrid grid;
    private List<ListItem_PetBookShelfItem> items = new List<ListItem_PetBookShelfItem>();

    public void Open(Dictionary<int, IAbiltyBook> bookDic)
    {
        gameObject.SetActive(true);

        // Old items are destroyed first so that reopening does not stack a second set in the grid.
        foreach (ListItem_PetBookShelfItem item in items)
        {
            Destroy(item.gameObject);
        }
        items.Clear();

        foreach (IAbiltyBook book in bookDic.Values)
        {
            ListItem_PetBookShelfItem item = UI.CreateListItem<ListItem_PetBookShelfItem>(grid.transform, Vector3.zero, OnBookClick);
            item.Init(book);
            items.Add(item);
        }
        grid.Reposition();
        // The count is the number of dictionary entries, which equals the number of items just
        // made.
        mLabels["Count"].text = bookDic.Count.ToString();
    }

    public void Init(Panel_PetTreeChildren parentPanel)
    {
        this.parentPanel = parentPanel;
        gameObject.SetActive(true);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        // Turning the object off here keeps the shelf hidden until Open.
        gameObject.SetActive(false);

        grid = transform.GetComponentInChildren<UIGrid>();
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseBtnClick;
        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnCloseBtnClick;
    }

    private void OnBookClick(GameObject go)
    {
        ListItem_PetBookShelfItem item = go.GetComponent<ListItem_PetBookShelfItem>();
        // Clicks from an object without the item component, or an item with no book, are ignored.
        if (item == null || item.myBook == null)
            return;
        UI.GetPanel<Panel_PetBookChildren>().OpenAbilityBook(item.myBook, item);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        gameObject.SetActive(false);
    }
}
