/*
 * Lets the player change job when the current job's conditions are met, in one of two layouts: a
 * pick among four follow-on jobs, or a promotion view that shows the stat gains and a promote
 * button. OnOpen reads the current job's "Standard" field into condition strings, and Invalidate
 * then checks each one. The checks tint the condition rows and set mConditionPassed, which picks
 * the look of the job icons or the state of the promote button. Clicking a job icon opens
 * Panel_JobPreview for that job. Clicking a failed condition runs its entry from the job's "Guide"
 * list. Init(actor) must run before the panel is invalidated, because the level check and the icon
 * lookup read mActor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public class Panel_JobChangingSystem : IPanel
{
    /// <summary>
    /// Chooses which half OnInvalidate shows: ChangeJob shows the JobsSelect group, Promote shows
    /// the Property group.
    /// </summary>
    public enum Mode
    {
        ChangeJob,
        Promote,
    }
    /// <summary>
    /// Raw condition strings from the job's "Standard" field, each of the form "type:param:value",
    /// e.g. "1:0:30". A string's position in this list is also its row number minus one.
    /// </summary>
    List<string> mConditionOri = new List<string>();
    public int OffsetX = 188;
    public int OffsetY;
    public int LevelRequire = 15;
    public int MoneyRequire = 10000;
    public int BtnOffsetX = 50;
    /// <summary>
    /// Read only in OnInvalidate, so a change takes effect on the next Invalidate.
    /// </summary>
    public Mode FunctionMode;
    /// <summary>
    /// The green and dark backgrounds are shared by the condition rows (SetConditionStatus) and the
    /// large job-icon frames (EnableJobIcon).
    /// </summary>
    const string mConditionPassBG = "bg_big_green";
    const string mConditionOffBG = "bg_dark";
    private Dictionary<string, UILabel> mLabels;
    private Dictionary<string, UISprite> mSprites;
    /// <summary>
    /// True only when every shown condition passed on the last CheckCanChangeJob. It is passed to
    /// the job preview and decides the promote button state.
    /// </summary>
    private bool mConditionPassed;
    /// <summary>
    /// Label colour for a met condition. notcolor below is for an unmet one and has about half
    /// alpha (128/255).
    /// </summary>
    private Color okcolor = new Color(168f / 255, 231f / 255, 134f / 255, 1f);
    private Color notcolor = new Color(231f / 255, 217f / 255, 199f / 255, 128f / 255);
    /// <summary>
    /// Set by Init. Condition1 reads the level from it and GetJobName reads the sex from it, while
    /// the other checks read PLAYER.
    /// </summary>
    private Actor mActor;

    /// <summary>
    /// Scratch result of the JobCharacter lookups; each GetDestJobIndexByBtnID or GetJobName call
    /// overwrites it.
    /// </summary>
    private DataProperty.Data mJobCharacterData;
    /// <summary>
    /// Current job row captured in OnOpen; OnConditionClick reads its "Guide" list, so a click only
    /// works after OnOpen.
    /// </summary>
    private DataProperty.Data mJobInfo;

    private Transform mLeftJob;
    private Transform mMidJob;
    private Transform mRightJob;
    private Transform mRightJob2;

    private UITexture mTexLeft;
    private UITexture mTexMid;
    private UITexture mTexRight;
    private UITexture mTexRight2;

   
    private Transform mJobSelect;
    private Transform mProperty;

    /// <summary>
    /// Shared across instances; its Done callback, if set, runs after every job icon click.
    /// </summary>
    public static GuideCallBackWrapper GuideDoneList = new GuideCallBackWrapper();
    public static GuideCallBackWrapper GuideBackList = new GuideCallBackWrapper();

    /// <summary>
    /// Registers the panel and caches its labels and sprites in dictionaries. The rest of the class
    /// indexes them by names such as "Condition1" or "LeftBg", so those child names must exist. The
    /// four job slots sit under JobsSelect.
    /// </summary>
    protected override void OnAwake()
    {
        UI.AddPanel<Panel_JobChangingSystem>(this);
        mLabels = UI.GetUIElement<UILabel>(transform);
        mSprites = UI.GetUIElement<UISprite>(transform);
        mProperty = transform.FindChild("Property");
        mJobSelect = transform.FindChild("JobsSelect");
        mLeftJob = mJobSelect.FindChild("JobLeft");
        mMidJob = mJobSelect.FindChild("JobMid");
        mRightJob = mJobSelect.FindChild("JobRight");
        mRightJob2 = mJobSelect.FindChild("JobRight2");

        mTexLeft = mLeftJob.FindChild("Texture_JobLeft").GetComponent<UITexture>();
        mTexMid = mMidJob.FindChild("Texture_JobMiddle").GetComponent<UITexture>();
        mTexRight = mRightJob.FindChild("Texture_JobRight").GetComponent<UITexture>();
        mTexRight2 = mRightJob2.FindChild("Texture_JobRight2").GetComponent<UITexture>();

        // Promote sends the request, the four job textures share OnClickJob, and close goes to
        // OnClickClose. Condition rows get their click handler later, in SetConditionStatus.
        UIEventListener.Get(mSprites["ButtonPromote"].gameObject).onClick += OnSendJobPromote;
        UIEventListener.Get(mTexMid.gameObject).onClick += OnClickJob;
        UIEventListener.Get(mTexRight.gameObject).onClick += OnClickJob;
        UIEventListener.Get(mTexRight2.gameObject).onClick += OnClickJob;
        UIEventListener.Get(mTexLeft.gameObject).onClick += OnClickJob;
        UIEventListener.Get(transform.FindChild("Sprite_ButtonClose").gameObject).onClick += OnClickClose;
    }

    /// <summary>
    /// Shows or hides the two highlight sprites of one slot, named pos + "Kuang" and pos +
    /// "Direction", e.g. "Right2Kuang".
    /// </summary>
    private void SetSelectionEnable(string pos, bool enable)
    {
        mSprites[pos + "Kuang"].enabled = enable;
        mSprites[pos + "Direction"].enabled = enable;
    }

    /// <summary>
    /// Finds which of the four textures was clicked by comparing instance ids. It then highlights
    /// only that slot and sets the preview's job from the matching NextJob entry. The preview index
    /// comes from looking up the slot's label text in the JobCharacter table.
    /// </summary>
    private void OnClickJob(GameObject go)
    {
        int index = 0;
        int goId = go.GetInstanceID();

        // Slot order Left, Middle, Right, Right2 maps to NextJob entries 0 to 3, the same order
        // UpdateJobChangeInfo fills the labels in.
        int[] ids = GetPossibleJobIDs();

        Panel_JobPreview jobPanel = UI.GetPanel<Panel_JobPreview>();

        if (goId == mTexLeft.gameObject.GetInstanceID())
        {
            jobPanel.SelectedJobID = ids[0];
            index = GetDestJobIndexByBtnID(mLabels["JobLeft"].text);
            SetSelectionEnable("Left", true);
            SetSelectionEnable("Middle", false);
            SetSelectionEnable("Right", false);
            SetSelectionEnable("Right2", false);
        }
        else if (goId == mTexMid.gameObject.GetInstanceID())
        {
            jobPanel.SelectedJobID = ids[1];
            index = GetDestJobIndexByBtnID(mLabels["JobMiddle"].text);
            SetSelectionEnable("Left", false);
            SetSelectionEnable("Middle", true);
            SetSelectionEnable("Right", false);
            SetSelectionEnable("Right2", false);
        }
        else if (goId == mTexRight.gameObject.GetInstanceID())
        {
            jobPanel.SelectedJobID = ids[2];
            index = GetDestJobIndexByBtnID(mLabels["JobRight"].text);
            SetSelectionEnable("Left", false);
            SetSelectionEnable("Middle", false);
            SetSelectionEnable("Right", true);
            SetSelectionEnable("Right2", false);
        }
        else if (goId == mTexRight2.gameObject.GetInstanceID())
        {
            jobPanel.SelectedJobID = ids[3];
            index = GetDestJobIndexByBtnID(mLabels["JobRight2"].text);
            SetSelectionEnable("Left", false);
            SetSelectionEnable("Middle", false);
            SetSelectionEnable("Right", false);
            SetSelectionEnable("Right2", true);
        }

        // If the preview is already open, it is closed first and reopened by a coroutine after
        // 0.26 s. The coroutine takes mActor, index and mConditionPassed as they are at click
        // time.
        if (jobPanel.IsVisible())
        {
            jobPanel.Close_go();
            StartCoroutine(PrePanelOpent_wait(0.26f, mActor, index, mConditionPassed));
        }
        else
        {
            jobPanel.Init(mActor, index, mConditionPassed);
            jobPanel.SetVisible(true, false, false);
            jobPanel.Invalidate();
        }

		// Fires after the preview has been opened or queued to reopen.
		if (Panel_JobChangingSystem.GuideDoneList.Done != null)
		{
			Panel_JobChangingSystem.GuideDoneList.Done.Invoke();
		}
    }

    /// <summary>
    /// Waits delay seconds, then fetches the preview panel again and runs the same Init, SetVisible
    /// and Invalidate steps as the direct path in OnClickJob.
    /// </summary>
    IEnumerator PrePanelOpent_wait(float delay, Actor actor, int index, bool canChangeJob)
    {
        yield return new WaitForSeconds(delay);
        Panel_JobPreview jobPanel = UI.GetPanel<Panel_JobPreview>();

        jobPanel.Init(actor, index, canChangeJob);
        jobPanel.SetVisible(true, false, false);
        jobPanel.Invalidate();
    }

    /// <summary>
    /// The key is the label's display text (a job name), so the label text must match a
    /// JobCharacter entry; the row's ID is returned.
    /// </summary>
    private int GetDestJobIndexByBtnID(string text)
    {
        mJobCharacterData = DataProperty.DataListManager.inst.GetData("JobCharacter", text);
        return mJobCharacterData.ID;
    }

    /// <summary>
    /// Builds the Job table key for a face icon: the JobCharacter row's JobName, with "2" appended
    /// when the actor's sex is 2.
    /// </summary>
    private string GetJobName(string text)
    {
        mJobCharacterData = DataProperty.DataListManager.inst.GetData("JobCharacter", text);

        // Only sex value 2 gets the suffix; any other value uses the plain name.
        string genderPost = mActor.GetPlayerSex() != 2 ? string.Empty : "2";
        return mJobCharacterData.GetString("JobName") + genderPost;
    }

    /// <summary>
    /// With the preview open, the first close only closes the preview; a second close then closes
    /// the character info panel.
    /// </summary>
    private void OnClickClose(GameObject go)
    {
        if (UI.GetPanel<Panel_JobPreview>().IsVisible())
        {
            UI.GetPanel<Panel_JobPreview>().Close_go();
        }
        else
        {
            Panel_CharacterInfo panel = UI.GetPanel<Panel_CharacterInfo>();
            panel.SetPanelClose();
        }
    }

    /// <summary>
    /// In promote mode, NextJob is read as a single id here, unlike the '|' list GetPossibleJobIDs
    /// splits.
    /// </summary>
    void OnSendJobPromote(GameObject go)
    {
        int nextId = PLAYER.CurrentActor.jobData.GetInt("NextJob");
        DataProperty.Data dt = DataProperty.DataListManager.inst.GetData("Job", nextId);
        // The request carries the target job's Name, not its id, plus the player's sex. The
        // character info panel is closed right after, without waiting for a reply.
        NET.GAME_REQ.Request_ChangeJob(dt.Name,PLAYER.CurrentActor.GetPlayerSex() );

        UI.GetPanel<Panel_CharacterInfo>().SetPanelClose();
    }

    /// <summary>
    /// Order matters: the conditions must be loaded from the current job before Invalidate
    /// evaluates them.
    /// </summary>
    protected override void OnOpen()
    {
        UI.ClosePopupAll();
        mJobInfo = PLAYER.CurrentActor.jobData;
        // An empty "Standard" still gives one empty string, and int.Parse on it would throw in
        // CheckCanChangeJob.
        SetConditions(mJobInfo.GetString("Standard").Split('|'));
        Invalidate();
    }

    /// <summary>
    /// Replaces the list contents rather than appending, so reopening the panel does not pile up
    /// old conditions.
    /// </summary>
    void SetConditions(string[] cons)
    {
        mConditionOri.Clear();

        foreach (string con in cons)
        {
            mConditionOri.Add(con);
        }
    }

    /// <summary>
    /// UpdateRequire runs first in both modes, because the icon and button updates read the
    /// mConditionPassed it sets.
    /// </summary>
    protected override void OnInvalidate()
    {
        UpdateRequire();
        if (FunctionMode == Mode.ChangeJob)
        {
            mJobSelect.gameObject.SetActive(true);
            mProperty.gameObject.SetActive(false);
            UpdateJobIcon();
        }
        else
        {
            mJobSelect.gameObject.SetActive(false);
            mProperty.gameObject.SetActive(true);
            UpdateProperty();
        }
    }

    /// <summary>
    /// The promote button is green, enabled and clickable only when all conditions passed.
    /// Otherwise it is grey, with its collider off, so OnSendJobPromote cannot fire.
    /// </summary>
    void UpdateProperty()
    {
        mSprites["AboveTitle"].spriteName = "promote_conditon";
        mSprites["BottomTitle"].spriteName = "promote_reward";

        if (mConditionPassed)
        {
            mSprites["ButtonPromote"].spriteName = "btn_green";
            mLabels["BtnPromote"].text = TEXT.LABEL("JobPromote");
            mSprites["ButtonPromote"].transform.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            mSprites["ButtonPromote"].spriteName = "btn_gray";
            mLabels["BtnPromote"].text = TEXT.LABEL("JobPromoteError");
            mSprites["ButtonPromote"].transform.GetComponent<BoxCollider>().enabled = false;
        }

        UpdatePropChanged();
    }

    /// <summary>
    /// Fills at most three PropName/PropVal rows with the properties that rise from the current job
    /// to the next one.
    /// </summary>
    void UpdatePropChanged()
    {
        // NatureORM rows 1 to 20 are scanned in that order, so the first three rising properties
        // in table order win.
        int maxCountInJobDataList = 20;
        int maxCountToShow = 3;

        int currentJob = PLAYER.CurrentActor.jobData.ID;
        int nextJob = DataProperty.DataListManager.inst.GetData("Job", currentJob).GetInt("NextJob");
        DataProperty.Data nextJobData = DataProperty.DataListManager.inst.GetData("Job", nextJob);
        DataProperty.DataList natureDataList = DataProperty.DataListManager.inst.GetDataList("NatureORM");

        int activeLabelIndex = 1;

        // The NatureORM row's Name is the column key read from both job rows.
        for (int i = 1; i <= maxCountInJobDataList; i++)
        {
            string propName = natureDataList.Get(i).Name;
            float currentProp = PLAYER.CurrentActor.jobData.GetFloat(propName);
            float nextProp = nextJobData.GetFloat(propName);

            // Properties that stay equal or fall are skipped; only gains are shown.
            if (nextProp > currentProp)
            {
                mLabels["PropName" + activeLabelIndex].transform.parent.gameObject.SetActive(true);
                mLabels["PropName" + activeLabelIndex].text = natureDataList.Get(i).GetString("NameCN") + ":";
                // Shows the current value and the gain, e.g. current 120 and next 150 give "120 +
                // 30".
                mLabels["PropVal" + activeLabelIndex].text = string.Format("{0} + {1}", currentProp, (nextProp - currentProp));

                activeLabelIndex++;
                // Returns at once once the third row is filled; the hiding loop below has nothing
                // to do in that case.
                if (activeLabelIndex > maxCountToShow)
                {
                    return;
                }
            }
        }

        // Hides the parents of unused rows. With one gain found, activeLabelIndex is 2, so rows 2
        // and 3 are hidden.
        for (int i = activeLabelIndex; i <= maxCountToShow; i++)
        {
            mLabels["PropName" + i].transform.parent.gameObject.SetActive(false);
        }
    }



    /// <summary>
    /// Copies the result of CheckCanChangeJob into mConditionPassed; that call also repaints every
    /// condition row.
    /// </summary>
    void UpdateRequire()
    {
        bool b = CheckCanChangeJob();

        if (b)
            mConditionPassed = true;
        else
            mConditionPassed = false;
    }

    /// <summary>
    /// Walks one row per child of the "Condition" node. Rows with a condition are shown, checked
    /// and tinted; the rest are hidden. With no conditions the result is true.
    /// </summary>
    private bool CheckCanChangeJob()
    {
        bool checkPassed = true;

        // The number of rows comes from the scene, not from the condition count; conditions beyond
        // the row count are never checked.
        int childCount = transform.FindChild("Condition").childCount;

        for (int i = 0; i < childCount; i++)
        {
            if (i < mConditionOri.Count)
            {
                // The first ':' field picks the check; the ConditionN methods read fields 1 and 2
                // themselves.
                int conditionIndex = int.Parse(mConditionOri[i].Split(':')[0]);
                int showIndex = (i + 1);
                mSprites["Condition" + showIndex].gameObject.SetActive(true);
                bool isPass = true;
                // A type outside 1 to 6 keeps isPass true, so it shows as met and does not block.
                switch (conditionIndex)
                {
                    case 1: isPass = Condition1(i, showIndex); break;
                    case 2: isPass = Condition2(i, showIndex); break;
                    case 3: isPass = Condition3(i, showIndex); break;
                    case 4: isPass = Condition4(i, showIndex); break;
                    case 5: isPass = Condition5(i, showIndex); break;
                    case 6: isPass = Condition6(i, showIndex); break;
                }
                if (isPass)
                {
                    SetConditionStatus(showIndex, true);
                }
                else
                {
                    SetConditionStatus(showIndex, false);
                }
                // isPass is computed before the &&, so every row is still checked and repainted
                // after a failure.
                checkPassed = checkPassed && isPass;
            }
            else
            {
                // Row names are 1-based, so slot i maps to "Condition" + (i + 1).
                mSprites["Condition" + (i + 1)].gameObject.SetActive(false);
            }
        }

        return checkPassed;
    }

    /// <summary>
    /// Takes only the last character of the name as a digit, e.g. "Condition3" gives 3. This works
    /// for rows 1 to 9 only, and a name ending in a non-digit throws.
    /// </summary>
    int GetConditionIndex(string name)
    {
        int res = -1;
        res = int.Parse(name.Substring(name.Length - 1, 1));
        return res;
    }

    /// <summary>
    /// Runs the row's "Guide" entry, matched by position: row 2 uses the second '|' entry. Type 3
    /// hides this panel, the character info and property detail panels, then opens the panel type
    /// given. Type 4 shows a message by text id.
    /// </summary>
    void OnConditionClick(GameObject go)
    {
        int index = GetConditionIndex(go.name);
        string[] func = mJobInfo.GetString("Guide").Split('|');
        // Returns silently when the guide list has fewer entries than the row number.
        if (func.Length < index)
            return;

        string tmp = func[index - 1];
        string[] strs = tmp.Split(':');
        int cmd = int.Parse(strs[0]);
        // Other command values do nothing.
        if (cmd == 3)
        {
            int panelType = int.Parse(strs[1]);
            UI.GetPanel<Panel_CharacterInfo>().SetVisible(false, false, false);
            UI.GetPanel<Panel_PropertyDetail>().SetVisible(false, false, false);
            SetVisible(false, false, false);
            PLAYER.OpenPanel(panelType);
        }
        else if (cmd == 4)
        {
            Panel_Message panel = UI.GetPanel<Panel_Message>();
            string id = strs[1];
            panel.Init(TEXT.MESSAGE(id));
            panel.SetVisible(true, false, false);
        }
    }

    /// <summary>
    /// A met row gets the green background and status icon, and its collider and click handler are
    /// removed. An unmet row gets the dark background, and its collider and OnConditionClick are
    /// turned on.
    /// </summary>
    void SetConditionStatus(int showIndex, bool enable)
    {
        if (enable)
        {
            mLabels["Condition" + showIndex].color = okcolor;
            mSprites["Condition" + showIndex].spriteName = mConditionPassBG;
            mSprites["Status" + showIndex].enabled = true;
            mSprites["Condition" + showIndex].GetComponent<BoxCollider>().enabled = false;
            // Assigning rather than adding keeps at most one handler, however often the panel is
            // invalidated.
            UIEventListener.Get(mSprites["Condition" + showIndex].gameObject).onClick = null;

        }
        else
        {
            mLabels["Condition" + showIndex].color = notcolor;
            mSprites["Condition" + showIndex].spriteName = mConditionOffBG;
            mSprites["Status" + showIndex].enabled = false;
            mSprites["Condition" + showIndex].GetComponent<BoxCollider>().enabled = true;
            UIEventListener.Get(mSprites["Condition" + showIndex].gameObject).onClick = OnConditionClick;
        }
    }

    #region - Judge Condition -
    // 主角等级
    private bool Condition1(int conditionIndex, int showIndex)
    {
        // Compares the player level with field 2; field 2 is also the value shown in the
        // "Condition1" message.
        bool res = false;

        // Each Split re-parses the same string; a string with fewer than three ':' fields throws
        // here.
        int value = int.Parse(mConditionOri[conditionIndex].Split(':')[2]);
        int lvl = int.Parse(mConditionOri[conditionIndex].Split(':')[1]);
        int data = int.Parse(mConditionOri[conditionIndex].Split(':')[0]);
        mLabels["Condition" + showIndex].text = string.Format(TEXT.MESSAGE("Condition" + data), value);
        // The level is read from mActor, so Init must have been called; e.g. "1:0:30" passes at
        // level 30 or above.
        if (mActor.Info.level >= value)
        {
            res = true;
        }
        else
        {
            res = false;
        }

        return res;
    }

    // 角色声望
    private bool Condition2(int conditionIndex, int showIndex)
    {
        mSprites["Condition" + showIndex].gameObject.SetActive(true);
        bool res = false;

        int value = int.Parse(mConditionOri[conditionIndex].Split(':')[2]);
        int lvl = int.Parse(mConditionOri[conditionIndex].Split(':')[1]);
        int data = int.Parse(mConditionOri[conditionIndex].Split(':')[0]);
        mLabels["Condition" + showIndex].text = string.Format(TEXT.MESSAGE("Condition" + data), value);

        // Prestige is read from the PLAYER currency table and needs at least field 2.
        if (PLAYER.Currrencise[CurrenciesType.Prestige] >= value)
        {
            res = true;
        }
        else
        {
            res = false;
        }

        return res;
    }

    // 符卡收集
    private bool Condition3(int conditionIndex, int showIndex)
    {
        mSprites["Condition" + showIndex].gameObject.SetActive(true);
        bool res = false;

        int num = int.Parse(mConditionOri[conditionIndex].Split(':')[2]);
        int grade = int.Parse(mConditionOri[conditionIndex].Split(':')[1]);
        int data = int.Parse(mConditionOri[conditionIndex].Split(':')[0]);
        // Field 1 is the minimum quality and field 2 the card count; the message shows the grade
        // name and the count.
        mLabels["Condition" + showIndex].text = string.Format(TEXT.MESSAGE("Condition" + data), getGrade(grade), num);

        int count = 0;

        //装备中的卡
        IMonsterCard_ItemInfo[] eqiup = MonsterCardControl.equipedList;
        // Equipped slots can be null and are skipped. Bag cards are then counted too, so a card in
        // each place counts twice toward num.
        for (int i = 0; i < eqiup.Length; i++)
        {
            if (eqiup[i] != null &&
                eqiup[i].MyQuality >= grade)
            {
                count++;
            }
        }

        //背包中的卡 
        foreach (IMonsterCard_ItemInfo item in MonsterCardControl.monsterCardDic.Values)
        {
            if (item.MyQuality >= grade)
            {
                count++;
            }
        }

        if (count >= num)
        {
            res = true;
        }
        else
        {
            res = false;
        }

        return res;
    }

    /// <summary>
    /// Maps quality grades 0 to 4 to a one-character name. Any other grade gives null, which
    /// string.Format prints as empty text.
    /// </summary>
    private string getGrade(int num)
    {
        switch (num)
        {
            case 0: return "白";
            case 1: return "绿";
            case 2: return "蓝";
            case 3: return "紫";
            case 4: return "金";
        }
        return null;
    }

    // 技能熟练度
    private bool Condition4(int conditionIndex, int showIndex)
    {
        mSprites["Condition" + showIndex].gameObject.SetActive(true);
        bool res = false;

        // Field 1 is the skill level and field 2 how many basic skills must reach it, e.g. "4:5:3"
        // needs three skills at level 5 or higher.
        int num = int.Parse(mConditionOri[conditionIndex].Split(':')[2]);
        int lvl = int.Parse(mConditionOri[conditionIndex].Split(':')[1]);
        int data = int.Parse(mConditionOri[conditionIndex].Split(':')[0]);
        mLabels["Condition" + showIndex].text = string.Format(TEXT.MESSAGE("Condition" + data), lvl, num);

        int count = 0;

        Dictionary<int, Share.SkillInfo> basickSkill = PLAYER.GetBasickSkills();
        foreach (KeyValuePair<int, Share.SkillInfo> item in basickSkill)
        {
            // Null skill entries are skipped; only skills at or above lvl count.
            if (item.Value != null && item.Value.Level >= lvl)
            {
                count++;
            }
        }

        if (count >= num)
        {
            res = true;
        }
        else
        {
            res = false;
        }

        return res;
    }

    // 经强化的式神
    private bool Condition5(int conditionIndex, int showIndex)
    {
        mSprites["Condition" + showIndex].gameObject.SetActive(true);
        bool res = false;

        int num = int.Parse(mConditionOri[conditionIndex].Split(':')[2]);
        int quality = int.Parse(mConditionOri[conditionIndex].Split(':')[1]);
        int data = int.Parse(mConditionOri[conditionIndex].Split(':')[0]);
        mLabels["Condition" + showIndex].text = string.Format(TEXT.MESSAGE("Condition" + data), num);

        // Passes when the best pet quality is at least field 2. Field 1 is parsed but not
        // compared. With no pets, -999 remains and the check fails for any normal threshold.
        int maxQuality = -999;

        List<Share.PetInfo> petlist = PLAYER.m_petInfo_list;

        foreach (Share.PetInfo item in petlist)
        {
            if (maxQuality < item.Quality)
            {
                maxQuality = item.Quality;
            }
        }

        if (maxQuality >= num)
        {
            res = true;
        }
        else
        {
            res = false;
        }

        return res;
    }

    // 神装收集
    private bool Condition6(int conditionIndex, int showIndex)
    {

        mSprites["Condition" + showIndex].gameObject.SetActive(true);
        bool res = false;

        int count = int.Parse(mConditionOri[conditionIndex].Split(':')[2]);
        int quality = int.Parse(mConditionOri[conditionIndex].Split(':')[1]);
        int data = int.Parse(mConditionOri[conditionIndex].Split(':')[0]);
        mLabels["Condition" + showIndex].text = string.Format(TEXT.MESSAGE("Condition" + data), quality, count);

        int current = 0;
        // Looks at equipment slots 0 to 5 and counts cards of at least the field 1 quality; field
        // 2 is the number needed.
        for (int i = 0; i < 6; i++)
        {
            // A slot value of 0 means empty. Other values are keys into invenInvisible, whose
            // entry must be non-null to count.
            if (PLAYER.equipSlots[i] != 0 && PLAYER.invenInvisible[PLAYER.equipSlots[i]] != null)
            {
                Share.CardInfo cardInfo = PLAYER.invenInvisible[PLAYER.equipSlots[i]];

                if (cardInfo.Quality >= quality)
                {
                    current++;
                }
            }
        }

        if (current >= count)
        {
            res = true;
        }
        else
        {
            res = false;
        }

        return res;
    }
    #endregion

    /// <summary>
    /// Sets the titles for the job-selection layout, then redraws the four icons in the passed or
    /// failed style.
    /// </summary>
    private void UpdateJobIcon()
    {
        mSprites["AboveTitle"].spriteName = "job_condition";
        mSprites["BottomTitle"].spriteName = "job_selection";
        EnableJobIcon(mConditionPassed);
    }

    /// <summary>
    /// Picks the green or dark large frame, the green or plain small title background, and the name
    /// colour. It applies them to all four slots, then refreshes the names and faces with that
    /// colour.
    /// </summary>
    private void EnableJobIcon(bool enable)
    {
        Color nameLabelColor = new Color();

        string bigRectSpriteName = mConditionPassBG;
        string smallRectSpriteName = "bg_small_green";

        if (!enable)
        {
            bigRectSpriteName = mConditionOffBG;
            smallRectSpriteName = "bg_small";
        }

        if (enable)
        {
            nameLabelColor = new Color(242f / 255, 1f, 212f / 255);
            mSprites["LeftBg"].spriteName = bigRectSpriteName;
            mSprites["MiddleBg"].spriteName = bigRectSpriteName;
            mSprites["RightBg"].spriteName = bigRectSpriteName;
            mSprites["Right2Bg"].spriteName = bigRectSpriteName;

            mSprites["LeftTitleBG"].spriteName = smallRectSpriteName;
            mSprites["MiddleTitleBG"].spriteName = smallRectSpriteName;
            mSprites["RightTitleBG"].spriteName = smallRectSpriteName;
            mSprites["Right2TitleBG"].spriteName = smallRectSpriteName;
        }
        else
        {
            nameLabelColor = new Color(237f / 255, 211f / 255, 199f / 255, 1f);
            mSprites["LeftBg"].spriteName = bigRectSpriteName;
            mSprites["MiddleBg"].spriteName = bigRectSpriteName;
            mSprites["RightBg"].spriteName = bigRectSpriteName;
            mSprites["Right2Bg"].spriteName = bigRectSpriteName;

            mSprites["LeftTitleBG"].spriteName = smallRectSpriteName;
            mSprites["MiddleTitleBG"].spriteName = smallRectSpriteName;
            mSprites["RightTitleBG"].spriteName = smallRectSpriteName;
            mSprites["Right2TitleBG"].spriteName = smallRectSpriteName;
        }

        UpdateJobChangeInfo(nameLabelColor);
    }

    /// <summary>
    /// Splits NextJob on '|' into ints. OnClickJob indexes the result 0 to 3, so each slot needs an
    /// entry.
    /// </summary>
    private int[] GetPossibleJobIDs()
    {
        string IdList = PLAYER.CurrentActor.jobData.GetString("NextJob");

        string[] IdListStr = IdList.Split('|');

        int[] ids = new int[IdListStr.Length];

        for (int i = 0; i < ids.Length; i++)
        {
            ids[i] = int.Parse(IdListStr[i]);
        }

        return ids;
    }

    /// <summary>
    /// Loads each NextJob id's JobName and writes it into the four slot labels, left to right. It
    /// clears every highlight, so no slot stays selected after a redraw.
    /// </summary>
    private void UpdateJobChangeInfo(Color col)
    {
        string IdList = PLAYER.CurrentActor.jobData.GetString("NextJob");

        string[] IdListStr = IdList.Split('|');

        int[] ids = new int[IdListStr.Length];

        string[] jobNames = new string[IdListStr.Length];

        for (int i = 0; i < ids.Length; i++)
        {
            ids[i] = int.Parse(IdListStr[i]);

            DataProperty.Data jobData = DataProperty.DataListManager.inst.GetData("Job", ids[i]);

            jobNames[i] = jobData.GetString("JobName");
        }

        // Reads indexes 0 to 3, so NextJob must list at least four ids in this mode.
        SetJobIcon(mLabels["JobLeft"], col, jobNames[0], mTexLeft);
        SetJobIcon(mLabels["JobMiddle"], col, jobNames[1], mTexMid);
        SetJobIcon(mLabels["JobRight"], col, jobNames[2], mTexRight);
        SetJobIcon(mLabels["JobRight2"], col, jobNames[3], mTexRight2);

        SetSelectionEnable("Left", false);
        SetSelectionEnable("Middle", false);
        SetSelectionEnable("Right", false);
        SetSelectionEnable("Right2", false);
    }

    /// <summary>
    /// The label text set here is read back at once to find the face icon, and later by OnClickJob
    /// to find the preview index.
    /// </summary>
    void SetJobIcon(UILabel label, Color color, string labelText, UITexture sprite)
    {
        label.color = color;
        label.text = labelText;
        SetFaceIcon(sprite, GetJobName(label.text));
    }

    /// <summary>
    /// Loads the face from "UI/Texture/Job/face_" plus the Job row's Icon and Gender. The key is
    /// the job name string from GetJobName, not a number.
    /// </summary>
    private void SetFaceIcon(UITexture sprite, string jobID)
    {
        // The row is looked up twice, once per field; both lookups use the same key.
        sprite.mainTexture = Singleton<ResManager>.inst.ResLoad("UI/Texture/Job/face_"
            + DataProperty.DataListManager.inst.GetData("Job", jobID).GetString("Icon")
            + "_" + DataProperty.DataListManager.inst.GetData("Job", jobID).GetString("Gender"), typeof(Texture)) as Texture;
    }

    /// <summary>
    /// Only stores the actor. It must run before the panel is invalidated, because Condition1 and
    /// GetJobName dereference mActor.
    /// </summary>
    public void Init(Actor actor)
    {
        mActor = actor;
    }
}
