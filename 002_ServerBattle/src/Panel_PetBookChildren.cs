/*
 * Hosts the pet book sub-panels. OnAwake registers this panel, finds the ability book, ten-times
 * and description children, and initialises each with itself so they can call back. Each public
 * forwarding method first makes this panel visible if needed, then calls the matching child. It
 * also gives the children its depth, a solid star count and whether the ten-times panel is
 * showing.
 */
using UnityEngine;
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;


public class Panel_PetBookChildren : IPanel {

    private Panel_PetAbilityBook xiLianPanel;
    private Panel_PetXiLian10Times xiLian10TPanel;
    private Panel_PetDescription desPanel;

    public static Vector2[] iconBgSizeAry = {
                                                new Vector2(124, 126),
		                                        new Vector2(122, 110),
		                                        new Vector2(136, 126)
                                            };
    public void OpenAbilityBook(IAbiltyBook myBook, ListItem_PetNodeBook myBookItem) {
        if(!IsVisible()) {
            SetVisible(true,false, false);
        }

        xiLianPanel.Open(myBook, myBookItem);
    }

    public void RefreshIQ() {
        xiLianPanel.RefreshCoin();
    }

    public void OpenAbilityBook(IAbiltyBook myBook, ListItem_PetBookShelfItem myBookShelfItem) {
        if(!IsVisible()) {
            SetVisible(true, false, false);
        }
        
        xiLianPanel.Open(myBook, myBookShelfItem);
    }

    /// <summary>
    /// Puts the ability book back at y 0 after OpenXiLian10Times moved it away.
    /// </summary>
    public void ResetAbilityBookPos() {
        var pos = xiLianPanel.transform.localPosition;
        pos.y = 0;
        xiLianPanel.transform.localPosition = pos;
    }

    public void InvalidateAbilityBook() {
        if(!IsVisible()) {
            SetVisible(true, false, false);
        }

        xiLianPanel.OnInvalidate();
    }

    public void LockToggleOnChange(int togIdx, bool value) {
         if(!IsVisible()) {
            SetVisible(true, false, false);
        }

        xiLianPanel.LockToggleOnChange(togIdx, value);
    }

    public void OnXiLian10TBtnClick(GameObject go) {
        if(!IsVisible()) {
            SetVisible(true, false, false);
        }

        xiLianPanel.OnXiLian10TBtnClick(go);
    }

    public void OpenXiLian10Times(List<PKS_ZC_AbilityBook> bookValueList, IAbiltyBook myBook, List<bool> boolList) {
         if(!IsVisible()) {
            SetVisible(true, false, false);
        }

        // Moving the ability book to y 9999 takes it out of view while the ten-times panel shows;
        // ResetAbilityBookPos brings it back.
        var pos = xiLianPanel.transform.localPosition;
        pos.y = 9999;
        xiLianPanel.transform.localPosition = pos;

        xiLian10TPanel.Open(bookValueList, myBook, boolList);
    }

    public void OpenDescription(string title, string content) {
        if(!IsVisible()) {
            SetVisible(true, false, false);
        }

        desPanel.Open(title, content);
    }

    public int Depth {
        get {
            return GetComponent<UIPanel>().depth;
        }
    }

    /// <summary>
    /// Depth read in OnAwake; ResetDepth restores it after the ability book's CheckDepth has raised
    /// it.
    /// </summary>
    int originDepth;
    public void ResetDepth() {
        GetComponent<UIPanel>().depth = originDepth;
    }

    /// <summary>
    /// Counts the stars whose IsSolid is true; e.g. solid, hollow, solid gives 2, and an empty list
    /// gives 0.
    /// </summary>
    public int GetStarCnt(List<IStar> starList) {
        int count = 0;
        foreach(var star in starList) {
            if(star.IsSolid) {
                count++;
            }
        }
        return count;
    }


    /// <summary>
    /// The ability book uses this to keep the material panel from opening while the ten results are
    /// shown.
    /// </summary>
    public bool XiLian10TVisible() {
        return xiLian10TPanel.gameObject.activeSelf;
    }

    /// <summary>
    /// The children are found by exact child name under this transform; if a name is absent, Find
    /// returns null and the GetComponent call throws.
    /// </summary>
    protected override void OnAwake() {
        UI.AddPanel<Panel_PetBookChildren>(this);
        originDepth = Depth;
        xiLianPanel = transform.Find("Panel_PetAbilityBook").GetComponent<Panel_PetAbilityBook>();
        xiLianPanel.Init(this);
        xiLian10TPanel = transform.Find("Panel_PetXiLian10Times").GetComponent<Panel_PetXiLian10Times>();
        xiLian10TPanel.Init(this);
        desPanel = transform.Find("Panel_PetDescription").GetComponent<Panel_PetDescription>();
        desPanel.Init(this);
    }
}
