using System;

using DataProperty;
using MasterServerLib.Interface;
using MasterServerLib.Skills;

namespace ServerBattle
{
    /// <summary>
    /// Picks the handler that works out a skill: the class in MasterServerLib.Skills named by the
    /// skill's "SkillName", or DefaultSkill for a skill without a class of its own.
    /// </summary>
    public class SkillControl
    {
        private ISkillWrapper handler = new DefaultSkill();

        public ISkillWrapper Handler
        {
            get { return handler; }
        }

        public void Init(int skillId)
        {
            handler = new DefaultSkill();

            Data data = DataListManager.inst.GetData("Skill", skillId);
            if (data == null)
            {
                return;
            }
            Type type = typeof(DefaultSkill).Assembly.GetType(typeof(DefaultSkill).Namespace + "." + data.GetString("SkillName"));
            if (type != null && typeof(ISkillWrapper).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                handler = (ISkillWrapper)Activator.CreateInstance(type);
            }
        }
    }
}
