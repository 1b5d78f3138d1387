using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The red packet wall page of the Christmas activity: the packets to open (RedPackManager), the
/// opens left today and the reset of the wall.
/// </summary>
public class Panel_RedPackWall : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private UIGrid mGrid;

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mGrid = transform.Find("Grid").GetComponent<UIGrid>();
        UIEventListener.Get(mSprites["Reset"].gameObject).onClick = OnResetClick;
    }

    /// <summary>The page shown (its holiday tab turned on) shows the wall as it stands.</summary>
    void OnEnable()
    {
        Refresh();
    }

    /// <summary>Lays the packets out in order and shows the counts.</summary>
    public void Refresh()
    {
        int index = 0;
        for (int i = 1; i <= RedPackManager.OpenCntHistoryTotal; i++)
        {
            RedPack pack;
            if (!RedPackManager.packDic.TryGetValue(i, out pack))
                continue;
            ListItem_RedPack item = index < mGrid.transform.childCount
                ? mGrid.transform.GetChild(index).GetComponent<ListItem_RedPack>()
                : UI.CreateListItem<ListItem_RedPack>(mGrid.transform, Vector3.zero);
            item.gameObject.SetActive(true);
            item.Init(pack);
            index++;
        }
        for (; index < mGrid.transform.childCount; index++)
            mGrid.transform.GetChild(index).gameObject.SetActive(false);
        mGrid.Reposition();

        mLabels["OpenCnt"].text = string.Format(TEXT.LABEL("RedPackOpenCnt"), RedPackManager.CanOpenCnt);
        mLabels["History"].text = RedPackManager.openCntHistory + "/" + RedPackManager.OpenCntHistoryTotal;
        mLabels["ResetCost"].text = RedPackManager.ResetCost.ToString();
    }

    private void OnResetClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        if (!RedPackManager.ResetOpenCondi)
        {
            UI.FloatingBox(TEXT.MESSAGE("RedPackResetFail"), 100, new Color(), 400);
            return;
        }
        string message = string.Format(TEXT.MESSAGE("RedPackResetConfirm"), RedPackManager.ResetCost);
        UI.MessageBox_YesNo(message, "MESSAGE_YES", "MESSAGE_NO", isYes =>
        {
            if (isYes)
                RedPackManager.ResetRequest();
        });
    }
}
