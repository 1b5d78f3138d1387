using System;
using System.Collections.Generic;

using DataProperty;
using Message.Server.Game.Protocol.ZC;

using Util;

namespace ServerBattle
{
    /// <summary>
    /// One item of a battle character, built from its PKS_ZC_ITEM and its "Card" row. Nature holds
    /// what the item adds to its owner: the card's base stats raised by the star percentage, plus
    /// the refine and jewel stats.
    /// </summary>
    public class Items
    {
        private PKS_ZC_ITEM msg;
        private Data cardData;
        private List<int[]> strengthenNature = new List<int[]>();
        private Dictionary<int, int> jewelNature = new Dictionary<int, int>();
        private int starPercentage = 0;
        private Dictionary<int, int> nature = new Dictionary<int, int>();

        public Items(PKS_ZC_ITEM msg, Data cardData)
        {
            this.msg = msg;
            this.cardData = cardData;
        }

        public PKS_ZC_ITEM Msg
        {
            get { return msg; }
        }

        public ulong Uid
        {
            get { return msg.uid; }
        }

        public int TypeId
        {
            get { return msg.type_id; }
        }

        /// <summary> The card's "Type": 4 equipment, 1 fashion... </summary>
        public ItemsType ItemsType
        {
            get { return (ItemsType)cardData.GetInt("Type"); }
        }

        /// <summary> The equipment slot (EquipType) from the card's "ItemType". </summary>
        public int ItemTypeIndex
        {
            get { return cardData.GetInt("ItemType"); }
        }

        /// <summary> Items worn sit in an equip slot; a negative equip_index is the bag. </summary>
        public bool IsEquipped
        {
            get { return msg.equip_index >= 0; }
        }

        public bool HasStrengthen
        {
            get { return msg.Strengthen != null; }
        }

        public Dictionary<int, int> Nature
        {
            get { return nature; }
        }

        /// <summary> A fresh strengthen record: level 0, no star, one empty VIP jewel slot per vipJewelNum. </summary>
        public void InitStrengthenMsg(int vipJewelNum)
        {
            msg.Strengthen = new PKS_ZC_ITEM_STRENGTHEN();
            for (int i = 0; i < vipJewelNum; i++)
            {
                msg.Strengthen.VipMosaics.Add(0);
            }
        }

        public void BindStrengthenNature(List<int[]> natures)
        {
            strengthenNature = natures;
        }

        /// <summary> ratio is in percent: 10 raises the base stats by a tenth. </summary>
        public void BindStarPercentage(int ratio)
        {
            starPercentage = ratio;
        }

        public void ClearJewelNature()
        {
            jewelNature.Clear();
        }

        public void SetJewelNature(int type, int value)
        {
            int old;
            jewelNature.TryGetValue(type, out old);
            jewelNature[type] = old + value;
        }

        public void BindNature()
        {
            nature.Clear();
            foreach (NATURE_TYPE type in Enum.GetValues(typeof(NATURE_TYPE)))
            {
                int value = cardData.GetInt(type.ToString());
                if (value != 0)
                {
                    Add((int)type, value + value * starPercentage / 100);
                }
            }
            foreach (int[] pair in strengthenNature)
            {
                Add(pair[0], pair[1]);
            }
            foreach (KeyValuePair<int, int> pair in jewelNature)
            {
                Add(pair.Key, pair.Value);
            }
        }

        private void Add(int type, int value)
        {
            int old;
            nature.TryGetValue(type, out old);
            nature[type] = old + value;
        }
    }
}
