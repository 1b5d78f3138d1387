// Stand-in for the game's item, pet, mount, skill and job servers: equip and unequip, use
// (ItemUse), sell (Card Cost), combine (CardCombin), jewel combine (CardRandomCombine),
// decompose (ItemsUnravel), forge (EquipForge), refine (EquipRefine), raise star
// (EquipRaiseStar), inlay (EquipMosaic), baptize (EquipBaptize), the pet draw (PetConfig, Pet),
// a pet to fight, fed (PetLevel) and raised a star (PetRaiseStar), mounts unlocked (PetMounts)
// and ridden, a skill levelled (SkillCost) and the job changed (Job). Each request is answered
// from the character kept in memory: costs taken, items given and taken, levels raised, refusals
// where it lacks what the row asks. Grant adds a reward (an item, a currency, experience with the
// levels of PlayerProperty).
using System;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;

namespace GameServer
{
    public partial class Character
    {
        public readonly List<PKS_ZC_PET> Pets = new List<PKS_ZC_PET>();
        public readonly List<PKS_ZC_MOUNT_PET> Mounts = new List<PKS_ZC_MOUNT_PET>();
        public readonly Dictionary<int, int> SkillLevels = new Dictionary<int, int>();
        // The free pet draws left (PetConfig FruitFreeNum until the first draw).
        public int FruitFree = -1;
    }

    public partial class Zone
    {
        private const int Gold = (int)CurrenciesType.GOLD;
        private static readonly Random Dice = new Random();

        partial void ItemHandlers(Port port)
        {
            port.On<PKS_CZ_CARD_EQUIP>(OnEquip);
            port.On<PKS_CZ_CARD_UNEQUIP>(OnUnequip);
            port.On<PKS_CZ_ITEM_USE>(OnItemUse);
            port.On<PKS_CZ_ITEM_SELL>(OnItemSell);
            port.On<PKS_CZ_ITEM_COMBIN>(OnItemCombine);
            port.On<PKS_CZ_ITEM_RANDOM_COMBIN>(OnJewelCombine);
            port.On<PKS_CZ_ITEM_UNRAVEL>(OnDecompose);
            port.On<PKS_CZ_ITEM_FORGE>(OnForge);
            port.On<PKS_CZ_EQUIP_STRENGTHEN>(OnRefine);
            port.On<PKS_CZ_EQUIP_STAR>(OnRaiseStar);
            port.On<PKS_CZ_EQUIP_MOSAIC>(OnInlay);
            port.On<PKS_CZ_EQUIP_BATPIZE>(OnBaptize);
            port.On<PKS_CZ_PET_TREASURE>(OnPetDraw);
            port.On<PKS_CZ_PET_FIGHTING>(OnPetFight);
            port.On<PKS_CZ_PET_GAIN_EXP>(OnPetFeed);
            port.On<PKS_CZ_PET_RAISE_STAR>(OnPetRaiseStar);
            port.On<PKS_CZ_ACTIVATE_MOUNTS>(OnActivateMount);
            port.On<PKS_CZ_PET_MOUNTS>(OnRide);
            port.On<PKS_CZ_SKILLUP>(OnSkillUp);
            port.On<PKS_CC_CHANGEJOB>(OnChangeJob);
        }

        // The pets and mounts it keeps, and the levels of its skills, anew at each entry.
        partial void ItemsAtEntry(Link link, Character c)
        {
            if (c.Pets.Count == 0 && c.Mounts.Count == 0)
                return;
            PKS_ZC_UPDATE_PET_LIST pets = new PKS_ZC_UPDATE_PET_LIST();
            pets.Pets.AddRange(c.Pets);
            link.Send(pets);
            PKS_ZC_UPDATE_MOUNT_PET_LIST mounts = new PKS_ZC_UPDATE_MOUNT_PET_LIST();
            mounts.Pets.AddRange(c.Mounts);
            link.Send(mounts);
        }

        private static int Have(Character c, int typeId)
        {
            int n = 0;
            foreach (PKS_ZC_ITEM item in c.Items)
                if (item.type_id == typeId && item.equip_index < 0)
                    n += item.pileNum;
            return n;
        }

        private static int Coins(Character c, int type)
        {
            int n;
            c.Currencies.TryGetValue(type, out n);
            return n;
        }

        private static bool Pay(Character c, int gold, params int[] itemCounts)
        {
            if (Coins(c, Gold) < gold)
                return false;
            for (int i = 0; i + 1 < itemCounts.Length; i += 2)
                if (itemCounts[i] > 0 && Have(c, itemCounts[i]) < itemCounts[i + 1])
                    return false;
            c.Currencies[Gold] = Coins(c, Gold) - gold;
            for (int i = 0; i + 1 < itemCounts.Length; i += 2)
                if (itemCounts[i] > 0)
                    Take(c, itemCounts[i], itemCounts[i + 1]);
            return true;
        }

        // Takes count of a type from its unworn stacks; a stack emptied is sent with pile 0 and dropped.
        private static void Take(Character c, int typeId, int count)
        {
            foreach (PKS_ZC_ITEM item in c.Items)
            {
                if (count <= 0)
                    break;
                if (item.type_id != typeId || item.equip_index >= 0 || item.pileNum <= 0)
                    continue;
                int n = Math.Min(count, item.pileNum);
                item.pileNum -= n;
                count -= n;
                c.Changed.Add(item);
            }
            c.Items.RemoveAll(item => item.pileNum <= 0);
        }

        /// <summary>A reward: a currency of the Currencies table (experience levels the character
        /// up), else an item of the Card table, piled up to its pileMaxNum.</summary>
        public void Grant(Character c, int id, int count)
        {
            if (count <= 0)
                return;
            if (Row("Currencies", id) != null)
            {
                c.Currencies[id] = Coins(c, id) + count;
                // The experience held is counted from the start; PlayerProperty's EXP ends each level.
                if (id == (int)CurrenciesType.Exp)
                    while (Row("PlayerProperty", c.Info.level + 1) != null && Coins(c, id) >= Row("PlayerProperty", c.Info.level).GetInt("EXP"))
                    {
                        c.Info.level++;
                        c.LevelledUp = true;
                    }
                if (id == (int)CurrenciesType.Exp)
                    c.Info.exp = Coins(c, id);
                return;
            }
            Data card = Row("Card", id);
            if (card == null)
                return;
            int max = Math.Max(1, card.GetInt("pileMaxNum"));
            foreach (PKS_ZC_ITEM item in c.Items)
                if (item.type_id == id && item.equip_index < 0 && item.pileNum < max && count > 0)
                {
                    int n = Math.Min(count, max - item.pileNum);
                    item.pileNum += n;
                    count -= n;
                    c.Changed.Add(item);
                }
            while (count > 0)
            {
                int n = Math.Min(count, max);
                PKS_ZC_ITEM item = new PKS_ZC_ITEM { uid = (ulong)world.NextUid(), type_id = id, pileNum = n, equip_index = -1, owner_uid = c.Info.uid };
                if (card.GetInt("Type") == 4)
                    Strengthen(item);
                c.Items.Add(item);
                c.Changed.Add(item);
                count -= n;
            }
        }

        // What changed goes to the client: the items, the currencies, a new level.
        private static void Flush(Link link, Character c)
        {
            if (c.Changed.Count > 0)
            {
                PKS_ZC_ITEM_UPDATE update = new PKS_ZC_ITEM_UPDATE();
                update.items_list.AddRange(c.Changed);
                c.Changed.Clear();
                link.Send(update);
            }
            PKS_ZC_Currencies money = new PKS_ZC_Currencies();
            foreach (KeyValuePair<int, int> coin in c.Currencies)
                money.list.Add(new PKS_ZC_Coin { type = coin.Key, value = coin.Value });
            link.Send(money);
            // In a dungeon the client's actor is the local battle's: the new level goes with the
            // zone's info when it leaves.
            if (c.LevelledUp && c.DungeonUid == 0)
            {
                PKS_ZC_CHAR_ALL_INFO all = AllInfo(c);
                link.Send(new PKS_ZC_LEVELUP { instance_id = c.InstanceId, info = all.info, stat = all.stat, nature = all.nature });
            }
            c.LevelledUp = false;
        }

        private static PKS_ZC_ITEM Find(Character c, ulong uid)
        {
            return c.Items.Find(item => item.uid == uid);
        }

        // The item's refine, star, sockets (EquipQuality Punch) and first baptize tier (its three
        // lines empty), made with a piece of equipment or at its first change.
        private static PKS_ZC_ITEM_STRENGTHEN Strengthen(PKS_ZC_ITEM item)
        {
            if (item.Strengthen == null)
            {
                item.Strengthen = new PKS_ZC_ITEM_STRENGTHEN { StarLevel = 1 };
                PKS_ZC_BAPTIZE_NatureGrade tier = new PKS_ZC_BAPTIZE_NatureGrade();
                for (int i = 0; i < 3; i++)
                    tier.Natures.Add(new PKS_ZC_BAPTIZE_Nature { id = -1, value = -1 });
                item.Strengthen.baptizes.Add(tier);
                Data card = Row("Card", item.type_id);
                Data quality = card == null ? null : Row("EquipQuality", card.GetInt("Quality"));
                for (int i = 0; quality != null && i < quality.GetInt("Punch"); i++)
                    item.Strengthen.Mosaics.Add(0);
            }
            return item.Strengthen;
        }

        // Worn in the slot of its ItemType; what the slot held comes off.
        private void OnEquip(Link link, PKS_CZ_CARD_EQUIP req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_CARD_EQUIP reply = new PKS_ZC_CARD_EQUIP { card_uid = req.card_uid, character_uid = c.InstanceId };
            lock (world)
            {
                PKS_ZC_ITEM item = Find(c, req.card_uid);
                Data card = item == null ? null : Row("Card", item.type_id);
                if (card == null || card.GetInt("Type") != 4 || card.GetInt("levelLimit") > c.Info.level)
                    reply.result = PKS_ZC_CARD_EQUIP.RESULT.FAILED_NOTFOUND_CARD;
                else
                {
                    int slot = card.GetInt("ItemType");
                    PKS_ZC_ITEM worn = c.Items.Find(other => other.equip_index == slot);
                    if (worn != null)
                    {
                        worn.equip_index = -1;
                        link.Send(new PKS_ZC_CARD_UNEQUIP { card_uid = worn.uid, character_uid = c.InstanceId, unequip_index = slot });
                    }
                    item.equip_index = slot;
                    reply.card_type_id = item.type_id;
                    reply.equip_index = slot;
                }
            }
            Log.Write(c.Info.charName + " equips " + req.card_uid + ": " + reply.result);
            link.Send(reply);
        }

        private void OnUnequip(Link link, PKS_CZ_CARD_UNEQUIP req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_CARD_UNEQUIP reply = new PKS_ZC_CARD_UNEQUIP { card_uid = req.card_uid, character_uid = c.InstanceId };
            lock (world)
            {
                PKS_ZC_ITEM item = Find(c, req.card_uid);
                if (item == null || item.equip_index < 0)
                    reply.result = PKS_ZC_CARD_UNEQUIP.RESULT.FAILED_NOTFOUND_CARD;
                else
                {
                    reply.unequip_index = item.equip_index;
                    item.equip_index = -1;
                }
            }
            Log.Write(c.Info.charName + " unequips " + req.card_uid + ": " + reply.result);
            link.Send(reply);
        }

        // The ItemUse row's rewards, "id:type:min:max:ratio", each by its ratio in 100.
        private void OnItemUse(Link link, PKS_CZ_ITEM_USE req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_ITEM_USE reply = new PKS_ZC_ITEM_USE { InstanceId = c.InstanceId };
            lock (world)
            {
                PKS_ZC_ITEM item = Find(c, req.Uid);
                Data card = item == null ? null : Row("Card", item.type_id);
                Data use = item == null ? null : Row("ItemUse", item.type_id);
                int num = Math.Max(1, req.Num);
                if (card == null || item.pileNum < num)
                    reply.Result = PKS_ZC_ITEM_USE.RESULT.FAILED_NOTFOUND_ITEM;
                else if (use == null)
                    reply.Result = PKS_ZC_ITEM_USE.RESULT.FAILED_CANNOTUSETHIS;
                else if (card.GetInt("levelLimit") > c.Info.level)
                    reply.Result = PKS_ZC_ITEM_USE.RESULT.FAILED_LEVELLIMIT;
                else
                {
                    reply.TypeId = item.type_id;
                    Take(c, item.type_id, num);
                    for (int i = 0; i < num; i++)
                        foreach (KeyValuePair<int, int> drawn in Draw(use.GetString("Reward")))
                        {
                            Grant(c, drawn.Key, drawn.Value);
                            reply.Ids.Add(drawn.Key);
                            reply.Nums.Add(drawn.Value);
                        }
                    Flush(link, c);
                }
            }
            Log.Write(c.Info.charName + " uses " + req.Uid + ": " + reply.Result);
            link.Send(reply);
        }

        // Sold for the Card row's Cost a piece, in its SaleType currency; nothing worn is sold.
        private void OnItemSell(Link link, PKS_CZ_ITEM_SELL req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_ITEM_SELL reply = new PKS_ZC_ITEM_SELL();
            lock (world)
            {
                List<PKS_ZC_ITEM> sold = new List<PKS_ZC_ITEM>();
                foreach (ulong uid in req.Uids)
                {
                    PKS_ZC_ITEM item = Find(c, uid);
                    if (item != null && item.equip_index >= 0)
                        reply.Result = PKS_ZC_ITEM_SELL.RESULT.FAILED_EQUIPED_ITEM;
                    else if (item != null)
                        sold.Add(item);
                }
                if (reply.Result == PKS_ZC_ITEM_SELL.RESULT.RESULT_OK)
                {
                    PKS_ZC_CARD_REMOVE removed = new PKS_ZC_CARD_REMOVE();
                    foreach (PKS_ZC_ITEM item in sold)
                    {
                        Data card = Row("Card", item.type_id);
                        Grant(c, card.GetInt("SaleType"), card.GetInt("Cost") * item.pileNum);
                        c.Items.Remove(item);
                        removed.card_uid_list.Add(item.uid);
                    }
                    link.Send(removed);
                    Flush(link, c);
                }
            }
            Log.Write(c.Info.charName + " sells " + req.Uids.Count + " items: " + reply.Result);
            link.Send(reply);
        }

        // Number of the CardCombin row's card from its materials and price.
        private void OnItemCombine(Link link, PKS_CZ_ITEM_COMBIN req)
        {
            Character c = link.Character;
            Data row = Row("CardCombin", req.TypeId);
            if (c == null || row == null || req.Number <= 0)
                return;
            bool done;
            lock (world)
            {
                int n = req.Number;
                done = Pay(c, row.GetInt("price") * n, row.GetInt("item1"), row.GetInt("count1") * n,
                    row.GetInt("item2"), row.GetInt("count2") * n, row.GetInt("item3"), row.GetInt("count3") * n);
                if (done)
                {
                    Grant(c, req.TypeId, row.GetInt("item_cnt") * n);
                    Flush(link, c);
                }
            }
            Log.Write(c.Info.charName + " combines " + req.Number + " of " + req.TypeId + ": " + (done ? "done" : "lacks the materials or gold"));
            if (done)
                link.Send(new PKS_ZC_ITEM_COMBIN { result = PKS_ZC_ITEM_COMBIN.RESULT.SUCCESS });
        }

        // Number crafts of a CardRandomCombine row: each takes CombinType jewels and the price of
        // that type, and gives the newItem of that type at its rate in 10000.
        private void OnJewelCombine(Link link, PKS_CZ_ITEM_RANDOM_COMBIN req)
        {
            Character c = link.Character;
            Data row = Row("CardRandomCombine", req.TypeId);
            if (c == null || row == null)
                return;
            PKS_ZC_ITEM_RANDOM_COMBIN reply = new PKS_ZC_ITEM_RANDOM_COMBIN();
            lock (world)
            {
                for (int n = 2; n <= 4; n++)
                    if (row.GetInt("type" + n) == req.CombinType && req.CombinType > 0)
                    {
                        string[] made = row.GetString("newItem" + n).Split('|')[0].Split(':');
                        for (int i = 0; i < req.Number && Pay(c, row.GetInt("price" + n), req.TypeId, req.CombinType); i++)
                        {
                            if (Dice.Next(10000) < int.Parse(made[1]))
                            {
                                Grant(c, int.Parse(made[0]), 1);
                                reply.NormalNum++;
                            }
                            else
                                reply.FailNum++;
                        }
                    }
                Flush(link, c);
            }
            Log.Write(c.Info.charName + " combines jewels " + req.TypeId + " by " + req.CombinType + ": " + reply.NormalNum + " made, " + reply.FailNum + " failed");
            link.Send(reply);
        }

        // Num pieces back into the ItemsUnravel row's materials, for its price a piece.
        private void OnDecompose(Link link, PKS_CZ_ITEM_UNRAVEL req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            bool done = false;
            lock (world)
            {
                PKS_ZC_ITEM item = Find(c, req.Uid);
                Data row = item == null ? null : Row("ItemsUnravel", item.type_id);
                int num = Math.Max(1, req.Num);
                if (row != null && item.equip_index < 0 && item.pileNum >= num && Pay(c, row.GetInt("price") * num))
                {
                    item.pileNum -= num;
                    c.Changed.Add(item);
                    c.Items.RemoveAll(other => other.pileNum <= 0);
                    Grant(c, row.GetInt("item1"), row.GetInt("count1") * num);
                    Flush(link, c);
                    done = true;
                }
            }
            Log.Write(c.Info.charName + " decomposes " + req.Uid + ": " + (done ? "done" : "refused"));
            if (done)
                link.Send(new PKS_ZC_ITEM_UNRAVEL { result = PKS_ZC_ITEM_UNRAVEL.RESULT.SUCCESS });
        }

        // Number of the EquipForge row's item from its mould, materials and price.
        private void OnForge(Link link, PKS_CZ_ITEM_FORGE req)
        {
            Character c = link.Character;
            Data row = Row("EquipForge", req.TypeId);
            if (c == null || row == null)
                return;
            PKS_ZC_ITEM_FORGE reply = new PKS_ZC_ITEM_FORGE { result = PKS_ZC_ITEM_FORGE.RESULT.FAIL };
            lock (world)
            {
                int n = Math.Max(1, req.Number);
                if (Pay(c, row.GetInt("price") * n, row.GetInt("item1"), row.GetInt("count1") * n,
                    row.GetInt("item2"), row.GetInt("count2") * n, row.GetInt("item3"), row.GetInt("count3") * n))
                {
                    Grant(c, req.TypeId, n);
                    Flush(link, c);
                    reply.result = PKS_ZC_ITEM_FORGE.RESULT.SUCCESS;
                }
            }
            Log.Write(c.Info.charName + " forges " + req.TypeId + ": " + reply.result);
            link.Send(reply);
        }

        // The EquipRefine row of its refine level, up to the Card row's Refine_Max_Lv.
        private void OnRefine(Link link, PKS_CZ_EQUIP_STRENGTHEN req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            bool done = false;
            lock (world)
            {
                PKS_ZC_ITEM item = Find(c, req.ItemUid);
                Data card = item == null ? null : Row("Card", item.type_id);
                Data row = card == null ? null : Row("EquipRefine", Strengthen(item).StrengthenLevel);
                if (row != null && item.Strengthen.StrengthenLevel < card.GetInt("Refine_Max_Lv")
                    && Pay(c, row.GetInt("Cost"), row.GetInt("ItemID1"), row.GetInt("Num1"), row.GetInt("ItemID2"), row.GetInt("Num2")))
                {
                    item.Strengthen.StrengthenLevel++;
                    c.Changed.Add(item);
                    Flush(link, c);
                    done = true;
                }
            }
            Log.Write(c.Info.charName + " refines " + req.ItemUid + ": " + (done ? "done" : "refused"));
            if (done)
                link.Send(new PKS_ZC_EQUIP_STRENGTHEN { ItemUid = req.ItemUid, Result = PKS_ZC_EQUIP_STRENGTHEN.RESULT.RESULT_OK });
        }

        // The EquipRaiseStar row of its star, up to the Card row's MaxRaiseStar.
        private void OnRaiseStar(Link link, PKS_CZ_EQUIP_STAR req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            bool done = false;
            lock (world)
            {
                PKS_ZC_ITEM item = Find(c, req.ItemUid);
                Data card = item == null ? null : Row("Card", item.type_id);
                Data row = card == null ? null : Row("EquipRaiseStar", Strengthen(item).StarLevel);
                if (row != null && item.Strengthen.StarLevel < card.GetInt("MaxRaiseStar")
                    && Pay(c, row.GetInt("Cost"), row.GetInt("ItemID"), row.GetInt("Num")))
                {
                    item.Strengthen.StarLevel++;
                    c.Changed.Add(item);
                    Flush(link, c);
                    done = true;
                }
            }
            Log.Write(c.Info.charName + " raises the star of " + req.ItemUid + ": " + (done ? "done" : "refused"));
            if (done)
                link.Send(new PKS_ZC_EQUIP_STAR { ItemUid = req.ItemUid, Result = PKS_ZC_EQUIP_STAR.RESULT.SUCCESS });
        }

        // A jewel of the bag into a socket; the jewel it held goes back to the bag.
        private void OnInlay(Link link, PKS_CZ_EQUIP_MOSAIC req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            int result = 1;
            lock (world)
            {
                PKS_ZC_ITEM item = Find(c, req.ItemUid);
                List<int> sockets = item == null ? null : Strengthen(item).Mosaics;
                if (sockets != null && req.SlotId >= 0 && req.SlotId < sockets.Count && Pay(c, 0, req.GemId, 1))
                {
                    Grant(c, sockets[req.SlotId], 1);
                    sockets[req.SlotId] = req.GemId;
                    c.Changed.Add(item);
                    Flush(link, c);
                    result = 0;
                }
            }
            Log.Write(c.Info.charName + " inlays " + req.GemId + " into " + req.ItemUid + ": " + (result == 0 ? "done" : "refused"));
            link.Send(new PKS_ZC_EQUIP_MOSAIC { Result = result });
        }

        // A baptize of the grade's tier: the EquipBaptizeCost row's Lock{locks} ("item:one:ten")
        // paid, each unlocked line a stat of the EquipBaptize row (NatureK "min:mid:max").
        private void OnBaptize(Link link, PKS_CZ_EQUIP_BATPIZE req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            int result = 0;
            lock (world)
            {
                PKS_ZC_ITEM item = Find(c, req.ItemUid);
                bool[] locks = { req.lockindex1, req.lockindex2, req.lockindex3 };
                int locked = Array.FindAll(locks, l => l).Length;
                Data cost = Row("EquipBaptizeCost", req.grade);
                Data natures = Row("EquipBaptize", req.grade);
                string[] pay = cost == null ? new string[0] : cost.GetString("Lock" + locked).Split(':');
                if (item != null && natures != null && pay.Length == 3 && Pay(c, 0, int.Parse(pay[0]), int.Parse(pay[1])))
                {
                    List<PKS_ZC_BAPTIZE_NatureGrade> tiers = Strengthen(item).baptizes;
                    while (tiers.Count < req.grade)
                    {
                        PKS_ZC_BAPTIZE_NatureGrade tier = new PKS_ZC_BAPTIZE_NatureGrade();
                        for (int i = 0; i < 3; i++)
                            tier.Natures.Add(new PKS_ZC_BAPTIZE_Nature { id = -1, value = -1 });
                        tiers.Add(tier);
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (locks[i])
                            continue;
                        int k = Dice.Next(1, 11);
                        string[] range = natures.GetString("Nature" + k).Split(':');
                        tiers[req.grade - 1].Natures[i] = new PKS_ZC_BAPTIZE_Nature { id = k, value = Dice.Next(int.Parse(range[0]), int.Parse(range[range.Length - 1]) + 1) };
                    }
                    c.Changed.Add(item);
                    Flush(link, c);
                    result = 1;
                }
            }
            Log.Write(c.Info.charName + " baptizes " + req.ItemUid + " at grade " + req.grade + ": " + (result == 1 ? "done" : "refused"));
            link.Send(new PKS_ZC_EQUIP_BATPIZE { Result = result });
        }

        private static PKS_ZC_PET FindPet(Character c, ulong uid)
        {
            return c.Pets.Find(p => p.Uid == uid);
        }

        private static void SendPets(Link link, params PKS_ZC_PET[] pets)
        {
            PKS_ZC_UPDATE_PET_LIST update = new PKS_ZC_UPDATE_PET_LIST();
            update.Pets.AddRange(pets);
            link.Send(update);
        }

        // A new pet of a Pet row, the character's.
        private PKS_ZC_PET NewPet(Character c, Data row)
        {
            PKS_ZC_PET pet = new PKS_ZC_PET { Uid = (ulong)world.NextUid(), TypeId = row.ID, Type = row.GetInt("Type"), Level = 1, PileNum = 1, EquipIndex = -1, Strengthen = new PKS_ZC_PET.StrengthenInfo() };
            c.Pets.Add(pet);
            return pet;
        }

        // The draws of PetConfig: the fruit's free while FruitFreeNum lasts, else FruitCostOne (or
        // FruitCostTen for ten) gold; the crystal's CrystalCostOne (CrystalCostTen) diamonds (its
        // free draw, a day from the last, is not kept); each draw a pet of the Pet table.
        private void OnPetDraw(Link link, PKS_CZ_PET_TREASURE req)
        {
            Character c = link.Character;
            Data config = Row("PetConfig", 1);
            if (c == null || config == null)
                return;
            PKS_ZC_PET_TREASURE reply = new PKS_ZC_PET_TREASURE { Result = PKS_ZC_PET_TREASURE.RESULT.FAIL };
            lock (world)
            {
                if (c.FruitFree < 0)
                    c.FruitFree = config.GetInt("FruitFreeNum");
                int count = req.BuyNum == 10 ? 10 : 1;
                string kind = req.IsDiamond ? "Crystal" : "Fruit";
                int cost = req.IsFree ? 0 : config.GetInt(kind + (count == 10 ? "CostTen" : "CostOne"));
                List<Data> pool = new List<Data>();
                foreach (Data row in Rows("Pet"))
                    if (row.GetInt("SubType") == 1)
                        pool.Add(row);
                if (req.IsDiamond ? !req.IsFree && pool.Count > 0 && Pay(c, "Diamond", cost) : (!req.IsFree || c.FruitFree > 0) && pool.Count > 0 && Pay(c, cost))
                {
                    if (req.IsFree)
                        c.FruitFree--;
                    List<PKS_ZC_PET> drawn = new List<PKS_ZC_PET>();
                    for (int i = 0; i < count; i++)
                    {
                        Data pet = pool[Dice.Next(pool.Count)];
                        drawn.Add(NewPet(c, pet));
                        reply.TypeIds.Add(pet.ID);
                        reply.Nums.Add(1);
                    }
                    SendPets(link, drawn.ToArray());
                    Flush(link, c);
                    reply.Result = PKS_ZC_PET_TREASURE.RESULT.SUCCESS;
                }
                string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                reply.FruitFreeNum = c.FruitFree;
                reply.FruitTime = now;
                reply.CrystalTime = now;
            }
            Log.Write(c.Info.charName + " draws " + req.BuyNum + " pets" + (req.IsFree ? " free" : "") + (req.IsDiamond ? " for diamonds" : "") + ": " + reply.Result);
            link.Send(reply);
        }

        // A pet sent to fight takes the first free fighting slot (1 to 3, each open from the level
        // of its Limit row, 75 to 77), the slot the local battle places it by; rested, it leaves it.
        private void OnPetFight(Link link, PKS_CZ_PET_FIGHTING req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            lock (world)
            {
                PKS_ZC_PET pet = FindPet(c, req.Uid);
                if (pet == null)
                    return;
                int slot = -1;
                for (int i = 1; req.IsFighting && slot < 0 && i <= 3; i++)
                {
                    Data open = Row("Limit", 74 + i);
                    if (pet.EquipIndex == i || open != null && open.GetInt("level") <= c.Info.level && !c.Pets.Exists(p => p.EquipIndex == i))
                        slot = i;
                }
                if (req.IsFighting && slot < 0)
                {
                    Log.Write(c.Info.charName + " has no free fighting slot for pet " + req.Uid);
                    return;
                }
                pet.EquipIndex = slot;
                SendPets(link, pet);
            }
            Log.Write(c.Info.charName + (req.IsFighting ? " sends pet " : " rests pet ") + req.Uid);
            link.Send(new PKS_ZC_PET_FIGHTING { Result = PKS_ZC_PET_FIGHTING.RESULT.SUCCEEDED });
        }

        // Pet food (the Card row's PetEXP a piece). The pet's Exp is its total: a PetLevel row's
        // EXP is the total that ends its level.
        private void OnPetFeed(Link link, PKS_CZ_PET_GAIN_EXP req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_PET_GAIN_EXP reply = new PKS_ZC_PET_GAIN_EXP { Result = PKS_ZC_PET_GAIN_EXP.RESULT.FAIL };
            lock (world)
            {
                PKS_ZC_PET pet = FindPet(c, req.Uid);
                PKS_ZC_ITEM food = Find(c, req.ItemUid);
                Data card = food == null ? null : Row("Card", food.type_id);
                int num = Math.Max(1, req.ItemNum);
                if (pet != null && card != null && card.GetInt("PetEXP") > 0 && Pay(c, 0, food.type_id, num))
                {
                    pet.Strengthen.Exp += card.GetInt("PetEXP") * num;
                    while (Row("PetLevel", pet.Level) != null && Row("PetLevel", pet.Level + 1) != null && pet.Strengthen.Exp >= Row("PetLevel", pet.Level).GetInt("EXP"))
                        pet.Level++;
                    SendPets(link, pet);
                    Flush(link, c);
                    reply.Result = PKS_ZC_PET_GAIN_EXP.RESULT.OK;
                }
            }
            Log.Write(c.Info.charName + " feeds pet " + req.Uid + ": " + reply.Result);
            link.Send(reply);
        }

        // The PetRaiseStar row of its star: Cost gold and Num of ItemID.
        private void OnPetRaiseStar(Link link, PKS_CZ_PET_RAISE_STAR req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_PET_RAISE_STAR reply = new PKS_ZC_PET_RAISE_STAR { Result = PKS_ZC_PET_RAISE_STAR.RESULT.FAIL };
            lock (world)
            {
                PKS_ZC_PET pet = FindPet(c, req.Uid);
                Data row = pet == null ? null : Row("PetRaiseStar", pet.Strengthen.StarLevel);
                if (row != null && Row("PetRaiseStar", pet.Strengthen.StarLevel + 1) != null && Pay(c, row.GetInt("Cost"), row.GetInt("ItemID"), row.GetInt("Num")))
                {
                    pet.Strengthen.StarLevel++;
                    SendPets(link, pet);
                    Flush(link, c);
                    reply.Result = PKS_ZC_PET_RAISE_STAR.RESULT.SUCCESS;
                    reply.Num = pet.Strengthen.StarLevel;
                }
            }
            Log.Write(c.Info.charName + " raises the star of pet " + req.Uid + ": " + reply.Result);
            link.Send(reply);
        }

        // A mount of PetMounts at its LevelLimit: free with ActivateType 0, else as its Condition
        // ("key:amount") asks, the keys as the mount screen reads them: 1 a VIP level (of the VIP
        // exp kept), 2 the camp leader, 3 gold, 4 diamonds, any other an item of the bag.
        private void OnActivateMount(Link link, PKS_CZ_ACTIVATE_MOUNTS req)
        {
            Character c = link.Character;
            Data row = Row("PetMounts", req.TypeId);
            if (c == null || row == null)
                return;
            PKS_ZC_ACTIVATE_MOUNTS reply = new PKS_ZC_ACTIVATE_MOUNTS();
            lock (world)
            {
                string[] condition = row.GetString("Condition").Split(':');
                int key = row.GetInt("ActivateType") == 0 || condition.Length != 2 ? 0 : int.Parse(condition[0]);
                int amount = key == 0 ? 0 : int.Parse(condition[1]);
                if (c.Mounts.Exists(m => m.TypeId == req.TypeId))
                    reply.Result = PKS_ZC_ACTIVATE_MOUNTS.RESULT.FAIL;
                else if (row.GetInt("LevelLimit") > c.Info.level)
                    reply.Result = PKS_ZC_ACTIVATE_MOUNTS.RESULT.LEVEL_ERROR;
                else if (key == 1 && VipLevel(c) < amount)
                    reply.Result = PKS_ZC_ACTIVATE_MOUNTS.RESULT.VIP_LEVEL_ERROR;
                else if (key == 2)
                    // No character leads a camp here (the entry's character info says so).
                    reply.Result = PKS_ZC_ACTIVATE_MOUNTS.RESULT.LEADER_ERROR;
                else if (key == Gold && !Pay(c, amount))
                    reply.Result = PKS_ZC_ACTIVATE_MOUNTS.RESULT.GOLD_ERROR;
                else if (key == (int)CurrenciesType.Diamond && !Pay(c, "Diamond", amount))
                    reply.Result = PKS_ZC_ACTIVATE_MOUNTS.RESULT.DIAMOND_ERROR;
                else if (key > 4 && !Pay(c, 0, key, amount))
                    reply.Result = PKS_ZC_ACTIVATE_MOUNTS.RESULT.FAIL;
                else
                {
                    GiveMount(link, c, req.TypeId);
                    Flush(link, c);
                }
            }
            Log.Write(c.Info.charName + " unlocks mount " + req.TypeId + ": " + reply.Result);
            link.Send(reply);
        }

        // A mount of a type given (one it has already stays) and sent.
        private void GiveMount(Link link, Character c, int typeId)
        {
            PKS_ZC_MOUNT_PET mount = c.Mounts.Find(m => m.TypeId == typeId);
            if (mount == null)
                c.Mounts.Add(mount = new PKS_ZC_MOUNT_PET { Uid = (ulong)world.NextUid(), TypeId = typeId, Level = 1, EquipIndex = -1 });
            PKS_ZC_UPDATE_MOUNT_PET_LIST update = new PKS_ZC_UPDATE_MOUNT_PET_LIST();
            update.Pets.Add(mount);
            link.Send(update);
        }

        // The mount asked is ridden, the one ridden is left; riding one leaves the other.
        private void OnRide(Link link, PKS_CZ_PET_MOUNTS req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            lock (world)
            {
                PKS_ZC_MOUNT_PET mount = c.Mounts.Find(m => m.TypeId == req.TypeId);
                if (mount == null)
                    return;
                PKS_ZC_UPDATE_PET_LIST update = new PKS_ZC_UPDATE_PET_LIST();
                foreach (PKS_ZC_MOUNT_PET m in c.Mounts)
                {
                    m.EquipIndex = m == mount && m.EquipIndex < 0 ? 0 : -1;
                    Data row = Row("PetMounts", m.TypeId);
                    update.Pets.Add(new PKS_ZC_PET { Uid = m.Uid, TypeId = m.TypeId, Type = row.GetInt("Type"), Level = m.Level, PileNum = 1, EquipIndex = m.EquipIndex });
                }
                link.Send(update);
                Log.Write(c.Info.charName + (mount.EquipIndex == 0 ? " rides mount " : " leaves mount ") + req.TypeId);
            }
            link.Send(new PKS_ZC_PET_MOUNTS { Result = PKS_ZC_PET_MOUNTS.RESULT.SUCCESS });
        }

        // A skill of its job one level up, below the character's level, for the SkillCost row of
        // the next level in gold.
        private void OnSkillUp(Link link, PKS_CZ_SKILLUP req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_SKILLUP reply = new PKS_ZC_SKILLUP { Result = (PKS_ZC_SKILLUP.RESULT)1, skillid = req.skillid };
            lock (world)
            {
                int level;
                if (!c.SkillLevels.TryGetValue(req.skillid, out level))
                    level = 1;
                Data cost = Row("SkillCost", level + 1);
                if (Row("Skill", req.skillid) != null && cost != null && c.Info.level > level && Pay(c, cost.GetInt("cost")))
                {
                    c.SkillLevels[req.skillid] = level + 1;
                    reply.Result = PKS_ZC_SKILLUP.RESULT.OK;
                    Flush(link, c);
                }
                reply.skilllevel = c.SkillLevels.TryGetValue(req.skillid, out level) ? level : 1;
            }
            Log.Write(c.Info.charName + " levels skill " + req.skillid + ": " + reply.Result + ", level " + reply.skilllevel);
            link.Send(reply);
        }

        // Into a next job of its Job row (NextJob "a|b"), at the target row's JobLevel.
        private void OnChangeJob(Link link, PKS_CC_CHANGEJOB req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            Data now = Row("Job", c.Info.jobID);
            Data next = Row("Job", req.job);
            PKS_CC_CHANGEJOB reply = new PKS_CC_CHANGEJOB { job = req.job, sex = req.sex, result = (PKS_CC_CHANGEJOB.RESULT)1 };
            lock (world)
            {
                if (now != null && next != null && Array.IndexOf(now.GetString("NextJob").Split('|'), req.job) >= 0 && c.Info.level >= next.GetInt("JobLevel"))
                {
                    c.Info.jobID = req.job;
                    reply.result = PKS_CC_CHANGEJOB.RESULT.SUCCESS;
                }
            }
            Log.Write(c.Info.charName + " changes job to " + req.job + " at level " + c.Info.level + ": " + reply.result);
            link.Send(reply);
            if (reply.result == PKS_CC_CHANGEJOB.RESULT.SUCCESS)
            {
                PKS_ZC_CHAR_ALL_INFO all = AllInfo(c);
                link.Send(new PKS_ZC_CHARACTER_CHANGEJOB { info = all.info, nature = all.nature });
            }
        }
    }

    public partial class Character
    {
        // Items changed by the request in hand, sent with its reply.
        public readonly List<PKS_ZC_ITEM> Changed = new List<PKS_ZC_ITEM>();
        public bool LevelledUp;
    }
}
