using Util;

namespace ServerBattle
{
    /// <summary>
    /// The caster stands in the skill it last cast (Packet_Skill) for the skill's HoldTime, then
    /// goes back to idle.
    /// </summary>
    public class State_Skill : IServerFsm
    {
        private float m_holdTime;

        protected override void Start(CharacterState prevState)
        {
            Skill skill = (Skill)character.GetSkillInfo(character.Packet_Skill.skill_id);
            m_holdTime = skill != null ? skill.HoldTime : 0f;
        }

        protected override void Update(float deltaTime)
        {
            if (ElapsedTime >= m_holdTime)
            {
                character.ChangeState(CharacterState.idle);
            }
        }
    }
}
