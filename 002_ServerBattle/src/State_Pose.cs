/*
 * Plays a pose from the Pose table for the actor's pose_id in up to three phases (begin, loop and
 * end), taken from the row's anim_begin, anim_loop and anim_end entries. SetPhase skips any phase
 * whose entry is missing. ProcessPhase moves from begin to loop once the clip length has passed,
 * then keeps replaying the loop clip. Update returns to IDLE when no pose could play or the
 * duration runs out, and End clears pose_id.
 */
using UnityEngine;
using Util;
using DataProperty;

public class State_Pose : IFsm
{
    bool isTown;
    float m_duration = 1;
    float m_anim_length;
    float m_elapsed_anim;

    string m_anim_id = string.Empty;
    Data m_pose_info;

    // 今の再生フェイズ
    enum PHASE
    {
        BEGIN,
        LOOP,
        END,
    }
    PHASE m_phase;
    bool m_isLoop;

    //---------------------------------------------------------------
    #region Processor
    protected override void Start(CharacterState prevState)
    {
        isTown = MapManager.inst.IsTown();

        int poseID = this.actor.Info.pose_id;

        m_pose_info = DataListManager.inst.GetData("Pose", poseID);

        if (m_pose_info != null)
        {
            float duration = m_pose_info.GetFloat("duration");
            this.m_duration = duration;
            m_elapsed_anim = 0.0f;

            bool isPossible = SetPhase(PHASE.BEGIN);
            if (!isPossible)
                m_pose_info = null;
        }
    }


    protected override void Update(float deltaTime)
    {
        // m_pose_info is null when the table has no row, or when SetPhase found no clip in any
        // phase.
        bool isEnd = m_pose_info == null;

        // With a duration of 0 or less, Update never ends the pose by time. Example: duration 3
        // with a 1.2 s begin clip plays begin for 1.2 s, loops until 3 s, then goes to IDLE.
        if(m_duration > 0.0f && this.ElapsedTime >= m_duration)
            isEnd= true;

        if(!isEnd)
            ProcessPhase(deltaTime);
        else
            this.actor.ChangeState(CharacterState.IDLE, false);
    }


    protected override void End(CharacterState nextState)
    {
        this.actor.Info.pose_id = 0;
    }
    #endregion

    //---------------------------------------------------------------
    #region Phase
    void ProcessPhase(float deltaTime)
    {
        m_elapsed_anim += deltaTime;
        if (m_elapsed_anim >= m_anim_length)
        {
            m_elapsed_anim = 0;

            // A - 始まる
            if (m_phase == PHASE.BEGIN)
                SetPhase(PHASE.LOOP);
            // B - 普段
            else if (m_phase == PHASE.LOOP)
            {
                this.actor.PlayAnim(m_anim_id, true);
            }
        }
    }


    bool SetPhase(PHASE phase)
    {
        this.m_phase = phase;
        m_isLoop = false;

        // 進行するフェイズ別動画タイプ更新
        string key = "anim_loop";
        if (phase == PHASE.BEGIN) key = "anim_begin";
        if (phase == PHASE.END) key = "anim_end";

        // 動画が入っていれば
        string anim = m_pose_info.Get(key);
        if (anim != null)
        {
            this.m_anim_id = anim;
            this.m_anim_length = this.actor.PlayAnim(m_anim_id, true);
            
            return true;
        }

        // 進行の場合のジャンプ
        else
        {
            bool isPossible = false;

            // A missing begin falls through to loop, and a missing loop falls through to end. A
            // missing end returns false, which makes Start drop the pose.
            if (m_phase == PHASE.BEGIN) isPossible = SetPhase(PHASE.LOOP);
            else if (m_phase == PHASE.LOOP) isPossible = SetPhase(PHASE.END);

            return isPossible;
        }
    }


    #endregion
}
