/*
 * Shows the battle-mode entries on two pages. The first page holds the dungeon, wonderland and JJC
 * entries, and the second page holds only the multiplayer PVP entry. Each invalidation first
 * clamps the page index and sets the arrow buttons, then shows the page's entries. It then asks
 * PLAYER which modes are open and refreshes all four items. The arrows change the index and
 * invalidate again, so all display changes go through OnInvalidate.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Share;

public class Panel_BattleEntry : IPanel
{

    private ListItem_BattleEntryItem mDungeon;
    private ListItem_BattleEntryItem mWonderLand;
    private ListItem_BattleEntryItem mJJC;
    private ListItem_BattleEntryItem mMulPVP;

    private Transform mPageLeft;
    private Transform mPageRight;
    private Transform mClose;
    

    private const int mPageCnt = 2;

    /// <summary>
    /// Starts at -1, which is not a valid page. UpdatePageBtn clamps it to 0 on the first
    /// invalidation, so the first page is shown.
    /// </summary>
    private int mPageIndex = -1;

    public int PageIndex
    {
        get { return this.mPageIndex; }
        // The setter does not clamp. An out-of-range value is corrected at the next invalidation.
        set { this.mPageIndex = value; }
    }

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_BattleEntry>(this);

        this.mPageLeft = transform.FindChild("Sprite_Left");
        this.mPageRight = transform.FindChild("Sprite_Right");
        this.mClose = transform.FindChild("Sprite_Close");


        UIEventListener.Get(mPageLeft.gameObject).onClick += OnPageClick;
        UIEventListener.Get(mPageRight.gameObject).onClick += OnPageClick;
        UIEventListener.Get(mClose.gameObject).onClick += OnCloseClick;

        mDungeon = transform.FindChild("Dungeon").GetComponent<ListItem_BattleEntryItem>();
        mWonderLand = transform.FindChild("WonderLand").GetComponent<ListItem_BattleEntryItem>();
        mJJC = transform.FindChild("JJC").GetComponent<ListItem_BattleEntryItem>();
        mMulPVP = transform.FindChild("MulPVP").GetComponent<ListItem_BattleEntryItem>();

        // Each item gets a fixed index from 0 to 3.
        mDungeon.Type                   = 0;
        mWonderLand.Type                = 1;
        mJJC.Type                       = 2;
        mMulPVP.Type                    = 3;
    }



    protected override void OnInvalidate()
    {
        // Must run before the page check below. Otherwise an index outside 0 and 1 would match
        // neither branch and leave the previous page showing.
        UpdatePageBtn();

        if (mPageIndex == 0)
        {
            EnableFirPage(true);
        }
        else if (mPageIndex == 1)
        {
            EnableFirPage(false);
        }

        CheckBattleEntryUnlock(); 
        mDungeon.OnInvalidate();
        mWonderLand.OnInvalidate();
        mJJC.OnInvalidate();
        mMulPVP.OnInvalidate();
    }

    private void EnableFirPage(bool enable)
    {
        mDungeon.gameObject.SetActive(enable);
        mWonderLand.gameObject.SetActive(enable);
        mJJC.gameObject.SetActive(enable);
        // PVP is shown exactly when the other three are hidden, so the two pages never overlap.
        mMulPVP.gameObject.SetActive(!enable);
    }

    private void CheckBattleEntryUnlock()
    {
        CheckDungeonUnlock();
        CheckWonderLandUnLock();
        CheckJJCUnLock();
        CheckMulPVPLock();
    }

    private void CheckDungeonUnlock()
    {
        mDungeon.Enable = PLAYER.IsDungeonOpen();        
    }

    private void CheckWonderLandUnLock()
    {
        mWonderLand.Enable = PLAYER.IsWanderLandOpen();
    }

    private void CheckJJCUnLock()
    {
        mJJC.Enable = PLAYER.IsJJCOpen();
    }

    private void CheckMulPVPLock()
    {
        // Always locked, whatever the player's state.
        mMulPVP.Enable = false;
    }

    private void OnCloseClick(GameObject go)
    {
        SetVisible(false, false, false);
    }

    private void OnPageClick(GameObject go)
    {
        // Both arrows share this handler and are told apart by their GameObject name. Any other
        // name counts as a left click.
        if (go.name == "Sprite_Right") 
        {
            mPageIndex++;
        }
        else
        {
            mPageIndex--;
        }
        Invalidate();
    }

    /// <summary>
    /// Clamps mPageIndex to the range 0 to mPageCnt-1. The left arrow is shown only when a previous
    /// page exists, and the right arrow only when a next one does. With two pages, page 0 shows
    /// only the right arrow and page 1 shows only the left one.
    /// </summary>
    private void UpdatePageBtn()
    {
        int slotCnt = mPageCnt;
        if (slotCnt <= 1)
        {
            mPageLeft.gameObject.SetActive(false);
            mPageRight.gameObject.SetActive(false);

            if (mPageIndex >= slotCnt)
            {
                mPageIndex = slotCnt - 1;
            }

            mPageIndex = mPageIndex >= 0 ? mPageIndex : 0;
        }
        else
        {
            if (mPageIndex >= slotCnt)
            {
                mPageIndex = slotCnt - 1;
            }

            mPageIndex = mPageIndex >= 0 ? mPageIndex : 0;

            if (mPageIndex >= 1)
            {
                mPageLeft.gameObject.SetActive(true);
            }
            else
            {
                mPageLeft.gameObject.SetActive(false);
            }
            if (mPageIndex < slotCnt - 1)
            {
                mPageRight.gameObject.SetActive(true);
            }
            else
            {
                mPageRight.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Turns the Animator on and then off again after 0.4 seconds, so the animation plays once per
    /// call. Without an Animator the call does nothing.
    /// </summary>
    public void PlayAnim()
    {
        if (GetComponent<Animator>() != null)
        {
            GetComponent<Animator>().enabled = true;
            StartCoroutine(CloseAnim_Delay(0.4f));
        }
    }

    private IEnumerator CloseAnim_Delay(float delaytime)
    {
        yield return new WaitForSeconds(delaytime);
        GetComponent<Animator>().enabled = false;
    }
}
