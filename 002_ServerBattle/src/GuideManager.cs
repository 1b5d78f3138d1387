/*
 * Runs the new-player guide as a step machine over the "Guide" data table. Start or Clear loads
 * the table, registers named UI callbacks for done, back and pass events, and groups the rows into
 * GuideInfo objects by guide_id. SetCurGuide picks the current guide and step from a saved row id.
 * After that, each Update checks the step's trigger, and GuideProcess then shows the mask,
 * effects, tip and sound as the step's time passes, and moves the target widgets under the mask
 * once they stop moving. GuideDone, GuideBack and OnSkip tear the step down and advance, go back
 * or jump to the next guide, reporting the new step through NodifyServer.
 */
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Security.Cryptography;
using DataProperty;

public class GuideCallBackWrapper
{
    public int BackStep;
    public GuideManager.GuideDoneCallBack Done;
    public GuideManager.GuideBackCallBack Back;
}
public class GuideManager : Singleton<GuideManager>
{
    public enum TriggerType
    {
        Level = 0,
        Task = 1,
        JobLevel = 2,
    }

    /// <summary>
    /// The last digit of a saved guide id: whether the raids part is over, and whether the guide
    /// was shown.
    /// </summary>
    public enum ESaveRecord
    {
        FirstNotShow = 0,
        FirstShowed = 1,
        OverNotShow = 2,
        OverShowed = 3,
    }

    public delegate void GuideDoneCallBack();
    public delegate void GuideBackCallBack(int step);
    public delegate bool GuidePassCallBack();

    /// <summary>
    /// Update does nothing until Begin is true; Clear sets it back to false.
    /// </summary>
    public bool Begin;
    public bool RaidsOver;
    public bool DungeonOver;

    public Dictionary<string, System.Action> TotalGuideStart = new Dictionary<string, System.Action>();
    /// <summary>
    /// Pass checks keyed by a listener's PassKey; a true result counts the step as passed.
    /// </summary>
    public Dictionary<string, GuidePassCallBack> TotalGuidePass = new Dictionary<string, GuidePassCallBack>();
    /// <summary>
    /// Maps a "next" event key to a wrapper held by a UI class; ListenerDestory removes GuideDone
    /// from the wrapper's Done delegate when a step ends.
    /// </summary>
    public Dictionary<string, GuideCallBackWrapper> TotalGuideDone = new Dictionary<string, GuideCallBackWrapper>();
    public Dictionary<string, GuideCallBackWrapper> TotalGuideBack = new Dictionary<string, GuideCallBackWrapper>();

    DataList mGuideList;
    /// <summary>
    /// Guides keyed by guide_id, filled by InitGuideInfo.
    /// </summary>
    Dictionary<int, GuideInfo> mTotalGuide = new Dictionary<int, GuideInfo>();
    GuideInfo mCurGuideInfo;

    public GuideInfo CurGuideInfo
    {
        get { return mCurGuideInfo; }
    }

    /// <summary>
    /// Row id of the active step, set by GuideInfo.UpdateStepInfo and by SetCurGuide when the guide
    /// is already over.
    /// </summary>
    int mGuideID = 0;

    public int CurGuideID
    {
        get { return mGuideID; }
        set { mGuideID = value; }
    }

    int mCurID;
    /// <summary>
    /// Index of each guide's first step. step_id values are used directly as list indexes, so
    /// within a guide they must run 0, 1, 2… in table order.
    /// </summary>
    int FirStepID = 0;
    /// <summary>
    /// Once true, Update stops and NodifyServer sends nothing.
    /// </summary>
    bool mIsOver = false;

    public bool IsOver
    {
        get { return mIsOver; }
    }

    #region Init
    void Start()
    {
        // A Clear that ran before Start has already built the maps.
        if (mGuideList != null) return;
        mGuideList = DataListManager.inst.GetDataList("Guide");

        InitCallBackDic();
        InitGuideInfo();
    }

    /// <summary>
    /// Uses Dictionary.Add, so the maps must be empty when this runs; Clear empties them before
    /// calling it again. Several keys share one wrapper, e.g. the Widget_Action_new list serves the
    /// charinfo, strengthen, pet, mount, camp and auto clicks.
    /// </summary>
    void InitCallBackDic()
    {
        TotalGuideDone.Add("char_click", Widget_Hud_Player.GuideDoneList);
        TotalGuideDone.Add("charinfo_click", Widget_Action_new.GuideDoneList);
        TotalGuideDone.Add("skillpreview_click", Panel_RoleInfo.GuideDoneList);
        TotalGuideDone.Add("skillupgrade_click", ListItem_SkillItem.GuideDoneList);
        TotalGuideDone.Add("strengthen_click", Widget_Action_new.GuideDoneList);
        TotalGuideDone.Add("refine_click", ListItem_EquipRefine.GuideDoneList);
        TotalGuideDone.Add("quest_click", Widget_Quest.GuideDoneList);
        TotalGuideDone.Add("pet_click", Widget_Action_new.GuideDoneList);
        TotalGuideDone.Add("mount_click", Widget_Action_new.GuideDoneList);
        TotalGuideDone.Add("petinfo_click", ListItem_Pet.GuideDoneList);
        TotalGuideDone.Add("gobattle_click", Panel_PetDetail.GuideDoneList);
        TotalGuideDone.Add("dun_click", Widget_Function.GuideDoneList);
        TotalGuideDone.Add("job_click", Widget_Function.GuideDoneList);
        TotalGuideDone.Add("jobchange_click", ListItem_JobChanging.GuideDoneList);
        TotalGuideDone.Add("jobchange_confirm", Panel_JobChangingNew.GuideDoneList);
        TotalGuideDone.Add("singledun_click", ListItem_DungeonEntry.GuideDoneList);
        TotalGuideDone.Add("singledunstage_click", ListItem_Dungeon.GuideDoneList);
        TotalGuideDone.Add("pettreasure_click", Panel_Pet.GuideDoneList);
        TotalGuideDone.Add("pettab_click", Panel_Pet.GuideDoneList);
        TotalGuideDone.Add("petpreview_click", Panel_PetPreviewNew.GuideDoneList);
        TotalGuideDone.Add("petretrun_click", Panel_PetBoxRes.GuideDoneList);
        TotalGuideDone.Add("equipstartab_click", Panel_EquipOperation.GuideDoneList);
        TotalGuideDone.Add("equipstar_click", ListItem_EquipRaiseStar.GuideDoneList);
        TotalGuideDone.Add("map_click", Panel_MiniMap.GuideDoneList);
        TotalGuideDone.Add("mapmove_click", Panel_WorldMap.GuideDoneList);
        TotalGuideDone.Add("mapmovemenu_click", Panel_WorldMap.GuideDoneList);
        TotalGuideDone.Add("petadv_click", Panel_PetDetail.GuideDoneList);
        TotalGuideDone.Add("petdevour_click", ListItem_PetItem.GuideDoneList);
        TotalGuideDone.Add("petdevourall_click", Panel_PetQuality.GuideDoneList);
        TotalGuideDone.Add("petquality_click", Panel_PetQuality.GuideDoneList);
        TotalGuideDone.Add("arena_click", Widget_Function.GuideDoneList);
        TotalGuideDone.Add("joincamp_click", Panel_CampSelect.GuideDoneList);
        TotalGuideDone.Add("camp_click", Widget_Action_new.GuideDoneList);
        TotalGuideDone.Add("camptotem_click", ListItem_CampTotem.GuideDoneList);
        TotalGuideDone.Add("campenergy_click", Panel_CampEnergy.GuideDoneList);
        TotalGuideDone.Add("petlevel_click", Panel_PetDetail.GuideDoneList);
        TotalGuideDone.Add("peteat_click", ListItem_PetLevelMaterial.GuideDoneList);
        TotalGuideDone.Add("petstar_click", Panel_PetDetail.GuideDoneList);
        TotalGuideDone.Add("wonderland_click", ListItem_DungeonEntry.GuideDoneList);
        TotalGuideDone.Add("wonderlandinfo_click", Panel_WonderLandMap.GuideDoneList);
        TotalGuideDone.Add("mountup_click", Panel_MountNew.GuideDoneList);
        TotalGuideDone.Add("dungroup_click", ListItem_DungeonEntry.GuideDoneList);
        TotalGuideDone.Add("dungroupnormal_click", ListItem_TeamDungeonEntry.GuideDoneList);
        TotalGuideDone.Add("dungroupenter_click", ListItem_TeamDungeonItem.GuideDoneList);
        TotalGuideDone.Add("questinfo_click", Widget_Quest.GuideDoneList);
        TotalGuideDone.Add("questcamp_click", Panel_QuestDetail.GuideDoneList);
        TotalGuideDone.Add("equipinlaytab_click", Panel_EquipOperation.GuideDoneList);
        TotalGuideDone.Add("equipinlay_click", ListItem_JewelDetail.GuideDoneList);
        TotalGuideDone.Add("auto_click", Widget_Action_new.GuideDoneList);
        TotalGuideDone.Add("camptab_click", Panel_Camp.GuideDoneList);

        TotalGuideBack.Add("quest_close", Widget_Quest.GuideBackList);
        TotalGuideBack.Add("job_close", Panel_JobChangingNew.GuideBackList);
        TotalGuideBack.Add("job_return", ListItem_JobChanging.GuideBackList);
        TotalGuideBack.Add("joincamp_close", Panel_CampSelect.GuideBackList);
        TotalGuideBack.Add("wonderland_close", Panel_WonderLandMap.GuideBackList);

        TotalGuidePass.Add("menu_check", CheckBottomMenuShow);
    }

    /// <summary>
    /// A row whose step_id equals FirStepID creates a new guide, and every row, that one included,
    /// is added as a step to the guide with its guide_id. So a guide's step-0 row must come before
    /// its other rows, and the rest must follow in step order.
    /// </summary>
    void InitGuideInfo()
    {
        for (int i = 0; i < mGuideList.Count; i++)
        {
            var itemInfo = mGuideList.GetByIndex(i);

            GuideInfo gInfo;
            if (itemInfo.GetInt("step_id") == FirStepID)
            {
                gInfo = new GuideInfo(
                    itemInfo.GetInt("guide_id"), itemInfo.GetString("condition"), itemInfo.GetInt("next_guide"), itemInfo);

                gInfo.CurStepIndex = FirStepID;
                // A second step-0 row with the same guide_id makes Add throw.
                mTotalGuide.Add(itemInfo.GetInt("guide_id"), gInfo);
            }

            var stepInfo = new GuideStepInfo(
                itemInfo.ID, itemInfo.GetInt("step_id"),
                itemInfo.GetString("event_key"), itemInfo.GetString("event_type"), itemInfo.GetString("key"),
                itemInfo.GetString("effect1"), itemInfo.GetFloat("delay1"), itemInfo.GetString("effect2"), itemInfo.GetFloat("delay2"),
                itemInfo.GetInt("mask") == 1, itemInfo.GetInt("restart") == 1,
                itemInfo.GetFloat("tip_delay"), itemInfo.GetString("tip"), itemInfo.GetString("operation"), itemInfo.GetString("tip_key"),
                itemInfo.GetInt("mask_mode"), itemInfo.GetFloat("operation_delay"), itemInfo.GetFloat("sound_delay"),
                itemInfo.GetString("sound"), itemInfo.GetFloat("sound_delayEnd"), itemInfo.GetString("soundEnd"), itemInfo.GetFloat("mask_delay"));

            // All steps share the guide's TriggerInfo object, so a StartType cleared in
            // CheckGuideTrigger holds for every step of that guide.
            stepInfo.SetTrigger(mTotalGuide[itemInfo.GetInt("guide_id")].Trigger);
            mTotalGuide[itemInfo.GetInt("guide_id")].AddStep(stepInfo);
        }
    }

    #endregion

    /// <summary>
    /// Order matters: CheckGuideTrigger stamps CurStep.Start when the trigger is met, and
    /// GuideStart lets GuideProcess run only once that stamp is non-zero. A current actor is needed
    /// because the trigger check reads its Level.
    /// </summary>
    void Update()
    {
        if (!Begin) return;

        if (mIsOver) return;

        if (PLAYER.CurrentActor == null || PLAYER.CurrentActorInfo == null)
            return;

        CheckGuideTrigger();
        if (!GuideStart()) return;

        GuideProcess();
    }

    /// <summary>
    /// Resets to the state after Start and rebuilds every map from the table. The callback maps are
    /// emptied first because InitCallBackDic uses Add. mCurGuideInfo stays null until SetCurGuide
    /// is called again.
    /// </summary>
    public void Clear()
    {
        TotalGuideDone.Clear();
        TotalGuideBack.Clear();
        TotalGuidePass.Clear();

        mTotalGuide.Clear();

        Begin = false;
        RaidsOver = false;
        DungeonOver = false;

        mGuideList = null;
        mCurGuideInfo = null;

        mGuideID = 0;
        mCurID = 0;
        FirStepID = 0;
        mIsOver = false;

        mGuideList = DataListManager.inst.GetDataList("Guide");

        InitCallBackDic();
        InitGuideInfo();
    }

    #region Guide
    /// <summary>
    /// Start stays 0 until a trigger check passes, and a null current guide means no guide is
    /// running.
    /// </summary>
    public bool GuideStart()
    {
        return mCurGuideInfo != null && mCurGuideInfo.CurStep.Start != 0;
    }

    /// <summary>
    /// Only a call with forLimit can clear StartType. Value 1 clears when the level and quest needs
    /// are met; value 2 also needs dungeon mode. Clearing sets it to 0 on the shared TriggerInfo,
    /// so later calls pass without forLimit. Example: LevelReq 10, StartType 2, player level 12
    /// outside a dungeon: the level check leaves result true, but StartType is still 2, so result
    /// ends false.
    /// </summary>
    public bool CheckGuideTrigger(bool forLimit = false)
    {
        if (mCurGuideInfo == null) return false;

        GuideStepInfo info = mCurGuideInfo.CurStep;

        bool result = true;

        if (info.Trigger.LevelReq != -1 && PLAYER.CurrentActor.Level < info.Trigger.LevelReq)
        {
            result = false;
        }

        if (info.Trigger.TaskReq != -1 && !QuestManager.ExistQuest(info.Trigger.TaskReq))
        {
            result = false;
        }

        if (info.Trigger.StartType != -1)
        {
            if (forLimit && info.Trigger.StartType == 1 && result != false)
            {
                info.Trigger.StartType = 0;
            }
            else if (forLimit && info.Trigger.StartType == 2 && result != false && PLAYER.IsInDungeonMode())
            {
                info.Trigger.StartType = 0;
            }
            else if (info.Trigger.StartType != 0) result = false;
        }

        // Stamps the time only once; on later frames Start is non-zero because GuideProcess keeps
        // moving it forward.
        if (result && mCurGuideInfo.CurStep.Start == 0)
        {
            mCurGuideInfo.CurStep.Start = Time.time;
        }

        return result;
    }

    /// <summary>
    /// During grows by the time since Start, and Start is then moved to now, so During totals the
    /// time since the trigger first passed. Example: Start 5.0, now 5.3, During 0 gives During 0.3
    /// and Start 5.3.
    /// </summary>
    public void GuideProcess()
    {
        GuideStepInfo info = mCurGuideInfo.CurStep;

        info.During += Time.time - info.Start;
        info.Start = Time.time;

        // Listeners are built from EventKey and EventType, which the step parses into lists.
        if (!info.EventAdded)
        {
            List<string> keys = info.ParseKeys(info.EventKey);
            List<string> types = info.ParseKeys(info.EventType);

            info.SetEventListener(keys, types);
        }

        // Once a pass check succeeds, effects and item capture stop for this step; each pass
        // listener is only checked once.
        if (!CheckGuidePass(info))
        {
            GuideDoProcess(info);

            // Target widgets are captured only for masked steps, and only after OperationDelay.
            // OperationStableTime has three phases. At 0, the items are looked up, retried each
            // frame until the lookup succeeds. Above 0 and under 0.2 seconds, the code waits on
            // the last item's position. At 0.2 or more, the items are moved under the mask once.
            if (!info.OpItemSet && info.During >= info.OperationDelay
                && mCurGuideInfo.CurStep.NeedMask)
            {
                if (info.OperationStableTime <= 0)
                {
                    bool bSuccess = false;
                    // Rows 1042, 1140 and 1056 use their own lookup methods; every other step uses
                    // SetOPItems.
                    if (info.XmlID == 1042 || info.XmlID == 1140)
                        bSuccess = info.SetOPItems_1042();
                    else if (info.XmlID == 1056)
                        bSuccess = info.SetOPItems_1056();
                    else
                        bSuccess = info.SetOPItems();

                    if (bSuccess == false) return;

                    // A non-zero value moves the step into the waiting phase on the next frame.
                    info.OperationStableTime += Time.deltaTime;
                }
                else if (info.OperationStableTime > 0 && info.OperationStableTime < 0.2f)
                {
                    if (info.OperationItem.Count > 0)
                    {
                        // (-1,-1,-1) marks StablePos as unset. Time is added only on frames where
                        // the last item is where it was last seen; a move stores the new position
                        // without resetting the time.
                        if (info.StablePos == new Vector3(-1, -1, -1))
                        {
                            info.StablePos = info.OperationItem[info.OperationItem.Count - 1].transform.position;
                        }
                        else if (info.StablePos == info.OperationItem[info.OperationItem.Count - 1].transform.position)
                        {
                            info.OperationStableTime += Time.deltaTime;
                        }
                        else
                        {
                            info.StablePos = info.OperationItem[info.OperationItem.Count - 1].transform.position;
                        }
                    }
                    else return;
                }
                else if (info.OperationStableTime >= 0.2f)
                {
                    // Set before moving the items, so this runs once per step. Passing the step
                    // records each item's old parent for RestoreParent.
                    info.OpItemSet = true;

                    MoveToMaskParent(info.OperationItem, mCurGuideInfo.CurStep);
                }

            }
        }


    }

    /// <summary>
    /// Listeners of other types are ignored. Any true pass result makes the check true, and each
    /// PassKey must exist in TotalGuidePass. A callback such as CheckBottomMenuShow may finish the
    /// step itself.
    /// </summary>
    bool CheckGuidePass(GuideStepInfo info)
    {
        bool bPass = false;

        foreach (var listener in info.Listener)
        {
            if (listener.EventType == "pass" && !listener.PassChecked)
            {
                bPass |= TotalGuidePass[listener.PassKey]();
                listener.PassChecked = true;
            }
        }

        return bPass;
    }

    /// <summary>
    /// The mask, both effects, the tip and the sound each appear once During reaches their own
    /// delay.
    /// </summary>
    void GuideDoProcess(GuideStepInfo info)
    {
        if (!info.MaskCreated && info.During >= info.MaskDelay)
        {
            ShowMask(true, info.MaskMode);
        }

        if (!string.IsNullOrEmpty(info.Effect1) && !info.Eff1Created && info.During >= info.Delay1)
        {
            // Eff1 and the tip are moved under the mask panel; Eff2 stays under the widget found
            // by Keys.
            info.Eff1 = CreateObject(info.Eff1, info.Effect1, info.Keys);
            info.Eff1Created = true;

            List<GameObject> list = new List<GameObject>();
            list.Add(info.Eff1);
            MoveToMaskParent(list);
        }

        if (!string.IsNullOrEmpty(info.Effect2) && !info.Eff2Created && info.During >= info.Delay2)
        {
            info.Eff2 = CreateObject(info.Eff2, info.Effect2, info.Keys);
            if (info.During >= info.Delay2) info.Eff2Created = true;

            // Row 1061 creates Eff2 hidden.
            if (info.XmlID == 1061)
                info.Eff2.SetActive(false);
        }

        //tip
        if (!string.IsNullOrEmpty(info.TipID) && !info.TipCreated && info.During >= info.DelayTip)
        {
            info.Tip = CreateObject(info.Tip, info.TipID, info.TipKey);
            info.TipCreated = true;

            List<GameObject> list = new List<GameObject>();
            list.Add(info.Tip);
            MoveToMaskParent(list);
        }

        //sound
        if (!string.IsNullOrEmpty(info.SoundPath) && !info.SoundCreated && info.During >= info.SoundDelay)
        {
            SOUND.PlayGuideSound(info.SoundPath);
            info.SoundCreated = true;
        }
    }

    /// <summary>
    /// Loads the prefab at effPath, instantiates it, then follows keys as a child path from the
    /// first UIRoot, e.g. keys [a, b] gives UIRoot/a/b. If a name is missing it returns null. The
    /// prefab's local position is kept across the reparent, and scale is set to 1.
    /// </summary>
    GameObject CreateObject(GameObject eff, string effPath, List<string> keys)
    {
        var realCube = Singleton<ResManager>.inst.ResLoad(effPath, typeof(GameObject)) as GameObject;
        eff = (GameObject)GameObject.Instantiate(realCube);

        Transform parent = UIRoot.list[0].transform;
        foreach (string key in keys)
        {
            parent = parent.FindChild(key);
            if (parent == null)
                return null;
        }

        Vector3 pos = eff.transform.localPosition;
        eff.transform.parent = parent;
        eff.transform.localPosition = pos;
        eff.transform.localScale = new Vector3(1, 1, 1);

        return eff;
    }

    /// <summary>
    /// Destroys the current step's effects and tip; Unity's object checks skip any that were never
    /// created.
    /// </summary>
    void ObjectDestory()
    {
        GuideStepInfo info = mCurGuideInfo.CurStep;
        if (info.Eff1)
            GameObject.Destroy(info.Eff1);

        if (info.Eff2)
            GameObject.Destroy(info.Eff2);

        if (info.Tip)
            GameObject.Destroy(info.Tip);
    }

    /// <summary>
    /// Unhooks GuideDone from each "next" listener's Done key and GuideBack from each "close"
    /// listener's Back key, so a finished step no longer reacts to those UI events.
    /// </summary>
    void ListenerDestory()
    {
        GuideStepInfo info = mCurGuideInfo.CurStep;
        foreach (EventListener event_Listener in info.Listener)
        {
            if (event_Listener.EventType == "next")
            {
                Singleton<GuideManager>.inst.TotalGuideDone[event_Listener.DoneKey].Done -= Singleton<GuideManager>.inst.GuideDone;

            }
            else if (event_Listener.EventType == "close")
            {
                Singleton<GuideManager>.inst.TotalGuideBack[event_Listener.BackKey].Back -= Singleton<GuideManager>.inst.GuideBack;
            }
        }
    }

    /// <summary>
    /// Widgets return to their saved parents before the mask is hidden. ShowMask(false) still
    /// resets the layers of CurStep's operation items, so this must run before the step changes.
    /// </summary>
    void GuideDestory()
    {
        Singleton<GuideManager>.inst.RestoreParent(mCurGuideInfo.CurStep);
        ObjectDestory();
        ListenerDestory();

        ShowMask(false);
    }

    /// <summary>
    /// The step is torn down first, because MoveNextStep replaces CurStep.
    /// </summary>
    public void GuideDone()
    {
        GuideDestory();
        MoveNextStep();
    }

    /// <summary>
    /// Waits delaytime seconds, then plays the sound; MoveNextStep uses it for a finished step's
    /// end sound.
    /// </summary>
    IEnumerator PlaySound_delay(float delaytime, string sound)
    {
        yield return new WaitForSeconds(delaytime);

        SOUND.PlayGuideSound(sound);
    }

    public void GuideBack(int steps)
    {
        GuideDestory();
        MoveBackStep(steps);
    }

    /// <summary>
    /// Pass check for "menu_check": if Widget_Action_new.showItem is set, the step is finished here
    /// and true is returned.
    /// </summary>
    public bool CheckBottomMenuShow()
    {
        if (Widget_Action_new.showItem)
        {
            GuideDone();

            return true;
        }

        return false;
    }

    /// <summary>
    /// Replaces the first operation item with the Texture_Icon child of the second
    /// ListItem_PetTreeNode found two levels above the first operation key's target. It always
    /// returns false.
    /// </summary>
    public bool GetObtainPet()
    {
        GuideStepInfo info = mCurGuideInfo.CurStep;

        GameObject target = info.SetOperationItem(info.OperationKeys[0]);
        ListItem_PetTreeNode[] list = target.transform.parent.parent.GetComponentsInChildren<ListItem_PetTreeNode>();
        if (info.OperationItem.Count == 0)
            info.OperationItem.Add(list[1].transform.FindChild("Texture_Icon").gameObject);
        else
            info.OperationItem[0] = list[1].transform.FindChild("Texture_Icon").gameObject;

        return false;
    }

    #endregion

    /// <summary>
    /// When enabling, the UI camera receives events only from the Guide layer, and the mask panel
    /// is shown at depth 30 and z -200. The current step's operation items are given the same layer
    /// as the mask (Guide when enabling, UI when disabling), so while masked only they get events.
    /// A current guide is required, because CurStep is read.
    /// </summary>
    void ShowMask(bool enable, int mode = 1)
    {
        var layer = LayerMask.NameToLayer("UI");

        if (enable)
        {
            layer = LayerMask.NameToLayer("Guide");
            // 1 << layer turns the layer index into a single-bit mask.
            UICamera.list[0].eventReceiverMask = 1 << layer;

            Panel_GuideMask GuidePanel = UI.GetPanel<Panel_GuideMask>();
            GuidePanel.SetMode(mode);
            GuidePanel.SetVisible(true, false, false);

            ZooUtil.ChangeLayersRecursively(GuidePanel.transform, layer);
            GuidePanel.GetComponent<UIPanel>().depth = 30;
            GuidePanel.transform.localPosition = new Vector3(0, 0, -200);

        }
        else
        {
            UICamera.list[0].eventReceiverMask = LayerMask.NameToLayer("Everything");
            UI.GetPanel<Panel_GuideMask>().SetVisible(false, false, false);
            UI.GetPanel<Panel_GuideMask>().transform.localPosition = new Vector3(0, 0, 0);

        }

        GuideStepInfo info = mCurGuideInfo.CurStep;
        if (info.OperationItem != null && info.OperationItem.Count > 0)
        {
            foreach (GameObject item in info.OperationItem)
            {
                if (item != null)
                {
                    ZooUtil.ChangeLayersRecursively(item.transform, layer);
                }
            }
        }

        if (enable)
        {
            // Chat panels are hidden while the mask is up.
            if (UI.IsPanelVisible<Panel_ChatAbove>())
                UI.SetVisiblePanel<Panel_ChatAbove>(false);

            if (UI.IsPanelVisible<Panel_ChatPerson>())
                UI.SetVisiblePanel<Panel_ChatPerson>(false);
        }
    }

    /// <summary>
    /// Items are moved under the mask panel, and each is turned off during the reparent. With a
    /// step given, SavedParent is rebuilt with one entry per item, nulls included, so its indexes
    /// match OperationItem for RestoreParent.
    /// </summary>
    public void MoveToMaskParent(List<GameObject> list, GuideStepInfo step = null)
    {
        Transform parent = UI.GetPanel<Panel_GuideMask>().transform;

        if (step != null) step.SavedParent.Clear();

        //disable before set or it maybe error
        for (int i = 0; i < list.Count; i++)
        {
            if (step != null) step.SavedParent.Add(list[i] == null ? null : list[i].transform.parent);
            if (list[i] == null) continue;

            list[i].gameObject.SetActive(false);
            list[i].transform.parent = parent;
            list[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Pairs OperationItem and SavedParent by index, stopping at the shorter list and skipping null
    /// entries. The saved list is then emptied, so a second call does nothing.
    /// </summary>
    public void RestoreParent(GuideStepInfo step)
    {
        List<GameObject> list = step.OperationItem;

        for (int i = 0; i < list.Count && i < step.SavedParent.Count; i++)
        {
            if (list[i] == null || step.SavedParent[i] == null) continue;

            list[i].gameObject.SetActive(false);
            list[i].transform.parent = step.SavedParent[i];
            list[i].gameObject.SetActive(true);

            list[i].transform.parent = step.SavedParent[i];
        }

        step.SavedParent.Clear();
    }

    /// <summary>
    /// id is a table row id. A missing row, or a row of a guide with no next guide while isOver is
    /// true, marks the whole guide over. Otherwise the saved step becomes current. If its
    /// BackToBegin is off, play moves on to the next guide; if on, the saved guide restarts at its
    /// first step. Either way the new step is reported.
    /// </summary>
    public void SetCurGuide(int id, bool isOver)
    {
        DataProperty.Data info = mGuideList.Get(id);

        if (info == null || (info.GetInt("next_guide") <= 0 && isOver != false))
        {
            mIsOver = true;

            if (info != null)
            {
                mGuideID = info.ID;
            }
            return;
        }

        mIsOver = false;

        GuideInfo gInfo = mTotalGuide[info.GetInt("guide_id")];
        GuideStepInfo sInfo = gInfo.GetGuideStep(info.GetInt("step_id"));
        mCurGuideInfo = gInfo;
        mCurID = gInfo.ID;
        mCurGuideInfo.CurStep = sInfo;
        mCurGuideInfo.CurStepIndex = sInfo.Index;

        if (!sInfo.BackToBegin)
        {
            MoveNextGuide();
            NodifyServer();
        }
        else
        {
            mCurGuideInfo.UpdateStepInfo(FirStepID);
            NodifyServer();
        }
    }

    /// <summary>
    /// Without BackToBegin, a back event leaves this guide for the next one. Otherwise the index
    /// steps back, floored at the first step. Example: index 3, steps 2 gives step 1; index 1,
    /// steps 3 gives step 0.
    /// </summary>
    public void MoveBackStep(int steps)
    {
        if (!mCurGuideInfo.CurStep.BackToBegin)
        {
            MoveNextGuide();
            NodifyServer();
        }
        else
        {
            mCurGuideInfo.CurStepIndex -= steps;
            if (mCurGuideInfo.CurStepIndex < 0) mCurGuideInfo.CurStepIndex = FirStepID;

            mCurGuideInfo.UpdateStepInfo(mCurGuideInfo.CurStepIndex);
            NodifyServer();
        }
    }

    /// <summary>
    /// The end sound is scheduled before CurStep changes, because its delay and path are read from
    /// the finished step. Past the last step, play moves to the next guide.
    /// </summary>
    public void MoveNextStep()
    {

        if (!string.IsNullOrEmpty(mCurGuideInfo.CurStep.SoundPathEnd))
        {
            StartCoroutine(PlaySound_delay(mCurGuideInfo.CurStep.SoundDelayEnd, mCurGuideInfo.CurStep.SoundPathEnd));
        }


        mCurGuideInfo.CurStepIndex++;

        if (mCurGuideInfo.CurStepIndex >= mCurGuideInfo.GetSetpCount())
        {
            MoveNextGuide();
            NodifyServer();
        }
        else
        {
            mCurGuideInfo.UpdateStepInfo(mCurGuideInfo.CurStepIndex);
            NodifyServer();
        }
    }

    /// <summary>
    /// A NextID of 0 or less ends the guide. The final save goes out with over true before mIsOver
    /// is set, because NodifyServer sends nothing once it is set. Otherwise the next guide starts
    /// at its first step.
    /// </summary>
    void MoveNextGuide()
    {
        if (mCurGuideInfo.NextID <= 0)
        {
            NodifyServer(true);
            mIsOver = true;
            return;
        }

        mCurID = mCurGuideInfo.NextID;
        mCurGuideInfo = mTotalGuide[mCurID];
        mCurGuideInfo.UpdateStepInfo(FirStepID);
    }

    /// <summary>
    /// Sends the current step's XmlID. The flag is true only for the final call from MoveNextGuide,
    /// on a guide with no next guide.
    /// </summary>
    void NodifyServer(bool over = false)
    {
        if (mIsOver)
            return;

        if (mCurGuideInfo != null && mCurGuideInfo.CurStep != null)
        {
            if (mCurGuideInfo.NextID <= 0 && over != false)
                NET.GAME_REQ.Request_SaveGuideStatus(mCurGuideInfo.CurStep.XmlID, true);
            else
                NET.GAME_REQ.Request_SaveGuideStatus(mCurGuideInfo.CurStep.XmlID, false);
        }
    }

    /// <summary>
    /// Skipping drops the rest of this guide and starts the next one without playing the step's end
    /// sound.
    /// </summary>
    public void OnSkip()
    {
        GuideDestory();
        MoveNextGuide();
        NodifyServer();
    }
}
