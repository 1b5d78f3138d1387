using System.Collections.Generic;
using DataProperty;

namespace MasterServerLibUtil
{
    /// <summary>
    /// Fighting power scores. A stat is given as [nature id, value]; each point is worth the
    /// "Power" column of the stat's "NatureORM" row, a stat without a row is worth nothing.
    /// </summary>
    public static class Fighting
    {
        public static int SCP_PROPERTY_POWER(List<int[]> properties)
        {
            double power = 0;
            foreach (int[] property in properties)
            {
                Data data = DataListManager.inst.GetData("NatureORM", property[0]);
                if (data != null)
                {
                    power += property[1] * data.GetFloat("Power");
                }
            }
            return (int)power;
        }

        /// <summary>
        /// A pet's score: its stats plus the extra stats (from its talents and the like) it gets.
        /// </summary>
        public static int SCP_PET_POWER(List<int[]> properties, List<int[]> extraProperties)
        {
            return SCP_PROPERTY_POWER(properties) + SCP_PROPERTY_POWER(extraProperties);
        }
    }
}
