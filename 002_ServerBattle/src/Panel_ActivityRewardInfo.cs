/*
 * Shows the details of one reward item. Init stores a CardInfo, and OnOpen then fills in the name,
 * the "Reward" + count + "Num" line, the description and the icon; clicking the mask hides the
 * panel.
 */
using System.Collections.Generic;
using Share;
using UnityEngine;

public class Panel_ActivityRewardInfo : IPanel {

    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    private CardInfo cardInfo;

    protected override void OnAwake() {
        UI.AddPanel(this);
        mLabels = UI.GetUIElement<UILabel>(this.transform);
        mSprites = UI.GetUIElement<UISprite>(this.transform);
        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseClick;
    }

    protected override void OnOpen() {
        mLabels["Name"].text = this.cardInfo.Name;
        // The localized words are joined directly around pileNum. For example, a pileNum of 5
        // yields Reward + "5" + Num.
        mLabels["Num"].text = TEXT.LABEL("Reward") + this.cardInfo.pileNum + TEXT.LABEL("Num");
        mLabels["Description"].text = this.cardInfo.ItemDescription;
        UI.UpdateItemIconSprite(mSprites["Icon"], this.cardInfo.AtlasName, this.cardInfo.IconName);


        if (cardInfo.Type == 2 && this.cardInfo.ItemType == 3) {
            mSprites["Border"].spriteName = "frame04";
        }
        else {
            mSprites["Border"].spriteName = "frame04";
        }
    }

    private void OnCloseClick(GameObject go) {
        SetVisible(false);
    }

    public void Init(CardInfo cardInfo) {
        this.cardInfo = cardInfo;
    }

    protected override void OnSetDepth() {
        // Adds -400 to Z rather than assigning it, so each call pushes the panel another 400 units
        // along Z.
        this.transform.localPosition += Vector3.forward * -400;
    }
}
