using System.Collections.Generic;
using ServerBattle;

namespace Message.Server.Master.Db.Model
{
    /// <summary>
    /// One refine or raise-star level: its gold cost, cost items as {ItemID, Num}, success ratio
    /// and, for refining, the natures ({natureId, value}) that each equipment slot gains.
    /// </summary>
    public class EquipRefineModel
    {
        public int Cost { get; set; }
        public int Ratio { get; set; }
        public List<int[]> CostItems = new List<int[]>();

        public List<int[]> WeaponNatures = new List<int[]>();
        public List<int[]> ArmorNatures = new List<int[]>();
        public List<int[]> WristerNatures = new List<int[]>();
        public List<int[]> NecklaceNatures = new List<int[]>();
        public List<int[]> RingNatures = new List<int[]>();
        public List<int[]> ShoesNatures = new List<int[]>();
        public List<int[]> CampBadgeNatures = new List<int[]>();
        public List<int[]> ClanBadgeNatures = new List<int[]>();
        public List<int[]> VipBadgeNatures = new List<int[]>();

        /// <summary>
        /// The natures of the slot with this EquipType value; an empty list for any other value.
        /// </summary>
        public List<int[]> GetNatures(int itemTypeIndex)
        {
            switch ((EquipType)itemTypeIndex)
            {
                case EquipType.Weapon:
                    return WeaponNatures;
                case EquipType.Necklace:
                    return NecklaceNatures;
                case EquipType.Armor:
                    return ArmorNatures;
                case EquipType.Ring:
                    return RingNatures;
                case EquipType.Wrister:
                    return WristerNatures;
                case EquipType.Shoes:
                    return ShoesNatures;
                case EquipType.CampBadge:
                    return CampBadgeNatures;
                case EquipType.VipBadge:
                    return VipBadgeNatures;
                case EquipType.ClanBadge:
                    return ClanBadgeNatures;
            }
            return new List<int[]>();
        }
    }
}
