/*
 * Shows the pet tree as a child view of Panel_Mount. Init must run first: it caches the labels and
 * sprites, wires the buttons and subscribes Refresh to PetTree.refresh. Refresh then rebuilds the
 * node grid from PetTree.AllNodes, lays out the reward and bookshelf buttons, and centers the
 * grid. Every frame, Update clamps dragging, mirrors the drag state into the parent, and keeps
 * spring centering off the first and last nodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Message.Server.Game.Protocol.ZC;
using UnityEngine;
using Util;

public class Panel_PetTree : MonoBehaviour
{
    Panel_Mount parentPanel;

    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    public UIGrid petNodeGrid;

    UIPanel scrollView;

    /// <summary>
    /// Where the GetAssets button sits when the bookshelf is shown, captured in Init before any
    /// layout change.
    /// </summary>
    Vector3 GetBtnPos;
    /// <summary>
    /// When true, Refresh skips the automatic centering coroutine.
    /// </summary>
    public bool isPlayEff;

    public Action WakeMainModel;

    public Panel_PetTree()
    { }

    #region method
    public void Refresh()
    {
        // Nothing is rebuilt while the owning mount panel is hidden; the next PetTree.refresh
        // event tries again.
        if (!parentPanel.IsVisible())
            return;
        gameObject.SetActive(true);
        ClearPetNode();

        // Node numbering handed to each item starts at 1.
        int index = 1;

        foreach (KeyValuePair<int, IPetNode> node in PetTree.AllNodes)
        {
            ListItem_PetTreeNode item = UI.CreateListItem<ListItem_PetTreeNode>(petNodeGrid.transform, Vector3.zero);
            item.Init(node.Value, index++);
            // A shadow node ends the list once more than two items exist, so at most one shadow
            // node is shown after the first two entries.
            if (node.Value.IsShadow && petNodeGrid.transform.childCount > 2)
            {
                break;
            }
        }
        petNodeGrid.Reposition();


        // This subscription is added again on every Refresh call.
        PetTree.RefershCoin += RefreshCoin;

        // 领取仙草btn
        mLabels["GetAssets"].text = TEXT.LABEL("PetRewardPerDay");
        UpdateReward();

        // With the bookshelf, GetAssets returns to its saved spot; without it, GetAssets moves
        // into the bookshelf's place to fill the gap.
        if (PetTree.IsCanUseBookshelf)
        {
            mSprites["Bookshelf"].gameObject.SetActive(true);
            mLabels["Bookshelf"].text = TEXT.LABEL("PetBookShelf");
            mSprites["GetAssets"].transform.localPosition = GetBtnPos;
        }
        else
        {
            mSprites["Bookshelf"].gameObject.SetActive(false);
            mSprites["GetAssets"].transform.localPosition = mSprites["Bookshelf"].transform.localPosition;
        }

        transform.localPosition = Vector3.forward * -350f;
        
        if(!isPlayEff)
            StartCoroutine(DoGridCenter());
    } 


    public void UpdateReward()
    {
        // The button is shown only when check 25 passes for the current actor; once today's reward
        // has been taken, it turns gray and ignores clicks.
        mSprites["GetAssets"].gameObject.SetActive(Verification.Verify(25, PLAYER.CurrentActor));
        mSprites["GetAssets"].spriteName = PetTree.IsGetEveryday ? "Btn_Gray" : "Btn_Green";
        mSprites["GetAssets"].collider.enabled = !PetTree.IsGetEveryday;
        mLabels["GetAssets"].effectColor = PetTree.IsGetEveryday ? COLOR.EffColor_Gray : COLOR.EffColor_Green;
    }


    public void RefreshCoin()
    {
    }

    void Update()
    {
        // The scroll view is looked up again on each frame from the cached UIPanel.
        UIScrollView scrollView1 = scrollView.GetComponent<UIScrollView>();

        // The parent's node-drag flag is written only when it differs, so it follows isDragging
        // without redundant sets.
        if (scrollView1.isDragging)
        {
            ConstraintScrollView();

            if (!parentPanel.checkNodeDrag())
            {
                parentPanel.setNodeDrag(true);
            }
        }
        else if (parentPanel.checkNodeDrag())
        {
            parentPanel.setNodeDrag(false);
        }


        SpringPanel spring = petNodeGrid.transform.parent.GetComponent<SpringPanel>();

        // While the spring is settling, a target on either end node is moved one node inward, to
        // the second or second-to-last child. The index math assumes at least two children.
        if (spring && spring.enabled)
        {
            UICenterOnChild children = petNodeGrid.GetComponent<UICenterOnChild>();

            if (children.centeredObject == petNodeGrid.transform.GetChild(petNodeGrid.transform.childCount - 1).gameObject)
            {
                children.CenterOn(petNodeGrid.transform.GetChild(petNodeGrid.transform.childCount - 2));
            }
            else if (children.centeredObject == petNodeGrid.transform.GetChild(0).gameObject)
            {
                children.CenterOn(petNodeGrid.transform.GetChild(1));
            }
        }
    }

    /// <summary>
    /// Stops the view from scrolling left past the last visible cells. The limit is -((childCount -
    /// 3) * cellWidth + 80); with 6 children and cellWidth 100 that is -(300 + 80) = -380. The
    /// panel position and the clip offset are set to opposite values, so the content and its
    /// clipping window stay aligned. Returns true when it clamped.
    /// </summary>
    bool ConstraintScrollView()
    {
        float petNodeScrollMin = -((petNodeGrid.transform.childCount - 3) * petNodeGrid.cellWidth + 80f);

        if (scrollView.transform.localPosition.x < petNodeScrollMin)
        {
            Vector3 transPos = scrollView.transform.localPosition;
            transPos.x = petNodeScrollMin;
            scrollView.transform.localPosition = transPos;

            Vector2 clipPos = scrollView.clipOffset;
            clipPos.x = -petNodeScrollMin;
            scrollView.clipOffset = clipPos;

            return true;
        }
        return false;
    }

    IEnumerator DoGridCenter()
    {
        petNodeGrid.Reposition();
        // Waits until the end of the frame so the repositioned layout is in place before
        // centering.
        yield return new WaitForEndOfFrame();

        if (petNodeGrid.transform.childCount > 1)
        {
            UICenterOnChild _COC = petNodeGrid.GetComponent<UICenterOnChild>();
            // Opens on the second-to-last node, matching the inward redirect done in Update.
            _COC.CenterOn(petNodeGrid.transform.GetChild(petNodeGrid.transform.childCount - 2));
        }
    }

    void ClearPetNode()
    {
        while (petNodeGrid.transform.childCount > 0)
        {
            // DestroyImmediate lowers childCount at once; a deferred destroy would leave the child
            // in place and keep the loop spinning.
            UnityEngine.Object.DestroyImmediate(petNodeGrid.transform.GetChild(0).gameObject);
        }
    }

    public void Init(Panel_Mount parentPanel)
    {
        this.parentPanel = parentPanel;
        // The object is switched on briefly so UI.GetUIElement can collect its widgets, then
        // switched off until Refresh shows it.
        gameObject.SetActive(true);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        gameObject.SetActive(false);


        UIEventListener.Get(mSprites["Bookshelf"].gameObject).onClick = OnBookshelfBtnClick;
        UIEventListener.Get(mSprites["GetAssets"].gameObject).onClick = OnGetAssetsBtnClick;
        UIEventListener.Get(mSprites["Help"].gameObject).onClick = OnHelpBtnClick;
        UIEventListener.Get(mSprites["ClosePetTree"].gameObject).onClick = OnCloseBtnClick;

        // 初始化滚动窗口参数
        scrollView = petNodeGrid.transform.parent.GetComponent<UIPanel>();
        // Must be read before Refresh moves the button.
        GetBtnPos = mSprites["GetAssets"].transform.localPosition;

        // 事件监听
        PetTree.refresh += Refresh;
    }

    void OnBookshelfBtnClick(GameObject go)
    {
        var BookShelfPanel = UI.GetPanel<Panel_PetTreeChildren>();
        BookShelfPanel.OpenBookshelf(PLAYER.AbilityBooks);
    }

    void OnGetAssetsBtnClick(GameObject go)
    {
        PetTree.GetSomethingEveryDay(OnGetAssets);
    }

    void OnHelpBtnClick(GameObject go)
    {
        var petTreeChildPanel = UI.GetPanel<Panel_PetTreeChildren>();
        petTreeChildPanel.OpenDescription(TEXT.LABEL(PetTree.HelpTitle), TEXT.MESSAGE(PetTree.Help));
    }

    void OnCloseBtnClick(GameObject go)
    {
        gameObject.SetActive(false);
        // WakeMainModel is optional; the parent is refreshed after the tree is hidden.
        if (WakeMainModel != null)
        {
            WakeMainModel();
        }
        parentPanel.Refresh();
    }

    /// <summary>
    /// Server reply to the daily claim. It opens the rewards panel with the returned list, then
    /// restyles the button like UpdateReward does, without changing its visibility.
    /// </summary>
    void OnGetAssets(PKS_ZC_PetResourcesList msg)
    {
        var getAssetsPanel = UI.GetPanel<Panel_PetRewards>();
        getAssetsPanel.SetVisible(true);
        SOUND.PlaySound("Sound/system/button_click_skill_up_ok");
        getAssetsPanel.Init(msg.ResourcesList);
        
        // btn 状态变化
        mSprites["GetAssets"].spriteName = PetTree.IsGetEveryday ? "Btn_Gray" : "Btn_Green";
        mSprites["GetAssets"].collider.enabled = !PetTree.IsGetEveryday;
        mLabels["GetAssets"].effectColor = PetTree.IsGetEveryday ? COLOR.EffColor_Gray : COLOR.EffColor_Green;
    }

    #endregion
}
