/*
 * Plays an actor's revive or spawn and returns it to IDLE. Start plays the revive; for bosses it
 * also hides the title and shadow and triggers the camera shake, and for monsters it fires the
 * revive effect and start sound. Update watches the animator for the end of the matching clip. End
 * rebinds the shadow for bosses and for the two listed job IDs.
 */
using System.Text;
using Util;

using UnityEngine;

public class State_Revive : IFsm
{
    #region Processor
    protected override void Start(CharacterState prevState)
    {
        this.actor.PlayRevive();

        if (this.actor.Info.isBoss)
        {
            this.actor.SetVisibleTitle(false);
            this.actor.DestroyShadow();
            // The Monster row used for the camera shake is looked up by jobID.
            DataProperty.Data monsterData = DataProperty.DataListManager.inst.GetData("Monster", this.actor.Info.jobID);
			this.actor.CheckCameraShake_BossStart(monsterData);
        }

        if (this.actor.Info.IsMonster)
        {
            string effID = this.actor.monsterData.GetString("ReviveEffect");
            if (effID != null && effID != string.Empty)
                EFF.Effect2(this.actor, effID, 0.0f, false, false);

            string soundID = this.actor.monsterData.GetString("StartSound");
            if (soundID != null && soundID != string.Empty)
                SOUND.PlaySound("Sound/" + soundID, false, null, 1.0f);
        }
    }

    protected override void Update(float deltaTime)
    {
        bool isEnd = false;

        // For legacy actors isEnd stays false in this method.
        if (!this.actor.IsLegacy)
        {
            // Player characters end once the std or astd clip reaches normalizedTime 1. Other
            // actors end when the born or revive clip reaches it.
            if (this.actor.Info.isPc)
            {
                if (this.actor.mAnimator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.std") ||
                    this.actor.mAnimator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.astd"))
                {

                    float normalTime = this.actor.mAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime;
                    isEnd = normalTime >= 1.0f;
                }
            }
            else
            {
                if (this.actor.mAnimator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.born")
                    || this.actor.mAnimator.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.revive"))
                {

                    float normalTime = this.actor.mAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime;
                    isEnd = normalTime >= 1.0f;
                }
            }
        }

        if (isEnd)
            this.actor.ChangeState(CharacterState.IDLE, true);
    }


    protected override void End(CharacterState nextState)
    {
        // Rebinds the shadow that Start removed from bosses with DestroyShadow.
        if (this.actor.Info.isBoss)
        {
            this.actor.BindShadow();
        }

        if (this.actor.Info.jobID == "HuoYanKL" || this.actor.Info.jobID == "HuoYanMX")
        {
            this.actor.BindShadow();
        }
    }
    #endregion
}
