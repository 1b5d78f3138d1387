/*
 * Drives the collapsible quest list in the side menu. OnInit caches the hierarchy, wires the three
 * buttons and builds the list, and OnInvalidate rebuilds it after refreshing the kill list. The
 * quest group and button group slide between x 0 and -350, with the buttons' colliders off during
 * each slide and back on when it ends. PLAYER.hideQuestPanel records whether the list is hidden
 * (1) or shown (0), and curBtn records whether the quest view or the team view owns the toggle.
 * Panel_PlayerInfoSimple shows and hides the team view itself. The static guide wrappers are
 * called when a quest is opened or the list is toggled.
 */
using System.Collections.Generic;
using DataProperty;
using UnityEngine;

public class Widget_Quest : MonoBehaviour
{
    Vector2 quest_position = new Vector2(130f, -270f);

    Transform m_group;
    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;

    Transform _background1;
    Transform _background2;

    Transform menuGroup;
    Transform questGroup;
    Transform btnGroup;

    GameObject openQuestBtn;
    GameObject openTeamBtn;
    GameObject tweenBtn;
    GameObject curBtn;

    float originX;//将原始X值缓存
    float iphoneXsideLeft;
    float iphoneXsideRight;

    Vector3 pos;
    Transform grid;
    Transform arrow;

    Panel_PlayerInfoSimple playerPanel;
    UIScrollView scrollView;

    public Widget_Quest() { }


    /// <summary>
    /// Awake applies the current orientation, but SetPanelPos does nothing until UpdateOriginPosX
    /// has recorded originX. OnInit later sets both insets back to zero.
    /// </summary>
    private void Awake()
    {
        OnIPhoneXMask(PhoneNativeUtil.GetDeviceOrientation());
        CustomEventSystem.EventManager.AddListener("OnIPhoneXMask", OnIPhoneXMask);
    }
    
    public void OnInit()
    {
        menuGroup = this.transform.Find("menuGroup");
        questGroup = transform.Find("menuGroup/questGroup");
        btnGroup = transform.Find("menuGroup/btnGroup");
        grid = questGroup.FindChild("ScrollView/Grid");
        scrollView = questGroup.FindChild("ScrollView").GetComponent<UIScrollView>();
        arrow = questGroup.FindChild("Arrow");

        tweenBtn = transform.FindChild("tweenclose").gameObject;
        openQuestBtn = btnGroup.Find("openQuest").gameObject;
        openTeamBtn = btnGroup.Find("openTeam").gameObject;

        UIEventListener.Get(tweenBtn).onClick += OnTweenCloseBtnClick;
        UIEventListener.Get(openQuestBtn).onClick += ShowQuestClick;
        UIEventListener.Get(openTeamBtn).onClick += ShowTeamClick;

        PLAYER.UpdateKillMonsterList();
        InitItems();
        openTeamBtn.SetActive(false);
        playerPanel = UI.GetPanel<Panel_PlayerInfoSimple>();
        iphoneXsideLeft =0;
        iphoneXsideRight = 0;
    }

    /// <summary>
    /// Zero marks an unrecorded origin, so the first nonzero x is kept; an origin of exactly 0 is
    /// read again on each call.
    /// </summary>
    public void UpdateOriginPosX()
    {
        if (originX == 0)
        {
            originX = transform.localPosition.x;
        }

    }


    /// <summary>
    /// The event payload must be a boxed int, or the cast throws.
    /// </summary>
    private void OnIPhoneXMask(object type)
    {
        if ((int)type == 1)//左横屏
        {
            iphoneXsideLeft = UIAdapterUtil.adapterLeftSize.x;
            iphoneXsideRight = 0;
        }
        else
        {
            iphoneXsideRight = UIAdapterUtil.adapterRightSize.x;
            iphoneXsideLeft = 0;
        }
        SetPanelPos();
    }

    private void SetPanelPos()
    {
        if (originX == 0)
            return;
        // Only the left inset moves the panel; the right inset is stored but not added.
        float posX = originX + iphoneXsideLeft;

        transform.localPosition = new Vector3(posX, transform.localPosition.y, 0);

    }

    void InitItems()
    {
        // DestroyImmediate removes each child at once, so childCount drops and the loop ends; a
        // deferred Destroy would leave the count unchanged inside this loop.
        while (grid.childCount > 0)
        {
            DestroyImmediate(grid.GetChild(0).gameObject);
        }

        int cnt = 0;//任务计数

        // Hidden quests and activity quests are skipped, so cnt counts only the items actually
        // created.
        foreach (KeyValuePair<int, Quest> kvp in QuestManager.questDic)
        {
            if (!kvp.Value.CanShow)
            {
                continue;
            }

            if (kvp.Value.IsActivityType)
            {
                continue;
            }

            cnt++;

            var node = UI.CreateObjectItem<Widget_QuestItem>(grid);
            node.OnInit(kvp.Value);

            UIEventListener.Get(node.gameObject).onClick += OnQuestClick;
        }

        string strInfo = QuestManager.GetLevelLimitTips();
        if (!string.IsNullOrEmpty(strInfo))
        {
            // The level-limit tip is created beside the grid rather than inside it, so the
            // clearing loop above does not remove it. It is added only while the grid's parent has
            // fewer than two children and fewer than three quests are listed.
            if (grid.parent.childCount < 2 && cnt<3)
            {
                Widget_QuestItem node = UI.CreateObjectItem<Widget_QuestItem>(grid.parent);
                node.OnInit(strInfo, QuestManager.LimitIcon);
                // With one quest the tip slides from x -270 to 0 at y -60; otherwise it slides at
                // y -72. Both slides take 0.2 seconds.
                if (cnt==1)
                {
                    node.transform.localPosition = new Vector3(-270, -60, 0);
                    TweenPosition.Begin(node.gameObject, 0.2f, new Vector3(0, -60, 0));
                }
                else
                {
                    node.transform.localPosition = new Vector3(-270, -72, 0);
                    TweenPosition.Begin(node.gameObject, 0.2f, new Vector3(0, -72, 0));
                }
            }
        }

        grid.GetComponent<UIGrid>().Reposition();
        // Scrolling stays off unless more than two quests are listed, as set below.
        scrollView.enabled = false;

        if (PLAYER.questRemoveFlag)
        {
            // After a quest removal, the clip offset and scroll position go back to their start,
            // and the flag is cleared so this runs only once.
            ResetSV();
            PLAYER.questRemoveFlag = false;
        }
        
        // Background heights are 90 for one quest or none and 170 for two. More than two gives 220
        // with the arrow and scrolling on, and the tip beside the grid is closed through
        // DestroyGuide.
        if (cnt == 1)
        {
            questGroup.Find("Sprite_QuestBg").GetComponent<UISprite>().height = 90;
            arrow.gameObject.SetActive(false);

        }
        else if (cnt == 2)
        {
            questGroup.Find("Sprite_QuestBg").GetComponent<UISprite>().height = 170;
            arrow.gameObject.SetActive(false);
        }
        else if (cnt > 2)
        {
            questGroup.Find("Sprite_QuestBg").GetComponent<UISprite>().height = 220;
            arrow.gameObject.SetActive(true);
            scrollView.enabled = true;
            DestroyGuide();
        }
        else
        {
            questGroup.Find("Sprite_QuestBg").GetComponent<UISprite>().height = 90;
            arrow.gameObject.SetActive(false);
        }

    }

    void ResetSV()
    {
        grid.parent.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        grid.parent.localPosition = Vector3.up * -29.7f;
    }

    public void DestroyGuide()
    {
        // Reads the second child of the grid's parent, where the tip from InitItems sits when that
        // parent has exactly two children; GuideIcon reads the same slot.
        if (grid.parent.childCount == 2)
        {
            grid.parent.GetChild(1).GetComponent<Widget_QuestItem>().DetroyClose();
        }
    }

    void OnDestroy()
    {
        CustomEventSystem.EventManager.RemoveListener("OnIPhoneXMask", OnIPhoneXMask);
    }

    /// <summary>
    /// 获取引导页面中的任务的UI
    /// </summary>
    public string GuideIcon()
    {
        if (grid.parent.childCount == 2)
        {
            return grid.parent.GetChild(1).GetComponent<Widget_QuestItem>().m_icon;
        }
        return string.Empty;
    }

    public void OnInvalidate()
    {
        PLAYER.UpdateKillMonsterList();

        InitItems();
    }

    public void SetRed(bool enable)
    {
        UISprite sprite = openQuestBtn.transform.FindChild("RedDot").GetComponent<UISprite>();
        sprite.enabled = enable;
    }

    bool WrapGateOpen()
    {
        // Any one failing check closes the gate: player level below the level column, a task
        // column at or above the current main quest ID, or job level below the joblevel column of
        // row 47 in Limit.
        DataProperty.Data csv = DataProperty.DataListManager.inst.GetData("Limit", 47);
        bool flag = true;

        if (csv.GetInt("level") > PLAYER.CurrentActorInfo.level)
        {
            flag = false;
        }
        if (csv.GetInt("task") >= QuestManager.curMainQuest.ID)
        {
            flag = false;
        }
        DataProperty.Data jobCsv = DataProperty.DataListManager.inst.GetData("Job", PLAYER.CurrentActorInfo.jobID);
        if (csv.GetInt("joblevel") > jobCsv.GetInt("Level"))
        {
            flag = false;
        }

        return flag;
    }

    void CheckWrapGate()
    {
        if (WrapGateOpen())
        {
            EnableWrapGate(true);
        }
        else
        {
            EnableWrapGate(false);
        }
    }

    void EnableWrapGate(bool enable)
    {
        mSprites["mainwrapgate"].gameObject.SetActive(enable);
        mSprites["otherwrapgate"].gameObject.SetActive(enable);
    }

    bool CheckNeedTransform(Message.Server.Game.Protocol.ZC.PKS_ZC_QUEST pks)
    {
        // A transform is needed for completed quests and for open quests whose first progress type
        // is KILL or TRIGGER.
        bool need = false;
        if (pks.is_complete)
        {
            need = true;
        }
        else
        {
            DataProperty.Data csv = DataProperty.DataListManager.inst.GetData("Quest", pks.quest_id);
            if (csv.GetString("prog_type1") == "KILL")
            {
                need = true;
            }
            else if (csv.GetString("prog_type1") == "TRIGGER")
            {
                need = true;
            }
        }
        return need;
    }

    public void EnableTeam(bool hideQuest = true)
    {
        // The team button is always shown and the team always initialised. With hideQuest, the
        // team view takes the toggle and the quest list slides out while the buttons slide in.
        openTeamBtn.SetActive(true);

        if (hideQuest)
        {
            curBtn = openTeamBtn;

            ShowBtnGroup();
            Hide();

        }

        playerPanel.InitTeam();
    }

    public void DisableTeam()
    {
        // Reverses EnableTeam: hides the team button, brings the quest list and buttons back and
        // resets the team view.
        openTeamBtn.SetActive(false);

        Show();
        ShowBtnGroup();
        playerPanel.RestTeam();
    }

    void Show()
    {
        // Show claims the toggle for the quest view, while Hide leaves curBtn to its caller.
        curBtn = openQuestBtn;

        PLAYER.hideQuestPanel = 0;

        // Colliders stay off until TweenFinish runs at the end of the slide, so a second click
        // cannot start a competing tween.
        DisableBtnCollider();
        TweenPosition tp;
        tp = TweenPosition.Begin(questGroup.gameObject, 0.3f, new Vector2(0f, 0f));
        tp.AddOnFinished(new EventDelegate(TweenFinish));
    }

    void Hide()
    {
        PLAYER.hideQuestPanel = 1;

        DisableBtnCollider();
        TweenPosition tp;

        tp = TweenPosition.Begin(questGroup.gameObject, 0.3f, new Vector2(-350f, 0f));
        tp.AddOnFinished(new EventDelegate(TweenFinish));
    }

    void ShowTeamClick(GameObject go)
    {
        curBtn = openTeamBtn;
        Hide();
        playerPanel.ShowTeam();
    }

    void ShowQuestClick(GameObject go)
    {
        // When the team view or a hidden list is up, the click only brings the list back.
        // Otherwise it reports a finished guide step and opens the quest detail panel.
        if (playerPanel.IsTeamVisible() || PLAYER.hideQuestPanel == 1)
        {
            Show();
            playerPanel.HideTeam();
        }
        else
        {
            if (GuideDoneList.Done != null)
                GuideDoneList.Done();

            Panel_QuestDetail ui = UI.GetPanel<Panel_QuestDetail>();
            ui.SetVisible(true, false, false);
            ui.Invalidate();
        }

    }

    void DisableBtnCollider()
    {
        tweenBtn.collider.enabled = false;
        openQuestBtn.collider.enabled = false;
        openTeamBtn.collider.enabled = false;
    }

    void TweenFinish()
    { 
        tweenBtn.collider.enabled = true;
        openQuestBtn.collider.enabled = true;
        openTeamBtn.collider.enabled = true;
    }

    void ShowBtnGroup()
    {
        TweenPosition.Begin(btnGroup.gameObject, 0.3f, new Vector2(0f, 0f));
    }

    void HideBtnGroup()
    {
        TweenPosition.Begin(btnGroup.gameObject, 0.3f, new Vector2(-350f, 0f));
    }



    static public GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();
    static public GuideCallBackWrapper GuideBackList = new GuideCallBackWrapper();

    // 隐藏页面按钮
    protected void OnTweenCloseBtnClick(GameObject go)
    {
        // In team mode the toggle shows or hides the team view together with the button group.
        // Otherwise it flips the quest list based on hideQuestPanel, swaps the sprite and reports
        // the step to the guide.
        if (curBtn == openTeamBtn)
        {
            if (Widget_Team.IsVisible)
            {
                HideBtnGroup();
                playerPanel.HideTeam();
            }
            else
            {
                ShowBtnGroup();
                playerPanel.ShowTeam();
            }
        }
        else
        {
            if (PLAYER.hideQuestPanel == 0)
            {
                HideBtnGroup();
                Hide();
                tweenBtn.GetComponent<UISprite>().spriteName = "quest_btn_01_hide";
            }
            else
            {
                ShowBtnGroup();
                Show();
                tweenBtn.GetComponent<UISprite>().spriteName = "quest_btn_01_on";
            }
            if (GuideBackList.Back != null)
                GuideBackList.Back(GuideBackList.BackStep);
        }
    }

    // 任务项目按钮
    protected void OnQuestClick(GameObject go)
    {
        Widget_QuestItem item = go.GetComponent<Widget_QuestItem>() as Widget_QuestItem;
        SOUND.PlaySound(SOUND_PATH.BtnClick6);
        // The clicked quest becomes current before the camp-build check, so it is set even when
        // that branch returns early.
        PLAYER.curQuestInfo = item.quest;

        // A pressed, unfinished camp-build quest opens its panel instead and clears its Pressed
        // flag. In that case the clicked quest is not marked pressed and the guide is not told.
        if (QuestManager.campBuildQuest != null && QuestManager.campBuildQuest.Pressed && !QuestManager.campBuildQuest.IsComplete)
        {
            var panel1 = UI.GetPanel<Panel_CampBuild>();

            panel1.SetVisible(true, false, false);

            QuestManager.campBuildQuest.Pressed = false;

            return;
        } 


        PLAYER.curQuestInfo.Pressed = true;


        if (GuideDoneList.Done != null)
            GuideDoneList.Done();
    }

    bool IsMonsterInDungeon(int id)
    {
        bool isInDungeon = false;
        // Any positive id counts as in the dungeon; zero and negative ids do not.
        if (id > 0)
        {
            isInDungeon = true;
        }
        return isInDungeon;
    }

    void CheckHide()
    {
        if (PLAYER.hideQuestPanel == 1)
        {
            m_group.FindChild("tweenclose").GetComponent<UISprite>().spriteName = "quest_btn_01_off";
        }
        else
        {
            m_group.FindChild("tweenclose").GetComponent<UISprite>().spriteName = "quest_btn_01_on";
        }
    }
}
