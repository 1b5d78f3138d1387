using System.Collections.Generic;

using Message.Server.Game.Protocol.ZC;

namespace ServerBattle
{
    /// <summary>
    /// What a battle character carries: items by uid and the equipped ones by slot, pets and
    /// mounts, and the natures of its totems and of its star and jewel set bonuses.
    /// </summary>
    public class Inventory
    {
        private Dictionary<ulong, Items> items = new Dictionary<ulong, Items>();

        /// <summary> Equip slot (equip_index) to item uid. </summary>
        public Dictionary<int, ulong> EquipList = new Dictionary<int, ulong>();

        public Dictionary<ulong, Pet> PetList = new Dictionary<ulong, Pet>();
        /// <summary> Pet slot (EquipIndex) to pet uid. </summary>
        public Dictionary<int, ulong> EquipPetList = new Dictionary<int, ulong>();
        public Dictionary<int, PKS_ZC_MOUNT_PET> MountsList = new Dictionary<int, PKS_ZC_MOUNT_PET>();
        public Pet CurrentMounts;

        public Dictionary<int, int> ToTemNatures = new Dictionary<int, int>();

        /// <summary> Set-bonus tier to the number of equipped items that reach it. </summary>
        public Dictionary<int, int> StarExtNums = new Dictionary<int, int>();
        public Dictionary<int, int> JewelExtNums = new Dictionary<int, int>();

        private int starExtNum = 0;
        private Dictionary<int, int> starExtMature = new Dictionary<int, int>();
        private int jewelExtNum = 0;
        private Dictionary<int, int> jewelExtMature = new Dictionary<int, int>();

        /// <summary> The star set-bonus tier applied now (0 none) and its natures. </summary>
        public int StarExtNum
        {
            get { return starExtNum; }
        }

        public Dictionary<int, int> StarExtMature
        {
            get { return starExtMature; }
        }

        public int JewelExtNum
        {
            get { return jewelExtNum; }
        }

        public Dictionary<int, int> JewelExtMature
        {
            get { return jewelExtMature; }
        }

        public void SetStarExtMatures(int num, Dictionary<int, int> matures)
        {
            starExtNum = num;
            starExtMature = matures;
        }

        public void SetJewelExtMatures(int num, Dictionary<int, int> matures)
        {
            jewelExtNum = num;
            jewelExtMature = matures;
        }

        /// <summary> Empties the items and equip slots. </summary>
        public void Clear()
        {
            items.Clear();
            EquipList.Clear();
        }

        /// <summary> Keeps the item; an equipped one also takes its slot. </summary>
        public void AddItem(ulong uid, Items item)
        {
            items[uid] = item;
            if (item.IsEquipped)
            {
                EquipList[item.Msg.equip_index] = uid;
            }
        }

        public Items GetItem(ulong uid)
        {
            Items item;
            items.TryGetValue(uid, out item);
            return item;
        }

        public Items GetItemEquip(int equip_index)
        {
            ulong uid;
            if (EquipList.TryGetValue(equip_index, out uid))
            {
                return GetItem(uid);
            }
            return null;
        }

        /// <summary> Takes the item off its slot back into the bag. </summary>
        public void ItemIntoInventory(Items item)
        {
            if (item.IsEquipped)
            {
                EquipList.Remove(item.Msg.equip_index);
            }
            item.Msg.equip_index = -1;
        }

        public void RemovePet(Pet pet)
        {
            PetList.Remove(pet.PetUid);
            foreach (KeyValuePair<int, ulong> slot in new List<KeyValuePair<int, ulong>>(EquipPetList))
            {
                if (slot.Value == pet.PetUid)
                {
                    EquipPetList.Remove(slot.Key);
                }
            }
        }

        /// <summary>
        /// Adds the natures of totem index (1 to 4) charged energy times, as the "CampTotemCharged"
        /// row of that charge gives them.
        /// </summary>
        public void SetTotemNature(int index, int energy)
        {
            TotemManagerModel totem;
            TotemChargedModel charged;
            if (!CampLibrary.TotemManager.TryGetValue(energy, out totem) || !totem.ChargedInfos.TryGetValue(index, out charged))
            {
                return;
            }
            foreach (int[] pair in charged.Natures)
            {
                int old;
                ToTemNatures.TryGetValue(pair[0], out old);
                ToTemNatures[pair[0]] = old + pair[1];
            }
        }
    }
}
