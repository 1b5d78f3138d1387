/*
 * Plays a skill. Start loads the Skill row for the actor's skill_id, plays its animation, records
 * cast timing and sets m_is_playingskill to a mode that the run, knock-fly and idle states read.
 * The first Update fires the skill, either through a mapped pet skill or through PlaySkill(-1).
 * Later Updates wait for the named animation to finish, then go to IDLE and remount any saved
 * mount. End resets animator speed and clears isNotSkill once its timer has run out.
 */
using System.Collections.Generic;
using Util;
using System.Text;

using DataProperty;
using UnityEngine;

public class State_Skill : IFsm
{
    Data m_skill_info;
    int loopTimes;
    public float curAnimLen = 0.0f;
    private float startTime = 0.0f;
    private float holdTime = 0.0f;
    private string animName = null;
    /// <summary>
    /// False after Start, so the first Update fires the skill and later Updates watch for the end
    /// of the animation.
    /// </summary>
    private bool m_is_Shot = true;
    

    //---------------------------------------------------------------
    #region Processor
    protected override void Start(CharacterState prevState)
    {
        if (this.actor.currentatkeffect != null)
            GameObject.Destroy(this.actor.currentatkeffect);

        m_skill_info = DataListManager.inst.GetData("Skill", this.actor.skill_id);
        if (m_skill_info != null)
        {
            this.actor.skillType = m_skill_info.GetInt("SkillType");

            double curtime = m_skill_info.GetFloat("CastingTime");
            this.actor.GetCastingTime(this.actor.Skill_Id);
            

            holdTime = m_skill_info.GetFloat("HoldTime");

            this.animName = m_skill_info.GetString("AnimationName");
            this.startTime = Time.time;

            this.actor.PlaySkillAnim(m_skill_info.ID, true);
            if (this.actor.IsMyActor)
            {
                PLAYER.CurrentActor.IsPlayingSkillAnim = true;
                PLAYER.CurrentActor.DeltaAnimTime = 0.0f;
                PLAYER.CurrentActor.BreakAnimTime = m_skill_info.GetFloat("BreakAnimTime");
            }
            // Mode 2 stops the run state from starting normal movement. Mode 3 keeps the actor in
            // the run state with its mount standing when movement ends. Mode 1 is used otherwise.
            if (m_skill_info.GetString("MoveType") == "charge")
                this.actor.m_is_playingskill = 2;                
            else if (m_skill_info.GetInt("CanMove") == 1 ) // 사용시 MoveSpeed 와 함께 조절해주시면 됩니다.
                this.actor.m_is_playingskill = 3;
            else
                this.actor.m_is_playingskill = 1;

            this.actor.mAnimator.speed = 1.0f;

            // The no-skill timer is set only when it is not already active, so a skill cast during
            // it keeps the earlier timer.
            if (!actor.isNotSkill)
            {
                actor.isNotSkill = true;
                actor.tiemNotSkill = m_skill_info.GetFloat("CastingTime");
            }
        }

        m_is_Shot = false;
    }


    protected override void Update(float deltaTime)
    {
        bool isEnd = false;

        if (!this.actor.IsLegacy)
        {
            // States are matched by the full path hash, so AnimationName must equal a base-layer
            // state name for the animation to end the skill.
            if(this.actor.mAnimator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer." + this.animName))
            {
                float normalTime = this.actor.mAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime;
                isEnd = normalTime >= 1.0f;
            }
        }

        if (!m_is_Shot)
        {
            if (!this.PlayEffectOnPet())
                this.actor.PlaySkill(-1);

            m_is_Shot = true;
        }
        else if (isEnd)
        {
            this.actor.ChangeState(CharacterState.IDLE, false);

            if (isEnd && this.actor.Info.SavedMountID != -1)
            {
                this.actor.Info.mountId = this.actor.Info.SavedMountID;
                CharacterManager.inst.StartCoroutine(CharacterManager.inst.GetOnMount(this.actor));
                return;
            }        
        }
    }


    protected override void End(CharacterState nextState)
    {
        if (!this.actor.IsLegacy)
            this.actor.mAnimator.speed = 1.0f;

        // isNotSkill stays set while tiemNotSkill is still above zero.
        if (this.actor.tiemNotSkill <= 0)
            actor.isNotSkill = false;
    }


    private bool PlayEffectOnPet()
    {
        bool isPet = false;
        // Maps each listed skill ID to a second skill ID, which is played instead when the actor
        // has a mount animator. The map is rebuilt on every call.
        Dictionary<int, int> petEffskillList = new Dictionary<int, int>();
        petEffskillList.Add(1103, 11035);
        petEffskillList.Add(1113, 11135);
        petEffskillList.Add(1123, 11235);
        petEffskillList.Add(1133, 11335);
        //펫이랑 가지고 있는지 확인
        if (petEffskillList.ContainsKey(this.actor.Skill_Id) && this.actor.mountAnimator != null)
        {
            isPet = true;
            this.actor.PlaySkill(petEffskillList[this.actor.Skill_Id]);
        }
        return isPet;
    }
    #endregion
}
