/*
 * Shows up to three rewards from myInfo, which must be set before the panel opens. OnOpen fills
 * slots CurReward0 to CurReward2 and hides the unused ones. Clicking an icon opens
 * Panel_ActivityRewardInfo next to it, above this panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class Panel_BoxPreview:IPanel {
    public IActivityBox myInfo;
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    UIGrid curBoxGrid;
    protected override void OnAwake() {
        UI.AddPanel<Panel_BoxPreview>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        curBoxGrid = transform.Find("curBox").GetComponent<UIGrid>();

        UIEventListener.Get(mSprites["Mask"].gameObject).onClick = OnCloseClick;
    }

    private void OnCloseClick(GameObject go) {
        SetVisible(false);
    }

    protected override void OnOpen() {
        int i = 0;
        mLabels["Title"].text = TEXT.LABEL("ReceiveReward");

        // Slot i shows reward i, with its pile count and icon.
        for (i = 0; i < myInfo.RewardList.Count; i++) {
            Share.CardInfo RewardInfo = myInfo.RewardList[i];
            mSprites["CurReward" + i].gameObject.SetActive(true);
            mLabels["Count" + i].text = "x" + RewardInfo.pileNum;
            if (RewardInfo.Type == (int)CARD_TYPE.ITEM && RewardInfo.ItemType == (int)Item.TYPE.RANDOMBOX) {
                mSprites["CurBorder" + i].spriteName = "frame04";
            } else {
                mSprites["CurBorder" + i].spriteName = "frame04";
            }

            UI.UpdateItemIconSprite(mSprites["CurReward" + i], RewardInfo.AtlasName, RewardInfo.IconName);

            UIEventListener.Get(mSprites["CurReward" + i].gameObject).onClick = ShowRewardDetail;
        }
        // Example: with 2 rewards, slot 2 is hidden.
        for (; i < 3; i++) {
            mSprites["CurReward" + i].gameObject.SetActive(false);
        }

        curBoxGrid.Reposition();
    }

    void ShowRewardDetail(GameObject go) {
        // The reward index is the last character of the clicked object's name, so CurReward2 maps
        // to RewardList[2].
        int index = ZALVEROUtil.ToInt(go.name.Substring(go.name.Length - 1, 1));
        Panel_ActivityRewardInfo panel = UI.GetPanel<Panel_ActivityRewardInfo>();
        panel.Init(myInfo.RewardList[index]);
        panel.SetVisible(true);
        panel.transform.position = go.transform.position + new Vector3(-0.1f, -0.1f);
        // Two depth steps above this panel, so the detail draws on top.
        panel.SetDepth(GetComponent<UIPanel>().depth + 2);
    }
}
