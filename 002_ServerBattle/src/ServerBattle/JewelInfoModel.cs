using System.Collections.Generic;

namespace Message.Server.Master.Db.Model
{
    /// <summary>
    /// A jewel card: its level and the natures ({natureId, value}) it adds when socketed.
    /// </summary>
    public class JewelInfoModel
    {
        public int JewelLevel { get; set; }
        public List<int[]> JewelNature = new List<int[]>();
    }
}
