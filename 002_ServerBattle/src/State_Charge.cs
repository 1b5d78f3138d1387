/*
 * Runs a charge-up before an attack. Start looks up the current attack ID in the SkillSpecial
 * table, turns toward the target, plays the pre-animation and the skill, and stores the charge
 * time. Update counts that time down and then switches to ATTACK. If the table has no row for the
 * ID, the actor goes straight to ATTACK.
 */
using System.Text;
using Util;

using DataProperty;
using UnityEngine;

public class State_Charge : IFsm
{
    float mChargeTime;
    bool mIsAttack = true;

    //---------------------------------------------------------------
    #region Processor
    protected override void Start(CharacterState prevState)
    {
        Data data = DataListManager.inst.GetData("SkillSpecial", this.actor.Info.AttackInfo.CurID);
        if (data != null)
        {
            string animID = data.GetString("PreAnimSkillID");
            this.mChargeTime = data.GetFloat("PreAnimTime");
            mIsAttack = true;

            // 対象に向かって振り向く
            if (this.actor.TargetActor != null)
            {
                this.actor.SetForward(this.actor.Pos, this.actor.TargetActor.Pos);
            }

            this.actor.PlayAnim(animID, true);

            this.actor.PlaySkill(this.actor.Info.AttackInfo.CurID);
        }
        else
            this.actor.ChangeState(CharacterState.ATTACK, true);
    }


    protected override void Update(float deltaTime)
    {
        // The check runs before the decrement. With a 0.5 s charge and 0.2 s frames the timer
        // reads 0.3, 0.1 and then -0.1, so the switch happens on the fourth Update.
        if (mChargeTime < 0.0f && mIsAttack)
        {
            this.actor.Info.AttackInfo.BackToFirID();
            this.actor.ChangeState(CharacterState.ATTACK, false);
        }

        mChargeTime -= deltaTime;
    }


    protected override void End(CharacterState nextState)
    {
    }
    #endregion
}
