/*
 * Lists the dungeons of one mode in a centered scroll grid and shows how many entries remain for
 * that mode. Init fills the grid by reusing existing children, creating extra ones and hiding
 * leftovers, then records the shown count in mItemCnt, which OnUpdate and the arrow handlers rely
 * on. Each frame OnUpdate keeps the centered item between the second and second-last entries and
 * shows or hides the arrows to match. UpdateRestTime is also installed as PLAYER.ReflushTeamRest
 * so that other code can refresh the count label. Panel_TeamInvite assigns the same delegate, so
 * whichever panel awakes last receives those calls.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using DataProperty;
using static NET;

/// <summary>
/// Panel/保底副本界面
/// </summary>
public class Panel_TeamGuardDungeon : IPanel {

    Dictionary<string, UILabel> mLabels;
    Dictionary<string, UISprite> mSprites;
    private UIScrollView mScrollView;
    private UIGrid mGrid;
    private UICenterOnChild mCenter;
    /// <summary>
    /// Number of dungeons shown by the last Init, not the grid's child count, which can include
    /// hidden leftovers.
    /// </summary>
    private int mItemCnt;
    private int mMode;
    private bool mIsDiamondEnough;

    protected override void OnAwake() {

        UI.AddPanel<Panel_TeamGuardDungeon>(this);

        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);

        mScrollView = transform.Find("ScrollView").GetComponent<UIScrollView>();
        mGrid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
        mCenter = mGrid.GetComponent<UICenterOnChild>();

        UIEventListener.Get(mSprites["Close"].gameObject).onClick += OnCloseClick;
        UIEventListener.Get(mSprites["I"].gameObject).onClick += OnDescriptionClick;
        UIEventListener.Get(mSprites["Left"].gameObject).onClick += OnLeftClick;
        UIEventListener.Get(mSprites["Right"].gameObject).onClick += OnRightClick;

        PLAYER.ReflushTeamRest = UpdateRestTime;
    }

    protected override void OnOpen() {

        StartCoroutine(DelayCenterOn());
    }

    /// <summary>
    /// Waits until the end of the frame, then centers on the second child, the lowest index
    /// OnUpdate allows. With one item or none it does nothing.
    /// </summary>
    private IEnumerator DelayCenterOn() {
        yield return new WaitForEndOfFrame();

        if(mItemCnt > 1)
            mCenter.CenterOn(mGrid.transform.GetChild(1));
      

    }
    protected override void OnSetDepth() {

        // Keeps the scroll view's panel one depth above this panel, so NGUI draws the list over
        // it.
        mGrid.transform.parent.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 1;
    }

    protected override void OnUpdate() {
        // With fewer than 4 shown items there is nothing to scroll to, so both arrows stay hidden.
        if (mItemCnt < 4) {
            mSprites["Left"].gameObject.SetActive(false);
            mSprites["Right"].gameObject.SetActive(false);
            return;
        }

        if (mCenter.centeredObject != null) {
            
            int index = mCenter.centeredObject.GetComponent<ListItem_TeamDungeonItem>().Index;

            // Example with 5 items: an index of 0 or 1 re-centers on child 1 and hides Left, 3 or
            // 4 re-centers on child 3 and hides Right, and only index 2 shows both arrows.
            if (index <= 1) {
                mSprites["Left"].gameObject.SetActive(false);
                mCenter.CenterOn(mGrid.transform.GetChild(1));
            }
            else {
                mSprites["Left"].gameObject.SetActive(true);
            }

            if (index >= mItemCnt - 2) {
                // mItemCnt counts only the active children, so the clamp uses the number of
                // dungeons shown.
                mCenter.CenterOn(mGrid.transform.GetChild(mItemCnt - 2));
                mSprites["Right"].gameObject.SetActive(false);
            }
            else {
                mSprites["Right"].gameObject.SetActive(true);
            }
        }
    }

    public void Init(int mode) {

        mMode = mode;
        int cnt = mGrid.transform.childCount;
        int i = 0;
        // Each id in the mode's list is looked up in that mode's dungeon table. Children past the
        // current count are created, so the grid grows but never destroys children.
        for (; i < PLAYER.DungeonList[mode].List.Count; i++) {
            int id = PLAYER.DungeonList[mode].List[i];
            DungeonInfo info = PLAYER.TotalDungeonInfo[mode][id];
       
            if (i < cnt) {

                mGrid.transform.GetChild(i).gameObject.SetActive(true);
                ListItem_TeamDungeonItem item = mGrid.transform.GetChild(i).GetComponent<ListItem_TeamDungeonItem>();
                item.OnInvalidate(info, i);
            }
            else {

                ListItem_TeamDungeonItem item = UI.CreateListItem<ListItem_TeamDungeonItem>(mGrid.transform, new Vector3(0, 15, 0));
                item.OnInvalidate(info, i);
            }
            
        }

        // Continues from the first unused index and hides children left over from a longer list.
        for (; i < cnt; i++) {

            mGrid.transform.GetChild(i).gameObject.SetActive(false);
        }

        mGrid.Reposition();
        mItemCnt = PLAYER.DungeonList[mode].List.Count;

        // Refreshes the entry label for the new mode at once.
        UpdateRestTime(mode);
    }

    /// <summary>
    /// Modes 9, 10 and 11 read the first, second and third normal count currencies; mode 14 also
    /// refreshes the guard timer and reads the guard count. Any other mode leaves the label as it
    /// was. The timer refreshes run before each read.
    /// </summary>
    private void UpdateRestTime(int mode) {

        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.REFRESH_TEAM);
        Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.TeamNormalDungeonBuyFreq);

        if (mode == 9) {

            mLabels["Rest"].text = string.Format(TEXT.LABEL("RestEnterTime"), PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_1]);
        }
        else if (mode == 10) {

            mLabels["Rest"].text = string.Format(TEXT.LABEL("RestEnterTime"), PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_2]);
        }
        else if (mode == 11) {

            mLabels["Rest"].text = string.Format(TEXT.LABEL("RestEnterTime"), PLAYER.Currrencise[CurrenciesType.TeamNormalDungeonCount_3]);
        }
        else if (mode == 14) {

            Singleton<RefreshTimer>.inst.RefreshRestTime(RefreshTimer.RefreshType.TeamGuard);
            mLabels["Rest"].text = string.Format(TEXT.LABEL("RestEnterTime"), PLAYER.Currrencise[CurrenciesType.TeamGuardDungeonCount]);
        }
    }

    /// <summary>
    /// Steps one child left. Left is visible only when the index is above 1, so index - 1 is at
    /// least 1.
    /// </summary>
    private void OnLeftClick(GameObject go) {

        int index = mCenter.centeredObject.GetComponent<ListItem_TeamDungeonItem>().Index;

        mCenter.CenterOn(mGrid.transform.GetChild(index - 1));
    }

    /// <summary>
    /// Right is visible only when the index is below mItemCnt - 2, so index + 1 stays inside the
    /// range OnUpdate enforces.
    /// </summary>
    private void OnRightClick(GameObject go) {

        int index = mCenter.centeredObject.GetComponent<ListItem_TeamDungeonItem>().Index;
        mCenter.CenterOn(mGrid.transform.GetChild(index + 1));
    }

    private void OnDescriptionClick(GameObject go) {

        SOUND.PlaySound(SOUND_PATH.BtnClick6);

        Panel_Instruction panel = UI.GetPanel<Panel_Instruction>();
        string str = TEXT.LABEL("TeamDungeonInstruction");
        string str1 = TEXT.LABEL("TeamDungeonInstructionDetail");
        // The instruction panel is made visible before Init fills its two texts.
        panel.SetVisible(true, false, false);
        panel.Init(str, str1);
    }

    private void OnCloseClick(GameObject go) {
        SetVisible(false, false, false);
    }
    private void MessageBoxCallback(bool isYes) {
        if (isYes) {

            if (mIsDiamondEnough) {

                GAME_REQ.Request_BuyTeamDungeonCnt(mMode);
            }
            else {

                UI.MessageBox_YesNo(TEXT.LABEL("BuyDiamond"), "MESSAGE_PAY", "MESSAGE_NO", UI.PayBoxCallBack, SOUND_PATH.BuyFaild);
            }

        }
        
    }
}
