/*
 * Popup for a single Title that shows its name and config texts and offers a button to request
 * equipping it. OnAwake caches the widgets and wires the button and mask, so Init, which writes to
 * those widgets, works only after OnAwake has run. The button art depends on whether isEquip is 0.
 * The panel hides itself only after a request is sent or the mask is clicked.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_TitleDetail : IPanel {
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    private Title title;

    public void Init(Title title) {
        this.title = title;

        mLabels["Name"].text = title.data.Name;

        // Any non-empty NameTexture value forces the name label to white; otherwise the label
        // keeps its current color.
        if (!string.IsNullOrEmpty(title.data.GetString("NameTexture"))) {
            mLabels["Name"].color = Color.white;
        }
		mLabels["Detail1"].text = title.data.GetString("Detail");
        mLabels["Detail2"].text = title.data.GetString("Description");

        // Only isEquip equal to 0 selects the first button art; any other value selects the
        // second.
        if (title.isEquip == 0) {
            mSprites["Btn"].spriteName = "btn_new_yellow";
            mSprites["BtnText"].spriteName = "qxch";
        } else {
            mSprites["Btn"].spriteName = "tip_btn_red";
            mSprites["BtnText"].spriteName = "zpch";
        }
    }

    protected override void OnAwake() {
        UI.AddPanel<Panel_TitleDetail>(this);

        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);

        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnBtnClick;
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseClick;
    }

    /// <summary>
    /// Titles 101 and 102 are tied to camps 1 and 2 respectively. They are requested only when the
    /// current camp matches and the player is its leader; every other id is requested with no
    /// check.
    /// </summary>
    private void OnBtnClick(GameObject go) {
        //装备称号需要添加验证 检验自己有没有资格装备这个一阵营的称号
        if (title.id == 101 || title.id == 102) { 
            if ((CampManager.CurCamp.ID == 1 && title.id == 101 )|| (CampManager.CurCamp.ID == 2 && title.id == 102)) {
                if (CampManager.IsCampLeader) {
                    NET.GAME_REQ.Request_EquipTitle(title.id);
                    SetVisible(false);
                }else {
                    UI.FloatingBox(TEXT.MESSAGE("NotCampLeader"), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
                }
            }else {
                // Title 102 selects the first fixed camp name and 101 the second; the name fills
                // the NotThisCampLeader message.
                string CampName = title.id != 101 ? "皇家卫队" : "自由联盟";
                UI.FloatingBox(string.Format(TEXT.MESSAGE("NotThisCampLeader"), CampName), 100, default(Color), 400, "UI", "Sound/system/button_click_2");
            }
        }else {
            NET.GAME_REQ.Request_EquipTitle(title.id);
            SetVisible(false);
        }
    }

    private void OnCloseClick(GameObject go) {
        SetVisible(false);
    }

}
