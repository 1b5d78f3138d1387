/*
 * Manages the in-battle skill bar, which holds up to three equipped skill icons and a lock/attack
 * button. Each invalidate rebuilds the icons when the unlocked count changes, refreshes them from
 * the equipped skills, and picks the button sprite depending on whether the map is a town. Every
 * frame it advances the button's long-press timer, ticks icon cooldowns and runs the button
 * cooldown. A click queues an attack message and switches the actor to attack. Icons are added to
 * both mESkillSlots and PLAYER.mESkillSlots, so the two lists hold the same objects.
 */
using System.Collections.Generic;
using Util;
using UnityEngine;

public class Panel_SkillSlot : IPanel
{

    /// <summary>
    /// Stays -1 until the first UpdateSkillSlotCnt. The per-slot loops use it as their bound.
    /// </summary>
    int mUnlockSlotCnt = -1;

    enum STATE
    {
        NPC,
        MONSTER,
    }

    UISprite mLockBtn;

    STATE mCurState = STATE.NPC;

    float mCDTime = 0.0f;
    /// <summary>
    /// Counts up from 0 while mBeginCD is set and resets to 0 when it reaches mCDTime.
    /// </summary>
    float mRestTime = 0.0f;
    bool mBeginCD = false;

    float mSearchTime = 0.0f;
    bool needFind = false;
    /// <summary>
    /// Only while this and needFind are both set does UpdateSearch look for an NPC.
    /// </summary>
    public bool Finding = false;

    Transform mEquipSlotRoot;
    private List<ListItem_SkillIcon> mESkillSlots;
    bool mIsVisible = false;
    public bool mIsEventoryMode = false;

    string mAtlasName = "SkillIcon_HuoFaS";

    //longpress judge

    float mPressTime = 0.0f;
    bool mCheckBeign = false;
    /// <summary>
    /// Seconds the button must be held before the press counts as a long press.
    /// </summary>
    float mThresHoladTime = 0.2f;

    public bool LockBtn_IsOnCD
    {
        // True while the cooldown timer is part way, past a small epsilon.
        get { return mRestTime > 0.0001f; }
    }

    public List<ListItem_SkillIcon> ESkillSlots
    {
        get { return mESkillSlots; }
    }

    override protected void OnAwake()
    {
        UI.AddPanel<Panel_SkillSlot>(this);
        SetShowPosition_Right();
        mIsVisible = false;

        mESkillSlots = new List<ListItem_SkillIcon>();
        mEquipSlotRoot = transform.FindChild("EquipSlotRoot");
        // Cleared so the shared list matches the new, empty local list.
        PLAYER.mESkillSlots.Clear();

        mLockBtn = transform.FindChild("Sprite_LockBtn").GetComponent<UISprite>();
        // These handlers are assigned with =, not +=, so any earlier handlers on the button are
        // replaced.
        UIEventListener.Get(transform.Find("Sprite_LockBtn").gameObject).onClick = OnBtnClick;
        UIEventListener.Get(transform.Find("Sprite_LockBtn").gameObject).onPress = OnBtnPress;

        mCDTime = DataProperty.DataListManager.inst.GetData("GameConfig", "LockBtnCD").GetFloat("time");
        mSearchTime = DataProperty.DataListManager.inst.GetData("GameConfig", "SearchMonster").GetFloat("time");
    }

    override protected void OnOpen()
    {
        Invalidate();
    }

    void ClearEquipSlot()
    {
        foreach (var item in mESkillSlots)
        {
            Destroy(item.gameObject);
        }
        mESkillSlots.Clear();
        PLAYER.mESkillSlots.Clear();
    }

    /// <summary>
    /// Rebuilds the icons only when the unlocked count differs from the number of children under
    /// the root. The icons sit at x -30 with y 80, -20 and -120 for slots 0 to 2.
    /// </summary>
    void UpdateSkillSlotCnt()
    {
        mUnlockSlotCnt = GetUnLockedSkillSlotCnt();
        if (mUnlockSlotCnt == mEquipSlotRoot.childCount)
            return;

        ClearEquipSlot();
        for (int i = 0; i < mUnlockSlotCnt; ++i)
        {
            Vector2 pos = new Vector2();
            switch (i)
            {
                case 0:
                    pos = new Vector2(-30.0f, 80.0f);
                    break;
                case 1:
                    pos = new Vector2(-30.0f, -20.0f);
                    break;
                case 2:
                    pos = new Vector2(-30.0f, -120.0f);
                    break;
            }
            ListItem_SkillIcon icon = UI.CreateListSkill<ListItem_SkillIcon>(mEquipSlotRoot, pos, SelectSkillIcon);

            icon.Init();
            mESkillSlots.Add(icon);
            PLAYER.mESkillSlots.Add(icon);
        }
    }

    override protected void OnInvalidate()
    {
        UpdateSkillSlotCnt();
        for (int i = 0; i < mUnlockSlotCnt; ++i)
        {
            Share.SkillInfo info = PLAYER.GetEquippedSkill(i);

            // Every slot takes its atlas from the basic skill in slot 0.
            mESkillSlots[i].SkillAtlasName = PLAYER.GetBasicSkillInfoBySlot(0).AtlasName;
            mESkillSlots[i].OnInvalidate(info, i, mIsEventoryMode);
        }
        UpdateState();
    }

    override protected void OnUpdate()
    {
        float t = Time.deltaTime;

        CheckAttackLongPress();

        // Only icons flagged as on cooldown get the frame time.
        for (int i = 0; i < mUnlockSlotCnt; ++i)
        {
            if (mESkillSlots[i].IsOnCD)
                mESkillSlots[i].Process(t);
        }

        UpdateCD();
    }

    /// <summary>
    /// Once the hold reaches the threshold, it sets the long-press flag, switches to attack if not
    /// already attacking, and stops checking. Releasing the button clears the flag in OnBtnPress.
    /// </summary>
    void CheckAttackLongPress()
    {
        if (mCheckBeign)
        {
            mPressTime += Time.deltaTime;
            if (mPressTime >= mThresHoladTime)
            {
                PLAYER.CurrentActorInfo.AttackInfo.IsLongPressed = true;
                if (PLAYER.CurrentActor.State != CharacterState.ATTACK)
                {
                    ChangeToAttack();
                }
                mCheckBeign = false;
            }
        }
    }

    void UpdateCD()
    {
        if (mBeginCD)
        {
            mRestTime += Time.deltaTime;
            if (mRestTime >= mCDTime)
            {
                mRestTime = 0.0f;
                mBeginCD = false;
            }
        }
    }

    /// <summary>
    /// Runs only while Finding and needFind are both set, and only searches in the NPC state.
    /// </summary>
    void UpdateSearch()
    {
        if (!Finding)
            return;

        if (!needFind)
            return;

        if (mCurState == STATE.NPC)
        {
            SearchNPC();
        }
    }

    void SearchNPC()
    {
        if (PLAYER.CurrentActor == null)
            return;

        // Looks within a radius of 20 of the player. NPCs that trigger a warp are skipped and
        // produce the nearby message.
        Actor nearestNPC = Singleton<CharacterManager>.inst.GetNearestNPCInRange(PLAYER.CurrentActor.Pos, 20.0f);
        if (nearestNPC != null && 
            !nearestNPC.isTriggerWarp)
        {
            NET.GAME_REQ.Request_Trigger(nearestNPC.Info.id);

            PLAYER.CurrentActor.SetTarget(nearestNPC.Info);
            // Cleared after a successful trigger so the search stops.
            needFind = false;
        }
        else
        {
            UI.MessageLine("NO_N_NEARBY");
        }
    }

    /// <summary>
    /// Checks from the highest count down, so it returns the largest of 3, 2 or 1 that passes
    /// Verify, or 0 if none pass.
    /// </summary>
    int GetUnLockedSkillSlotCnt()
    {
        int cnt = 0;
        if (Util.Verification.Verify(3, PLAYER.CurrentActor))
            cnt = 3;
        else if (Util.Verification.Verify(2, PLAYER.CurrentActor))
            cnt = 2;
        else if (Util.Verification.Verify(1, PLAYER.CurrentActor))
            cnt = 1;

        return cnt;
    }

    public void UpdateState()
    {
        // With no basic skills, the atlas from the last known state is kept.
        if (PLAYER.GetBasicSkillsCnt() > 0)
        {
            mAtlasName = PLAYER.GetBasicSkillInfoBySlot(0).AtlasName;
        }

        // Towns show the NPC button sprite, and any other map shows the monster sprite.
        if (Singleton<MapManager>.inst.IsTown())
        {
            mCurState = STATE.NPC;
            UI.UpdateItemIconSprite(mLockBtn, mAtlasName, "skillslot_btn_npc");
        }
        else
        {
            mCurState = STATE.MONSTER;
            UI.UpdateItemIconSprite(mLockBtn, mAtlasName, "skillslot_btn_monster");
        }
    }

    void OnBtnPress(GameObject obj, bool press)
    {
        if (press)
        {
            mPressTime = 0.0f;
            mCheckBeign = true;
        }
        else
        {
            mPressTime = 0.0f;
            mCheckBeign = false;
            PLAYER.CurrentActorInfo.AttackInfo.IsLongPressed = false;
        }
    }

    void OnBtnClick(GameObject obj)
    {
        // Clicks are ignored until the current hit has finished.
        if (!PLAYER.CurrentActor.IsHitFinish)
            return;

        PLAYER.CurrentActor.isSkillStand = true;

        NET.GAME_REQ.StopSendMoveMsg();

        // The shared attack queue is filled under a lock on the queue itself.
        lock (PLAYER.LocalAtkQueue)
        {
            PLAYER.AtkMsg msg = new PLAYER.AtkMsg();
            PLAYER.LocalAtkQueue.Enqueue(msg);
        }

        // The actor is not pushed into attack if it is already attacking, charging or using a
        // skill.
        if (PLAYER.CurrentActor.State != CharacterState.ATTACK && PLAYER.CurrentActor.State != CharacterState.CHARGE && PLAYER.CurrentActor.State != CharacterState.SKILL)
        {
            ChangeToAttack();
        }
    }

    void ChangeToAttack()
    {
        PLAYER.ChangeToAttackNext(-1);
    }

    void SelectSkillIcon(GameObject go)
    {
        ListItem_SkillIcon item = go.GetComponent<ListItem_SkillIcon>();
        if (item != null)
        {

        }
    }

    /// <summary>
    /// Marks every equipped slot whose skill matches. For a combo skill, both component basic
    /// skills receive the same LastTime, so they share the cooldown start.
    /// </summary>
    public void SetEquipSlotSkillIsCooltime(int skillid)
    {
        for (int i = 0; i < mUnlockSlotCnt; ++i)
        {
            Share.SkillInfo info = PLAYER.GetEquippedSkill(i);
            if (info != null && info.skillID == skillid)
            {
                mESkillSlots[i].IsOnCD = true;
                mESkillSlots[i].SetPressStatus(false);
                mESkillSlots[i].SkillInfo.LastTime = System.DateTime.Now;
                if (Share.SkillInfo.IsComboSkill(mESkillSlots[i].SkillInfo.skillID))
                {
                    int basicId;
                    int basicId2;
                    Share.SkillInfo.GetBasicIDsFromComboSkillID(mESkillSlots[i].SkillInfo.skillID, out basicId, out basicId2);
                    PLAYER.GetBasicSkillInfoBySkillID(basicId).LastTime = mESkillSlots[i].SkillInfo.LastTime;
                    PLAYER.GetBasicSkillInfoBySkillID(basicId2).LastTime = mESkillSlots[i].SkillInfo.LastTime;
                }
            }
        }
    }

    void OnCleanClick(GameObject go)
    {
        // Sends the empty skill to slots 1 through 3 and then shows the waiting indicator until
        // the server replies.
        NET.GAME_REQ.Request_EquipSkillSlot(1, PLAYER.GetEmptySkillID());
        NET.GAME_REQ.Request_EquipSkillSlot(2, PLAYER.GetEmptySkillID());
        NET.GAME_REQ.Request_EquipSkillSlot(3, PLAYER.GetEmptySkillID());
        UI.Wait(true);
    }

    public bool GetCleanBtnVisable()
    {
        return mIsVisible;
    }

    /// <summary>
    /// Matches icons by EquippedSlotID rather than by list index, and applies the lock to every
    /// match.
    /// </summary>
    public void LockSkillIcon(int slot, bool enable)
    {
        foreach (var item in mESkillSlots)
        {
            if (item.EquippedSlotID == slot)
            {
                item.Lock(enable);
            }
        }
    }
    /// <summary>
    /// Returns the lock state of the first icon with that slot ID, or false when no icon matches.
    /// </summary>
    public bool GetIconLock(int slot)
    {
        foreach (var item in mESkillSlots)
        {
            if (item.EquippedSlotID == slot)
            {
                return item.GetLockStatus();
            }
        }

        return false;
    }

}
