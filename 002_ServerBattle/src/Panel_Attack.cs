/*
 * Drives the battle action bar: the basic attack button, the equipped skill slots, a medicine
 * button and an immune button. OnInvalidate fills the slots from the player's basic skills and
 * shows the immune button only when the mount grants immunity. OnUpdate runs the long-press check
 * and advances slot cooldowns. A tap or a long press on the attack button queues an attack or
 * switches to attacking. The medicine and immune buttons both request the slot-5 skill and run
 * their own cooldown widgets.
 */
using System;
using Util;
using Message.Server.Game.Protocol.ZC;
using static NET;
using UnityEngine;
using DataProperty;
using Share;

public class Panel_Attack : IPanel
{
    private ListItem_AttackItem[] mESkillSlots;
    private UISprite mAttackBtn;
    private UI_Medicine mHP;
    private UI_Immune mImmune;
    private UISprite mImmuneCD;
    private bool mCheckBeign = false;
    /// <summary>
    /// Seconds the attack button must be held before the press counts as a long press.
    /// </summary>
    private float mThresHoladTime = 0.2f;
    private float mPressTime;
    /// <summary>
    /// Seconds after the last combo reset after which a tap restarts the combo from its first
    /// attack.
    /// </summary>
    private float mRecoverDelta = 2.0f;
    /// <summary>
    /// Time of the last combo reset, not of every tap. It changes only when the combo restarts.
    /// </summary>
    private float mLastPressTime;
    /// <summary>
    /// Effect shared by the attack and immune buttons. While one effect is alive (destroyed after
    /// 0.5 or 0.6 s), neither button creates another.
    /// </summary>
    private GameObject eff;

    protected override void OnAwake()
    {
        UI.AddPanel<Panel_Attack>(this);
		mAttackBtn = transform.FindChild("Sprite_Atk").GetComponent<UISprite>();
		mHP = transform.FindChild("Sprite_Medicine").GetComponent<UI_Medicine>();
		mImmune = transform.FindChild("Sprite_Immune").GetComponent<UI_Immune>();
		mImmuneCD = mImmune.transform.Find("Sprite_CD").GetComponent<UISprite>();
		mESkillSlots = transform.GetComponentsInChildren<ListItem_AttackItem>();

        UIEventListener.Get(mAttackBtn.gameObject).onClick = OnAttackClick;

        UIEventListener.Get(mAttackBtn.gameObject).onPress = OnBtnPress;

        UIEventListener.Get(mHP.gameObject).onClick = OnMC;
        UIEventListener.Get(mImmune.gameObject).onClick = OnImmune;

        // Anchors the panel at the root panel's right edge, at the root's bottom y minus 15.
        SetShowPosition(new Vector2(GetRight(UI.GetRootPanel()).x, GetBottom(UI.GetRootPanel()).y - 15f));
        // When the medicine cooldown finishes, IsOnCD on the slot-5 skill is cleared. The medicine
        // widget starts hidden.
        mHP.OnFinish = HPMedicineDone;
		mHP.gameObject.SetActive(false);
    }

	protected override void OnOpen()
	{
        mAttackBtn.spriteName = ("job_" + PLAYER.CurrentActorInfo.GetJobItem(PLAYER.CurrentActorInfo.jobID));
        Invalidate();
    }

    protected override void OnInvalidate()
    {
		// Slot index i reads basic skill slot i. A slot with no skill is hidden and skipped; the
		// other slots are activated if needed and re-initialised.
		int i = 0, len = mESkillSlots.Length;
		for (i = 0; i < len; i++)
		{
            SkillInfo info = PLAYER.GetBasicSkillInfoBySlot(i);

            if (info == null)
			{
				mESkillSlots[i].gameObject.SetActive(false);
				continue;
            }
			if(!mESkillSlots[i].gameObject.activeSelf)
			{
                mESkillSlots[i].gameObject.SetActive(true);
			}
			
			mESkillSlots[i].Init(info);
		}

		SkillInfo immuneSkill = PLAYER.GetBasicSkillInfoBySlot(5);
		PetInfo pet = PLAYER.GetPetById(PLAYER.CurrentActorInfo.mountId);
		// The immune button needs a current actor, a slot-5 skill, and a mount id above 0 that
		// resolves to a pet. It also needs immune time from the pet or from ImmuneTimeExt.
		if (PLAYER.CurrentActor && immuneSkill != null && PLAYER.CurrentActorInfo.mountId > 0 && pet != null && ((pet.ImmuneTime > 0 || PetInfo.ImmuneTimeExt() > 0)))
		{
			// 包含免疫坐骑時 必定開啟
			mImmune.gameObject.SetActive(true);
		}
		else
		{
			mImmune.gameObject.SetActive(false);
		}
	}

    protected override void OnUpdate()
    {
        float delta = Time.deltaTime;
        CheckAttackLongPress();

        for (int i = 0; i < mESkillSlots.Length; i++)
        {
            // Only active slots whose skill is on cooldown advance, each by this frame's delta.
            if (mESkillSlots[i].gameObject.activeSelf && mESkillSlots[i].Skill.IsOnCD)
                mESkillSlots[i].Process(delta);
        }
    }

    private void HPMedicineDone()
    {
        SetMedicineStatus(false);
    }

	private void SetMedicineStatus(bool on)
	{
		SkillInfo skill = PLAYER.GetBasicSkillInfoBySlot(5);

		if (skill != null)
		{
			skill.IsOnCD = on;
		}
	}

    private void OnAttackClick(GameObject obj)
    {
        // Taps are ignored while a skill is playing, unless the actor is collecting.
        if (PLAYER.CurrentActor.m_is_playingskill > 0 && !PLAYER.CurrentActor.IsCollectFlag)
        {
            return;
        }

		if (PLAYER.CurrentActor.isTransformer)
		{
			// 變形下不能普攻
            UI.FloatingBox(TEXT.MESSAGE("TransformerNotUse"));
			return;
		}

        if (eff == null)
        {
            eff = OBJ.CreateObject("Effect/UI/effect/UI_effect/ui_effect_atk_quan", mAttackBtn.transform, true);
            UnityEngine.Object.Destroy(eff, 0.5f);
        }
        PLAYER.CurrentActor.isSkillStand = true;

        // 發移動包前先停止
        GAME_REQ.StopSendMoveMsg();

        // Every accepted tap queues one attack message, even when the actor is already attacking.
        // The queue is locked while it is changed.
        lock (PLAYER.LocalAtkQueue)
        {
            PLAYER.AtkMsg packet = new PLAYER.AtkMsg();
            PLAYER.LocalAtkQueue.Enqueue(packet);
        }

        // The state only switches when the actor is not attacking, charging or casting. For
        // example, with mRecoverDelta 2, a tap 3 s after the last reset restarts the combo before
        // the switch.
        if (PLAYER.CurrentActor.State != CharacterState.ATTACK && PLAYER.CurrentActor.State != CharacterState.CHARGE && PLAYER.CurrentActor.State != CharacterState.SKILL)
        {
            if (Time.time - mLastPressTime > mRecoverDelta)
            {
				// Normal attack goes back to the first combo after mRecoverDelta seconds
                PLAYER.CurrentActorInfo.AttackInfo.BackToFirID();
                mLastPressTime = Time.time;
            }

            ChangeToAttack();
        }
    }

    private void ChangeToAttack()
    {
        PLAYER.ChangeToAttackNext();
    }

    /// <summary>
    /// With isMedicine set, this runs the same path as a medicine click. Otherwise index picks an
    /// entry of mESkillSlots, and an inactive slot is ignored.
    /// </summary>
    public void SetAutoSkill(int index, bool isMedicine)
    {
        if(isMedicine)
        {
            OnMC(null);
        }
        else
        {
            ListItem_AttackItem slot = mESkillSlots[index];
            
            if (slot != null && slot.gameObject.activeSelf)
            {
                slot.AutoCastSkill();
            }
        } 
    }

    /// <summary>
    /// Slot-5 skills are skipped. For any other skill, info.Slot indexes the slot array and the
    /// cast time is stored in LastTime.
    /// </summary>
    public void SetEquipSlotSkillIsCooltime(int skillid)
    {
        SkillInfo info = PLAYER.GetSkillInfoByID(skillid);
        if (info.Slot == 5)
        {
            return;
        }
        ListItem_AttackItem slot = mESkillSlots[info.Slot];
        if (slot != null)
        {
            info.LastTime = DateTime.Now;
        }
    }
	
	/// <summary>
	/// A press starts the long-press timer; a release stops it and clears IsLongPressed. While
	/// transformed, presses and releases are both rejected with a message.
	/// </summary>
	private void OnBtnPress(GameObject obj, bool press)
    {
		if (PLAYER.CurrentActor.isTransformer)
		{
			// 變形下不能普攻
            UI.FloatingBox(TEXT.MESSAGE("TransformerNotUse"));
			return;
		}

        if (press)
        {
            mPressTime = 0;
            mCheckBeign = true;
        }
        else
        {
            mPressTime = 0;
            mCheckBeign = false;
            PLAYER.CurrentActorInfo.AttackInfo.IsLongPressed = false;
        }
    }

    /// <summary>
    /// Called every frame from OnUpdate. Once the button has been held 0.2 s, it sets
    /// IsLongPressed, switches to attack if not already attacking, and stops checking until the
    /// next press. While a skill is playing it returns before clearing mCheckBeign, so the check
    /// tries again on the next frame.
    /// </summary>
    private void CheckAttackLongPress()
    {
        if (mCheckBeign)
        {
            mPressTime += Time.deltaTime;
            if (mPressTime >= mThresHoladTime)
            {
                if (PLAYER.CurrentActor.m_is_playingskill > 0 && !PLAYER.CurrentActor.IsCollectFlag)
                {
                    return;
                }

                PLAYER.CurrentActorInfo.AttackInfo.IsLongPressed = true;
                if (PLAYER.CurrentActor.State != CharacterState.ATTACK)
                {
                    ChangeToAttack();
                }
                mCheckBeign = false;
            }
        }
    }

	/// <summary>
	/// Marks the slot-5 skill as on cooldown and sends it in the actor's facing direction. Interval
	/// works out to totalCooltime times Delta; for example, a 10 s cooldown with Delta 0.02 gives
	/// 0.2.
	/// </summary>
	private void OnMC(GameObject go)
	{
        SkillInfo skillInfo = PLAYER.GetBasicSkillInfoBySlot(5);
        if (skillInfo!=null)
        {
            skillInfo.IsOnCD=true;
            GAME_REQ.Request_Skill(0, ActorType.NONE, skillInfo.skillID, PLAYER.CurrentActor.transform.forward.x,
            PLAYER.CurrentActor.transform.forward.z, 0f, 0f);
        }
        else
        {
            return;
        }
		//使用药
		mHP.Delta = 0.02f;
		mHP.CurValue = 0;
        mHP.Interval = skillInfo.totalCooltime / (1.0f / mHP.Delta);
		mHP.Run();
	}

	/// <summary>
	/// Ignored while the immune cooldown sprite still shows any fill, and refused while the player
	/// is dizzy.
	/// </summary>
	private void OnImmune(GameObject go)
	{
        if(mImmuneCD.fillAmount > 0)
        {
            return;
        }

		if (PLAYER.CurrentActorInfo.IsDizzy)
		{
			// 眩晕中不可发送
            UI.FloatingBox(TEXT.MESSAGE("DizzyForSkill"));
			return;
		}
        SkillInfo skillInfo = PLAYER.GetBasicSkillInfoBySlot(5);
        if (skillInfo!=null)
        {
            if (eff == null)
            {
                eff = OBJ.CreateObject("Effect/UI/effect/UI_effect/UI_effect_skill_quan", mImmune.transform, true);
                eff.transform.localPosition = new Vector2(52f,-52f);
                UnityEngine.Object.Destroy(eff, 0.6f);
            }
            skillInfo.IsOnCD = true;
            GAME_REQ.Request_Skill(0, ActorType.NONE, skillInfo.skillID, PLAYER.CurrentActor.transform.forward.x,
            PLAYER.CurrentActor.transform.forward.z, 0f, 0f);
        }
        else
        {
            return;
        }
		mImmune.Delta = 0.01f;
		mImmune.CurValue = 0;
        // The cooldown adds the skill cooldown, the pet's immune time and ImmuneTimeExt, then
        // multiplies by Delta 0.01. For example, 20 + 5 + 0 = 25 s gives an Interval of 0.25.
        mImmune.Interval = (skillInfo.totalCooltime + PLAYER.GetPetById(PLAYER.CurrentActorInfo.mountId).ImmuneTime + PetInfo.ImmuneTimeExt()) / (1.0f / mImmune.Delta);
		mImmune.Run();
	}
}
