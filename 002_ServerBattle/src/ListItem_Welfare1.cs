using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A day of the sign-in page: its reward (marked double for the VIP level that doubles it) and
/// its state (0 signed, 1 sign today, 2 not reached).
/// </summary>
public class ListItem_Welfare1 : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private Transform grid;
    private WelfareSign mData;

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        grid = transform.Find("Grid");
        UIEventListener.Get(gameObject).onClick = OnClick;
    }

    public void Init(WelfareSign data)
    {
        mData = data;
        // UI.CreateListItem sets the item's own click after Awake; the day answers it from here.
        UIEventListener.Get(gameObject).onClick = OnClick;
        mLabels["Day"].text = string.Format(TEXT.LABEL("WelfareDay"), data.Id);
        Panel_Discount.CreateRewardList(grid, new List<PLAYER.RewardInfo> { data.Reward }, data.State == 1);
        mSprites["Double"].enabled = data.VipLevel > 0;
        mLabels["Double"].text = data.VipLevel > 0 ? string.Format(TEXT.LABEL("SignDouble"), data.VipLevel) : string.Empty;
        mSprites["Signed"].enabled = data.State == 0;
        mSprites["Today"].enabled = data.State == 1;
    }

    private void OnClick(GameObject go)
    {
        if (mData != null && mData.State == 1)
        {
            SOUND.PlaySound(SOUND_PATH.BtnClick1);
            mData.Get();
        }
    }
}
