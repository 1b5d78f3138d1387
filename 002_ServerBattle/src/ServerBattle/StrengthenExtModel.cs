using System.Collections.Generic;

namespace Message.Server.Master.Db.Model
{
    /// <summary>
    /// A set bonus: reached when EquipNum equipped items are at CheckLevel (star or jewel level);
    /// ExtMature maps nature id to the bonus value.
    /// </summary>
    public class StrengthenExtModel
    {
        public int CheckLevel { get; set; }
        public int EquipNum { get; set; }
        public Dictionary<int, int> ExtMature = new Dictionary<int, int>();
    }
}
