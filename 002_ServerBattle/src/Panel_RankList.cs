/*
 * Camp ranking window. Each tab toggle's object name is a leaderboard ID, and turning a tab on
 * shows a wait indicator and requests that board from CampManager. Refresh runs from OnInvalidate
 * and rebuilds the rows from CampManager.celebrityList. When the listed camp is the player's own,
 * it also fills the player's bar. Closing turns the tabs off and empties the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Share;
using static UI;

public class Panel_RankList : IPanel
{
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    private UIGrid grid;
    private Transform bottom;
    private UITexture myTexture;
    private UIToggle[] togAry; 
    /// <summary>
    /// The face icon sits at customIconPos at 115 by 115 when PLAYER.faceUrl is set, and at
    /// defaultIconPos at 128 by 128 otherwise.
    /// </summary>
    private Vector3 customIconPos = new Vector3(-176.6f, 35.9f, 0);
    private Vector3 defaultIconPos = new Vector3(-177.18f, 47.8f, 0);
    
                                      
    private void Refresh()
    {
        // The bottom bar appears only when the listed camp is the player's own. A celebrity sees
        // their rank in font size 30; other players see the NoRank label in size 20.
        if (CampManager.curCampId == (int)PLAYER.campType)
        {
            bottom.gameObject.SetActive(true);
            if (CampManager.isCelebrity)
            {
                mLabels["Desc"].text = TEXT.MESSAGE("CampFamousMember");
                mLabels["Rank"].text = CampManager.celebrityRank.ToString(); ;
                mLabels["Rank"].fontSize = 30;
            }
            else
            {
                mLabels["Desc"].text = TEXT.MESSAGE("CampFamousCondi");
                mLabels["Rank"].text = TEXT.LABEL("NoRank");
                mLabels["Rank"].fontSize = 20;
            }
            mLabels["MyName"].text = PLAYER.CurrentActorInfo.name;
            mLabels["Peerage"].text = CampManager.CampLvName;
            mLabels["Prestige"].text = TEXT.LABEL("Coin5") + ": [FEE7D0]" + PLAYER.Currrencise[CurrenciesType.Prestige] + "[-]";
            if (string.IsNullOrEmpty(PLAYER.faceUrl))
            {
                myTexture.transform.localPosition = defaultIconPos;
                myTexture.SetDimensions(128, 128);
            }
            else
            {
                myTexture.transform.localPosition = customIconPos;
                myTexture.SetDimensions(115, 115);
            }

            Singleton<ChangeIconManager>.inst.UpdateFaceIcon(myTexture, PLAYER.faceUrl, PLAYER.CurrentActorInfo.hudIcon);
        }
        else
        {
            bottom.gameObject.SetActive(false);
        }
        ClearGrid();
        foreach (CampCelebrity item in CampManager.celebrityList)
        { 
            ListItem_CampRank tItem = UI.CreateListItem<ListItem_CampRank>(grid.transform,Vector3.zero,null,null);
            tItem.Init(item);
        }
        // Removing SpringPanel stops any scroll animation still running, so the clip offset and
        // position set below are kept.
        UnityEngine.Object.DestroyImmediate(grid.transform.parent.GetComponent<SpringPanel>());
        grid.Reposition();
        grid.transform.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        grid.transform.parent.localPosition = new Vector3(111.8f, -1.2f, 0);
    }
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_RankList>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        grid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
        bottom = transform.Find("Bottom");
        togAry = transform.Find("TabGroup").GetComponentsInChildren<UIToggle>();
        myTexture = bottom.Find("Texture").GetComponent<UITexture>();

        UIEventListener.Get(mSprites["Close"].gameObject).onClick = OnClickClose;
    }
    private void OnClickClose(GameObject go)
    {
        SOUND.PlaySound(SOUND_PATH.BtnClick1);
        // The selected tab is turned off while optionCanBeNone is briefly true. Setting tab 0 true
        // in OnOpen is then a real change, which requests the board again.
        UIToggle toggle = Array.Find(togAry, t => t.value);
        if (toggle)
        {
            toggle.optionCanBeNone = true;
            toggle.value = false;
            toggle.optionCanBeNone = false;
        }
        CampManager.celebrityList.Clear();
        SetVisible(false, false, false);
    }
    private void ClearGrid()
    {
        while (grid.transform.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(grid.transform.GetChild(0).gameObject);
        }
    }
    public void OnTogValueChanged()
    {
        if (UIToggle.current.value)
        {
            UI.Wait(true);
            // The toggle's object name is parsed as the leaderboard ID, so an object named 2
            // requests board 2.
            CampManager.LeaderBoard(ZALVEROUtil.ToInt(UIToggle.current.gameObject.name));
        }
    }

    protected override void OnOpen()
    {
        togAry[0].value = true;
    }
    protected override void OnInvalidate()
    {
        Refresh();
    }

}
