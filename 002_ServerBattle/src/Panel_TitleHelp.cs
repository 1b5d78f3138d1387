/*
 * Lists every "Title" config row with Visible equal to 1, with its name, introduction and
 * condition, and shows a preview overlay for one title through SeeTitle. The list is built only
 * when the grid is empty, so it is created on the first open and reused after that. SeeTitle
 * either loads a texture and an effect named by the row's NameTexture, or falls back to a text
 * label outlined in a color chosen from effcolor. Each preview destroys the previous effect, and
 * the TitleMask click hides the overlay.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_TitleHelp : IPanel {
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    private Transform grid;
    private Transform mTitleEff;
    private UITexture mTitleTexture;

    /// <summary>
    /// Holds the effect created by the last SeeTitle call so the next call can destroy it.
    /// </summary>
    private GameObject titleEff;
    string nameTexture;
    string effColor;

    protected override void OnAwake() {
        UI.AddPanel<Panel_TitleHelp>(this);
        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);

        grid = this.transform.Find("ScrollView/grid");
        mTitleEff = this.transform.Find("TitleEff");
        mTitleTexture = mTitleEff.Find("Title/Texture_Title").GetComponent<UITexture>();

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = Close;
        UIEventListener.Get(mSprites["TitleMask"].gameObject).onClick = CloseTitleMask;
    }

    protected override void OnOpen() {
        if (grid.childCount == 0) {
            LoadTitle();
        }
    }

    private void LoadTitle() {
        DataProperty.DataList dataList = DataProperty.DataListManager.inst.GetDataList("Title");

        foreach (var item in dataList.AllData.Values) {
            if (item.GetInt("Visible") == 1) {
                ListItem_TitleHelp titleItem = UI.CreateListItem<ListItem_TitleHelp>(grid);
                // The id is passed as a string, and SeeTitle converts it back with int.Parse, so a
                // non-numeric id would throw a FormatException there.
                titleItem.Init(item.Name, item.GetString("Introduce"), item.GetString("Condition"),  item.GetString("id"));
            }
        }
        grid.GetComponent<UIGrid>().Reposition();
    }


    /// <summary>
    /// Maps five names to 0–255 RGB triples scaled into Unity's 0–1 range; for example "blue"
    /// becomes about (0.388, 0.624, 0.859). Any other value, including null, returns black.
    /// </summary>
    private Color GetTitleEffColor(string effColor) {
        switch (effColor) {
            case "green":
                return new Color(71 / 255f, 112 / 255f, 48 / 255f);
            case "blue":
                return new Color(99 / 255f, 159 / 255f, 219 / 255f);
            case "purple":
                return new Color(145 / 255f, 127 / 255f, 227 / 255f);
            case "orange":
                return new Color(191 / 255f, 98 / 255f, 48 / 255f);
            case "gold":
                return new Color(148 / 255f, 138 / 255f, 0 /255f);
        }
        return Color.black;
    }

    public void SeeTitle(string id) {
        var item = DataProperty.DataListManager.inst.GetData("Title", int.Parse(id));

        nameTexture = item.Get("NameTexture");
        effColor = item.Get("effcolor");

        if (titleEff != null)
        {
            Object.Destroy(titleEff);
        }
        // A non-empty NameTexture picks the image path and clears the text label; otherwise the
        // else branch shows plain text.
        if (!string.IsNullOrEmpty(nameTexture)) {
            mLabels["TitleLabel"].text = string.Empty;

            mTitleTexture.mainTexture = (Singleton<ResManager>.inst.ResLoad("UI/Texture/Title/" + nameTexture, typeof(Texture)) as Texture);
            titleEff = OBJ.CreateObject("Effect/New_Effect/effect/xitong/eff_ui/eff_ui_mingcheng/" + nameTexture, mTitleEff.Find("Title/Eff"), true);
            // Sized to the image only when the load succeeded; otherwise the widget keeps its
            // previous dimensions.
            if (mTitleTexture.mainTexture != null) {
                mTitleTexture.SetDimensions(mTitleTexture.mainTexture.width, mTitleTexture.mainTexture.height);
            }
            if (titleEff != null) {
                // The true argument includes inactive children, so every object in the effect
                // hierarchy is moved to layer 9.
                foreach (var rt in titleEff.transform.GetComponentsInChildren<Transform>(true)) {
                    rt.gameObject.layer = 9;
                }
            }
        }else{
            // The texture is cleared so a text-only title does not show an image left over from an
            // earlier preview.
            mTitleTexture.mainTexture = null;
            mLabels["TitleLabel"].text = item.Name;
            mLabels["TitleLabel"].effectColor = GetTitleEffColor(effColor);
        }
        mTitleEff.gameObject.SetActive(true);
    }

    private void Close(GameObject go) {
        SetVisible(false);
    }

    void CloseTitleMask(GameObject game) {
        mTitleEff.gameObject.SetActive(false);
    }

}
