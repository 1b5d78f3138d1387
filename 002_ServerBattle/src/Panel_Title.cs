/*
 * Title pairs a title id and equip flag with its row from the "Title" data list, which it loads in
 * its constructor. Panel_Title lists the values of PLAYER.titleDic each time it is enabled,
 * reusing existing grid children. It also shows the owned count against the number of config rows
 * with Visible equal to 1. The help sprite opens Panel_TitleHelp.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
public class Title {
	public int id;
	public int isEquip;
	public DataProperty.Data data;

	public Title(int id, int isEquip){
		this.id = id;
		this.isEquip = isEquip;
		this.data = DataProperty.DataListManager.inst.GetData("Title", id);
	}

	/// <summary>
	/// Read from the config row on every access rather than cached.
	/// </summary>
	public int Order {
		get {
			return data.GetInt("Order");
		}
	}
}

public class Panel_Title : MonoBehaviour {
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    private Transform scrollView;
    private Transform grid;

    void Awake() {
        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);

        grid = transform.Find("TitleSV/grid");
        UIEventListener.Get(this.mSprites["TitleHelp"].gameObject).onClick = OnHelpClick;

    }

    void OnEnable() {
        OnInvalidate();
        SetTitleNum();
    }

    /// <summary>
    /// Counts every owned title but only visible config rows. For example, 3 owned titles and 5 of
    /// 8 rows with Visible == 1 give TitleNum with 3 and 5.
    /// </summary>
    public void SetTitleNum() {
        int ownCount = PLAYER.titleDic.ToList().Count;
        int totalCount = 0;

        DataProperty.DataList dataList = DataProperty.DataListManager.inst.GetDataList("Title");
        foreach (var item in dataList.AllData.Values) {
            if (item.GetInt("Visible") == 1) {
                totalCount += 1;
            }
        }

        mLabels["Title"].text = string.Format(TEXT.LABEL("TitleNum"), ownCount, totalCount);
    }

    /// <summary>
    /// Reuses existing children before creating new ones and hides the surplus. With 5 children and
    /// 3 titles, children 0–2 are re-initialised and 3–4 hidden; with 7 titles, all 5 are reused
    /// and 2 are created.
    /// </summary>
    public void OnInvalidate() {
        int total = grid.transform.childCount;

        var titles = PLAYER.titleDic.ToList();
        for (int i = 0; i < titles.Count; i++) {

            ListItem_Title titleItem;
            if (i < total ) { 
                 titleItem = grid.transform.GetChild(i).GetComponent<ListItem_Title>();
            }else {
                titleItem = UI.CreateListItem<ListItem_Title>(grid.transform);
            }
            grid.transform.GetChild(i).gameObject.SetActive(true);
            titleItem.gameObject.SetActive(true);
            titleItem.Init(titles[i].Value);
        }
        for (int i = titles.Count; i < total; i++) {
            grid.transform.GetChild(i).gameObject.SetActive(false);
        }

        grid.GetComponent<UIGrid>().Reposition();
    }

    private void OnHelpClick(GameObject go) {
        UI.SetVisiblePanel<Panel_TitleHelp>(true, false);
    }
}
