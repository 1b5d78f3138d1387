using DataProperty;
using UnityEngine;
using Util;

/// <summary>
/// A normal attack: the actor turns to its target and plays the current attack of its chain;
/// the state ends after the attack time (or the animation, if longer).
/// </summary>
public class State_Attack : IFsm
{
    float m_attackTime;

    //---------------------------------------------------------------
    #region Processor
    protected override void Start(CharacterState prevState)
    {
        if (this.actor.TargetActor != null)
        {
            this.actor.SetForward(this.actor.Pos, this.actor.TargetActor.Pos);
        }

        float animTime = 0f;
        Data skill = this.actor.Info.AttackInfo.CurData;
        if (skill != null)
        {
            string animID = skill.GetString("AnimationName");
            animTime = this.actor.PlayAnim(string.IsNullOrEmpty(animID) ? "atk1" : animID, true);
            this.actor.PlaySkill(skill.ID);
        }
        else
        {
            animTime = this.actor.PlayAnim("atk1", true);
        }

        m_attackTime = Mathf.Max(this.actor.GetAttackTime(), animTime);
    }


    protected override void Update(float deltaTime)
    {
        if (this.m_elapsedTime >= m_attackTime)
            this.actor.ChangeState(CharacterState.IDLE);
    }
    #endregion
}
