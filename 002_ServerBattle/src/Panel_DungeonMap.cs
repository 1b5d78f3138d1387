/*
 * Displays the dungeon map as swipeable pages in a centring scroll view, together with page
 * arrows, page indicators, a title sprite and Normal/Elite mode tabs. OnStart wires up the widgets
 * once. After that, Invalidate (called from OnOpen, page clicks and mode clicks) runs
 * OnInvalidate, which clamps mPageIndex, refreshes the controls, resizes the page list to the
 * player's passed-map count for the current mode, and centres on the current page. When centring
 * finishes, FinishEvent reads the centred page's index back and refreshes the same controls.
 * mPageIndex and mMode are the shared state every step reads.
 */
using System;
using System.Collections.Generic;
using DataProperty;
using UnityEngine;
using Util;

/// <summary>
/// 关卡地图
/// </summary>
public class Panel_DungeonMap : IPanel
{
    /// <summary>
    /// The code passes 1 for Normal and 2 for Elite to PLAYER.GetPassedMapCnt. The count-based
    /// updates below have no branch for Activity, so their counts stay at zero in that mode.
    /// </summary>
    public enum Mode:int
    {
        Normal = 0,
        Elite,
        Activity
    }
    
	Dictionary<string, UILabel> mLabels;
	Dictionary<string, UISprite> mSprites;
	
	Transform mStageRoot;
	UIScrollView mGridRoot;
	UIGrid mGrid;
	/// <summary>
	/// Pages in index order: entry i has PageIndex i, and mPageIndex selects into this list.
	/// </summary>
	List<ScrollViewItem_DungeonMap>mMap = new List<ScrollViewItem_DungeonMap>();
    UICenterOnChild mCenter;
    /// <summary>
    /// The current page. UpdatePageBtn clamps it into 0..count-1 before the other updates use it.
    /// </summary>
    int mPageIndex;
    
    UISprite mPageLeft = new UISprite();
    UISprite mPageRight = new UISprite();
    
    Transform indicateParent;
    List<Transform>mPageIndicate = new List<Transform>();
    
    Mode mMode;
    
    public  int PageIndex
    {
        get{return mPageIndex;}
        set{mPageIndex = value;}
    }
    
    public Mode  MapMode
    {
        get{ return mMode; }
        set{ mMode = value; }
    }
    
    protected override void OnAwake()
    {
		UI.AddPanel<Panel_DungeonMap>(this);
		
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        
        mStageRoot = transform;
    }
    
    /// <summary>
    /// InitGrid sets up mCenter and the first page, which OnInvalidate needs. InitPageIndicate
    /// fills mPageIndicate, which UpdateIndicate loops over.
    /// </summary>
    protected override void OnStart()
    {
        InitPageBtn();
        InitCloseBtn();
        InitPageIndicate();
        InitGrid();
        InitModeBtn();
    }
    
    void InitGrid()
    {
        mGridRoot = mStageRoot.GetComponentInChildren<UIScrollView>();
        // The grid is the child named GridRoot under the first UIScrollView found beneath the
        // panel.
        mGrid = mGridRoot.GetComponent<Transform>().FindChild("GridRoot").GetComponent<UIGrid>();

        InitCenter();
        InitDungeonMap();
    }

    void InitPageIndicate()
    {
        indicateParent = transform.FindChild("ModePanel/PageIndicate");
        // Builds one entry per child by the name IndicateN. List order therefore follows the
        // numbered names, not the sibling order.
        for (int i = 0; i < indicateParent.childCount; i++)
        {
            mPageIndicate.Add(indicateParent.FindChild("Indicate" + (i+1)));
        }
    }
    
    void InitDungeonMap()
    {
        // Creates only page 0 here. UpdateDungeonMap adds further pages once the passed count is
        // known.
        for (int i = 0; i < 1; i++)
        {
            mMap.Add(UI.CreateScrollViewItem<ScrollViewItem_DungeonMap>(mGrid.GetComponent<Transform>(), Vector3.zero));
            mMap[i].PageIndex = i;
            mMap[i].UpdateTexture();
        }
    }
    
    void UpdateDungeonMap(int mode)
    {
        //当前应该开几张地图
        int count = PLAYER.GetPassedMapCnt(mode);
        // A passed count of 4 becomes 3 pages, because the page types below only exist for indices
        // 0 to 2. For example, 4 gives 3 and 2 stays 2.
        count = count == 4 ? count - 1 : count;
        //需要增加
        if (count > mMap.Count)
        {
            for (int i = mMap.Count; i < count; i++)
            {
                // Each page index has its own item type. For an index above 2 nothing is added,
                // and the i < mMap.Count check then skips setup for it.
                if (i == 0)
                {
                    mMap.Add(UI.CreateScrollViewItem<ScrollViewItem_DungeonMap>(mGrid.GetComponent<Transform>(), Vector3.zero));
                }
                else if (i == 1)
                {
                    mMap.Add(UI.CreateScrollViewItem<ScrollViewItem_DungeonMap1>(mGrid.GetComponent<Transform>(), Vector3.zero));
                }
                else if (i == 2)
                {
                    mMap.Add(UI.CreateScrollViewItem<ScrollViewItem_DungeonMap2>(mGrid.GetComponent<Transform>(), Vector3.zero));
                }
                if (i < mMap.Count)
                {
                    mMap[i].PageIndex = i;
                    mMap[i].UpdateTexture();
                    mMap[i].OnInvalidate();
                    mGrid.Reposition();
                }
            }
            // When three pages exist, pages 1 and 2 swap grid positions. The visible order becomes
            // 0, 2, 1 while mMap stays in index order.
            if (mMap.Count >= 3)
            {
                Vector3 tmp = mMap[1].transform.localPosition;
                mMap[1].transform.localPosition = mMap[2].transform.localPosition;
                mMap[2].transform.localPosition = tmp;
            }
        }
        //需要减少
        else if (count < mMap.Count)
        {
            // Removes pages from the end down to count, so the remaining pages keep indices
            // 0..count-1. Unity destroys the object at the end of the frame, but the entry leaves
            // mMap immediately.
            for (int i=mMap.Count-1; i>=count; i--)
            {
                var item = mMap[i];
                UnityEngine.Object.Destroy(item.gameObject);
                mMap.Remove(item);
                mGrid.Reposition();
            }
        }
        foreach (var ob in mMap)
        {
            ob.SetMode(mMode);
        }
        // Page indicators show only when more than one page exists.
        indicateParent.gameObject.SetActive(mMap.Count>1);
    }
    
    void ClearDungeonMap()
    {
        // Destroys every page object under the grid but does not touch mMap.
        ScrollViewItem_DungeonMap[] maps = mGrid.GetComponentsInChildren<ScrollViewItem_DungeonMap>();
        foreach (var ob in maps)
        {
            UnityEngine.Object.Destroy(ob.gameObject);
        }
    }
    
    void InitCenter()
    {
        mCenter = mGrid.GetComponent<UICenterOnChild>();
        // The centring callback is how a swipe changes the current page.
        mCenter.onFinished = FinishEvent;
    }
    
    void FinishEvent()
    {
        // Takes the index from the object that ended up centred, so swipes and arrow clicks both
        // leave mPageIndex matching the visible page.
        mPageIndex = mCenter.centeredObject.GetComponent<ScrollViewItem_DungeonMap>().PageIndex;
        UpdatePageBtn();
        UpdateTitle();
        UpdateModeBtn();
        UpdateIndicate();
        UpdateDungeonInfo();
    }
    
    void InitModeBtn()
    {
        SetModeStatus("Normal", 1);
        SetModeStatus("Elite", 2);
        UIEventListener.Get(mSprites["NormalUnSelect"].gameObject).onClick += OnModeClick;
        UIEventListener.Get(mSprites["EliteUnSelect"].gameObject).onClick += OnModeClick;
    }
    
    void OnModeClick(GameObject ob)
    {
        // Clicking the tab of the mode already active returns early, with no refresh.
        if (ob == mSprites["NormalUnSelect"].gameObject)
        {
            if (mMode == Mode.Normal)
            {
                return;
            }
            mMode = Mode.Normal;
            PLAYER.IsNormalDungeonMode = true;
            SetModeStatus("Normal", 1);
            SetModeStatus("Elite", 2);
        }
        if (ob == mSprites["EliteUnSelect"].gameObject)
        {
            if (mMode == Mode.Elite)
            {
                return;
            }
            //解锁精英模式
            bool ok = Verification.Verify(6, PLAYER.CurrentActor);
            if (ok)
            { 
                mMode = Mode.Elite;
                PLAYER.IsNormalDungeonMode = false;
                SetModeStatus("Elite", 1);
                SetModeStatus("Normal", 2);
            }
            else
            {
                int lv = DataListManager.inst.GetData("Limit", 6).GetInt("level");
                string str = string.Format(TEXT.MESSAGE("FunctionOpenLevelLimit"), lv);
                UI.FloatingBox(str);
            }
        }
        mMap[mPageIndex].SetMode(mMode);
        Invalidate();
    }
    
    /// <summary>
    /// Status 1 shows the Select sprite, status 2 shows the UnSelect sprite, and any other value
    /// hides both.
    /// </summary>
    void SetModeStatus(string name, int status)
    {
        mSprites[name + "Select"].alpha = 0;
        mSprites[name + "UnSelect"].alpha = 0;
        
        if (status == 1)
        {
            mSprites[name + "Select"].alpha = 1;
        }
        else if (status == 2)
        {
            mSprites[name+"UnSelect"].alpha = 1;
        }
    }
    
    void InitPageBtn()
    {
        mPageLeft = mSprites["TurnLeft"];
        mPageRight = mSprites["TurnRight"];

        UIEventListener.Get(mPageLeft.gameObject).onClick += OnPageClick;
        UIEventListener.Get(mPageRight.gameObject).onClick += OnPageClick;
		
		// Arrows and indicators start hidden. UpdatePageBtn and UpdateDungeonMap later decide
		// whether to show them.
		mPageLeft.gameObject.SetActive(false);
		mPageRight.gameObject.SetActive(false);
		
		Transform indicateParent = transform.FindChild("ModePanel/PageIndicate");
        indicateParent.gameObject.SetActive(false);
    }
    
    void InitCloseBtn()
    {
        UIEventListener.Get(mSprites["Close"].gameObject).onClick += OnCloseClick;
    }
    
    void OnPageClick(GameObject go)
    {
       // Only the object named Sprite_TurnRight moves forward; any other sender moves back.
       // Invalidate then clamps the new index into range.
       if (go.name == "Sprite_TurnRight")
       {
           mPageIndex++;
       }
       else
       {
           mPageIndex--;
       } 
       Invalidate();
    }
    
    void OnCloseClick(GameObject go)
    {
        SetVisible(false, false, false);
        // On close, plays the current zone's BGM if its Zone record exists, then resets the
        // trigger-send flag and stamps the current time.
        Data data = DataListManager.inst.GetData("Zone", Singleton<MapManager>.inst.zoneID);
        if (data != null)
        {
            SOUND.PlayBGM(data.GetString("BGM"), 1.0f);
        }
        PLAYER.SendTriggerWrap = false;
        PLAYER.LastSendTrigger = Time.time;
    }
    
    protected override void OnOpen()
    {
        // Opening the map stops auto hunting before the first refresh.
        PLAYER.DisableAutoHuntMode();
        PLAYER.ResetAuto(false);
        
		Invalidate();
    }
    
    protected override void OnInvalidate()
    {
        UpdatePageBtn();
        UpdateIndicate();
        UpdateModeBtn();
        UpdateTitle();
        UpdateDungeonInfo();

        // CenterOn starts an animated scroll that ends in FinishEvent, which refreshes the
        // controls once more.
        mCenter.CenterOn(mMap[mPageIndex].transform);
    }

    void UpdateTitle()
    {
        // The title sprite name comes from PLAYER.DungeonMapInfo at the current page index. The
        // border sprite is chosen by mode.
        string str= PLAYER.DungeonMapInfo[mPageIndex].Title;
        mSprites["Title"].spriteName = str;
		
		
		bool isElite = mMode == Mode.Elite;
        mSprites["TitleBorder"].spriteName = isElite == false?"TitleN":"TitleE";
    }
    
    void UpdateDungeonInfo()
    {
        if (mMode == Mode.Normal)
        {
            // Resizes the page list for the current mode before the current page redraws. In
            // Activity mode no resize happens.
            UpdateDungeonMap(1);
        }
        
        if (mMode == Mode.Elite)
        {
            UpdateDungeonMap(2);
        }
        mMap[mPageIndex].OnInvalidate();
    }
    
    void UpdateModeBtn()
    {
        int normalCount = PLAYER.GetPassedMapCnt(1);
        int eliteCount = PLAYER.GetPassedMapCnt(2);
        if (mMode == Mode.Normal)
        {
            SetModeStatus("Normal", 1);
        }
        else
        {
            SetModeStatus("Normal", 2);
        }
        if (mMode == Mode.Elite)
        {
            SetModeStatus("Elite", 1);
        }
        else
        {
            SetModeStatus("Elite", 2);
        }
    }
    
    void UpdateIndicate()
    {
        // Indicator i is shown only while i is below the passed count. The one at mPageIndex shows
        // its Active sprite and hides the plain one.
        int cnt = 0;
        if (mMode == Mode.Normal)
        {
            cnt = PLAYER.GetPassedMapCnt(1);
        }
        if (mMode == Mode.Elite)
        {
            cnt = PLAYER.GetPassedMapCnt(2);
        }
        
        for (int i = 0; i < mPageIndicate.Count; i++)
        {
            if (i >= cnt)
            {
                mPageIndicate[i].gameObject.SetActive(false);
            }
            else
            {
                mPageIndicate[i].gameObject.SetActive(true);
                
                if (mPageIndex == i)
                {          
                    mSprites["Indicate" + (i+1)+"Active"].gameObject.SetActive(true);
                    mSprites["Indicate" + (i+1)].gameObject.SetActive(false);
                }
                else
                {
                    mSprites["Indicate" + (i+1)+"Active"].gameObject.SetActive(false);
                    mSprites["Indicate" + (i+1)].gameObject.SetActive(true);
                }
            }
        }
        
        // Repositioning the grid closes the gaps left by hidden indicators.
        indicateParent.GetComponent<UIGrid>().Reposition();
    }
    
    void UpdatePageBtn()
    {
        int cnt = 0;
        if (mMode == Mode.Normal)
        {
            cnt = PLAYER.GetPassedMapCnt(1);
        }
        if (mMode == Mode.Elite)
        {
            cnt = PLAYER.GetPassedMapCnt(2);
        }
        
        // The same 4-to-3 reduction as in UpdateDungeonMap keeps the arrows in step with the pages
        // actually built.
        cnt = cnt == 4 ? cnt - 1 : cnt;
        // With one page or none, both arrows hide and the index is forced to 0. For example, a
        // count of 0 first gives -1, then 0.
        if (cnt <= 1)
        {
            mPageLeft.gameObject.SetActive(false);
            mPageRight.gameObject.SetActive(false);
            if (mPageIndex >= cnt)
            {
                mPageIndex = cnt - 1; 
            }
            mPageIndex = mPageIndex >= 0 ? mPageIndex : 0;
            return;
        }
        if (mPageIndex >= cnt)
        {
            mPageIndex = cnt - 1; 
        }
        mPageIndex = mPageIndex >= 0 ? mPageIndex : 0;
        // For example, with 3 pages, index 1 shows both arrows, index 0 only the right arrow, and
        // index 2 only the left arrow.
        if (mPageIndex >= 1)
        {
            mPageLeft.gameObject.SetActive(true);
        }    
        else
        {
            mPageLeft.gameObject.SetActive(false);
        }
        if (mPageIndex < cnt-1)
        {
            mPageRight.gameObject.SetActive(true);
        }
        else
        {
            mPageRight.gameObject.SetActive(false);
        }
    }
}
