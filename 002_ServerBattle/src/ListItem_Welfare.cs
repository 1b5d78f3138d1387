/*
 * Shows one reward row for any of four welfare kinds. Each Init overload builds the row's title
 * from its own data and passes the rewards, the state and the collect action to Show, which fills
 * the labels, rebuilds the reward icons and sets up the button. Only state 1 keeps the collect
 * action, so a click claims the reward only in that state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of the welfare pages: a seven-day, Christmas, level or online gift with its rewards and
/// a button by its state (0 collected, 1 collect, 2 not reached).
/// </summary>
public class ListItem_Welfare : MonoBehaviour
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private Transform grid;
    /// <summary>
    /// Holds the collect action only while the row's state is 1; in any other state it is null, so
    /// clicks do nothing.
    /// </summary>
    private Action mGet;

    void Awake()
    {
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        grid = transform.Find("Grid");
        // The click is hooked to the button sprite's object, not the whole row, and Show turns
        // that sprite's collider on or off.
        UIEventListener.Get(mSprites["Btn"].gameObject).onClick = OnBtnClick;
    }

    public void Init(Welfare7Days data)
    {
        Show(string.Format(TEXT.LABEL("WelfareDay"), data.Id), data.RewardList, data.State, data.Get);
    }

    public void Init(WelfareChristmas data)
    {
        Show(string.Format(TEXT.LABEL("WelfareDay"), data.Id), data.RewardList, data.State, data.Get);
    }

    public void Init(WelfareLevel data)
    {
        // Level rows refresh their state first, since Show reads data.State right after this call.
        data.UpdateState();
        Show(string.Format(TEXT.LABEL("WelfareLevel"), data.Level), data.RewardList, data.State, data.Get);
    }

    public void Init(WelfareOnline data)
    {
        // Minutes are cut, not rounded: a time span of 90.8 minutes shows as 90.
        Show(string.Format(TEXT.LABEL("WelfareOnline"), (int)data.ts.TotalMinutes), data.RewardList, data.State, data.Get);
    }

    private void Show(string title, List<PLAYER.RewardInfo> rewards, int state, Action get)
    {
        mLabels["Title"].text = title;
        Panel_Discount.CreateRewardList(grid, rewards, false);
        grid.GetComponent<UIGrid>().Reposition();
        // State 1 gives a green button with its collider on; states 0 and 2 give a gray button
        // that cannot be clicked.
        mGet = state == 1 ? get : null;
        mSprites["Btn"].spriteName = state == 1 ? "Btn_Green" : "Btn_Gray";
        mSprites["Btn"].collider.enabled = state == 1;
        // State 0 shows AlreadyGet with the Got mark; states 1 and 2 both show the PetWay1Go text.
        mLabels["Btn"].text = state == 0 ? TEXT.LABEL("AlreadyGet") : TEXT.LABEL("PetWay1Go");
        mSprites["Got"].enabled = state == 0;
    }

    private void OnBtnClick(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        if (mGet != null)
            mGet();
    }
}
