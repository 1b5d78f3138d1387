/*
 * Fills an announcement list and shows the selected entry's text in a right-hand scroll view. Init
 * reuses existing grid children, creates more when the list is longer, hides leftovers,
 * repositions the grid, shows the first entry's content and releases the UI wait. Each list item
 * receives this panel, and ChangeContent is public, so items can switch the displayed text; it
 * also resets the scroll.
 */
using System.Collections.Generic;
using UnityEngine;
using DataProperty;
public class Panel_Announcement : IPanel {

    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    private Transform grid;
    private UIScrollView mScroll;

    public void Init(List<AnnounceInfo> list) {
        // The child count is captured before any items are created, so the trailing loop hides
        // only surplus pre-existing children. For example, 5 children and 3 announcements reuse 0
        // to 2 and hide 3 and 4. With 7 announcements, 5 are reused, 2 are created and nothing is
        // hidden.
        int cnt = grid.childCount;
        int i = 0;
        foreach (AnnounceInfo item in list) {
            Data data = DataListManager.inst.GetData("Announcement", item.id);
            ListItem_Announcement resItem = null;
            if (i < cnt) {
                resItem = grid.GetChild(i).GetComponent<ListItem_Announcement>();
            }
            else {
                resItem = UI.CreateListItem<ListItem_Announcement>(grid, Vector3.zero);
            }

            resItem.Init(data, this, item);
            resItem.gameObject.SetActive(true);
            i++;
        }

        if (grid.childCount > 0) {
            // Child 0 holds the first announcement whenever the list is non-empty, so its content
            // becomes the initial right-hand text.
            ListItem_Announcement selectItem = grid.GetChild(0).GetComponent<ListItem_Announcement>();
            ChangeContent(selectItem.mInfo.content);
        }
        

        for (; i < cnt; i++) {
            grid.GetChild(i).gameObject.SetActive(false);
        }
        grid.GetComponent<UIGrid>().Reposition();
        // Called after the grid is filled, so the waiting state ends once the list is ready.
        UI.ReleaseWait();
    }

    protected override void OnAwake() {
        UI.AddPanel(this);
        EnableFade(0.25f, 0.25f);
        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);
        grid = this.transform.Find("LeftScrollView/Grid");
        UIEventListener.Get(mSprites["Ok"].gameObject).onClick = OnCloseClick;

        this.mScroll = transform.Find("RightScrollView").GetComponent<UIScrollView>();
    }

    protected override void OnOpen() {

        if (grid.childCount > 0) {
            ListItem_Announcement selectItem = grid.GetChild(0).GetComponent<ListItem_Announcement>();
            ChangeContent(selectItem.mInfo.content);
        }

        ResetRightScroll();
        grid.GetComponent<UIGrid>().Reposition();
    }

    private void OnCloseClick(GameObject go) {
        SetVisible(false);
    }

    protected override void OnClose() {

    }

    /// <summary>
    /// Moves the right scroll view back to Y 23 and pairs this with the clip offset (0, -13), so
    /// text starts from the top position rather than where the last scroll left it.
    /// </summary>
    private void ResetRightScroll() {
        Vector3 pos = this.mScroll.transform.localPosition;
        this.mScroll.transform.localPosition = new Vector3(pos.x, 23, pos.z);
        this.mScroll.GetComponent<UIPanel>().clipOffset = new Vector2(0, -13);
    }

    public void ChangeContent(string text) {
        ResetRightScroll();
        mLabels["Content"].text = text;
    }
}
