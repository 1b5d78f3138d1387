// Stand-in for the game's zone server, its shops and rewards: at entry the recharge state (VIP exp,
// the VIP gifts taken; the SDK stand-in answers every purchase unpaid, so nothing is ever
// recharged), the welfare state (seven-day, sign-in, level and online rewards, red packet wall)
// and the offline time; the shops of Shop and ShopGoods (open, refresh for diamonds, buy), the VIP
// and first-recharge gifts, the seven-day, sign-in, level and online rewards, the luck draws of
// Turntable and TurntableExt, the red packet wall (opened, reset), the mail box and the offline
// rewards of Offline, and the gift mount and pet of PetConfig (LegendMounts, LegendPets). Rewards
// whose reply carries nothing but their id (a luck draw's prize, a red packet's) come by mail, with
// the mail's ATTACH_TYPE attachments: coins by Currencies id, items as Card ids.
using System;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;

namespace GameServer
{
    public partial class Character
    {
        public int VipExp;
        public readonly List<int> VipGiftsTaken = new List<int>();
        // The goods each shop has on sale, and the pieces bought of each goods since the shop's last draw.
        public readonly Dictionary<int, List<int>> ShopGoods = new Dictionary<int, List<int>>();
        public readonly Dictionary<int, int> GoodsBought = new Dictionary<int, int>();
        public int SevenDaysTaken;
        public int LevelRewardTaken;
        public int SignMonth;
        public int SignDays;
        public DateTime SignedOn;
        // The online rewards: the OnlineReward day, the gifts of it taken, the day the last was
        // taken, and since when the wait for the next runs (the entry or the last gift).
        public int OnlineDay = 1;
        public int OnlineTaken;
        public DateTime OnlineTakenOn;
        public DateTime OnlineSince;
        // When it last entered or left the world (back to the barrack, its link gone): the minutes
        // since count as offline at the next entry; the offline minutes not yet claimed.
        public DateTime LastSeen;
        public int OfflineMinutes;
        public int NormalDrawPoints;
        public int AdvancedDrawPoints;
        public int NormalDiamondDraws;
        public int AdvancedDiamondDraws;
        public string RedPackets = string.Empty;
        public int RedPacketsToday;
        public int RedPacketsEver;
        public DateTime RedPacketsOn;
        public int RedPacketResets;
        public readonly List<Mail> Mails = new List<Mail>();
        // When the gift mount was taken (default until then), and whether the gift pet was.
        public DateTime LegendMountTaken;
        public bool LegendPetTaken;
    }

    /// <summary>A mail of a character's box: its text and attachments (coins by Currencies id, Card items).</summary>
    public class Mail
    {
        public int Uid;
        public string Title;
        public string Content;
        public string Sender;
        public DateTime Sent;
        public bool IsRead;
        public bool IsReceive;
        public readonly Dictionary<int, int> Coins = new Dictionary<int, int>();
        public readonly Dictionary<int, int> Items = new Dictionary<int, int>();
    }

    public partial class Zone
    {
        private static readonly Random random = new Random();
        // The prizes drawn of each luck draw group, by whom, for its history.
        private static readonly Dictionary<int, List<PKS_ZC_TURNTABLE_ITEM>> draws = new Dictionary<int, List<PKS_ZC_TURNTABLE_ITEM>>();

        partial void ShopHandlers(Port port)
        {
            port.On<PKS_CZ_GET_SHOP>(OnGetShop);
            port.On<PKS_CZ_OPEN_SHOP>(OnOpenShop);
            port.On<PKS_CC_CARD_BUY>(OnBuy);
            port.On<PKS_CZ_GET_VIP_REWARD>(OnVipReward);
            port.On<PKS_CZ_GET_FIRST_REWARD>(OnFirstReward);
            port.On<PKS_CZ_GET_FIRST_SEVEN_DAILY>(OnSevenDays);
            port.On<PKS_CZ_GET_SIGNING_DAILY>(OnSign);
            port.On<PKS_CZ_GET_LEVEL_REWARD>(OnLevelReward);
            port.On<PKS_CZ_GET_TURNTABLE_HISTORY>(OnDrawHistory);
            port.On<PKS_CZ_GET_TURNTABLE_REWARD>(OnDraw);
            port.On<PKS_CZ_GET_DIAMOND_TURNTABLE_REWARD>(OnDiamondDraw);
            port.On<PKS_CZ_GET_REDPACKET_WALL>(OnRedPacket);
            port.On<PKS_CZ_RESET_REDPACKET_WALL>(OnRedPacketReset);
            port.On<PKS_CZ_GET_ONLINE_REWARD>(OnOnlineReward);
            port.On<PKS_CZ_GET_WELFARE>(OnGetWelfare);
            port.On<PKS_CZ_EMAIL_OPENE_BOX>(OnMailBox);
            port.On<PKS_CZ_EMAIL_READ>(OnMailRead);
            port.On<PKS_CZ_PICKUP_ATTACHMENT>(OnMailAttachment);
            port.On<PKS_CZ_GET_OFFLINE_REWARD>(OnOfflineReward);
            port.On<PKS_CZ_GET_LEGEND_MOUNTS>(OnLegendGift);
        }

        partial void ShopAtEntry(Link link, Character c)
        {
            DateTime now = DateTime.Now;
            lock (world)
            {
                if (c.LastSeen != default(DateTime))
                    c.OfflineMinutes += (int)(now - c.LastSeen).TotalMinutes;
                c.LastSeen = now;
                c.OnlineSince = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
            }
            link.Send(Recharge(c));
            link.Send(Welfare(c, now));
            if (c.OfflineMinutes > 0)
                link.Send(new PKS_ZC_OFFLINE_REWARD_INFO { rewardCount = c.OfflineMinutes, totalOfflineMinuntes = c.OfflineMinutes, offlineMinutes = c.OfflineMinutes });
        }

        private PKS_ZC_WELFARE Welfare(Character c, DateTime now)
        {
            return new PKS_ZC_WELFARE
            {
                ChristmasSeven = Holiday(now),
                FirstSeven = SevenDays(c),
                GoddessPool = new PKS_ZC_GODDESS_POOL { State = string.Empty },
                Level = new PKS_ZC_LEVEL_REWARD { ReceiveLevel = c.LevelRewardTaken },
                Online = Online(c),
                RedPacketWall = RedPacketWall(c),
                Signing = Signing(c),
            };
        }

        // Asked again when the client's day turns: the welfare state of the new day.
        private void OnGetWelfare(Link link, PKS_CZ_GET_WELFARE req)
        {
            if (link.Character != null)
                link.Send(Welfare(link.Character, DateTime.Now));
        }

        // ---------------------------------------------------------------- shops

        // The goods that the shop's row names (its Goods) and ShopGoods holds.
        private static List<int> ShopGoodsOf(Data shop)
        {
            List<int> pool = new List<int>();
            foreach (string id in shop.GetString("Goods").Split('|'))
                if (Row("ShopGoods", Int(id)) != null)
                    pool.Add(Int(id));
            return pool;
        }

        // The goods on sale: GoodsNum of the shop's goods drawn at random.
        private static List<int> DrawGoods(Data shop)
        {
            List<int> pool = ShopGoodsOf(shop);
            int count = Math.Min(shop.GetInt("GoodsNum"), pool.Count);
            while (pool.Count > count)
                pool.RemoveAt(random.Next(pool.Count));
            return pool;
        }

        private static int Int(string s)
        {
            int n;
            int.TryParse(s, out n);
            return n;
        }

        private void OnGetShop(Link link, PKS_CZ_GET_SHOP req)
        {
            Data shop = Row("Shop", req.shop_type);
            if (link.Character == null || shop == null)
                return;
            PKS_ZC_GET_SHOP reply = new PKS_ZC_GET_SHOP();
            lock (world)
                reply.goods.AddRange(Goods(link.Character, shop));
            link.Send(reply);
        }

        private static List<int> Goods(Character c, Data shop)
        {
            List<int> goods;
            if (!c.ShopGoods.TryGetValue(shop.ID, out goods))
                c.ShopGoods[shop.ID] = goods = DrawGoods(shop);
            return goods;
        }

        // Opened, or refreshed by hand for the shop's RefreshCost of diamonds (RefreshType 2).
        private void OnOpenShop(Link link, PKS_CZ_OPEN_SHOP req)
        {
            Character c = link.Character;
            Data shop = Row("Shop", req.shop_type);
            if (c == null || shop == null)
                return;
            int cost = shop.GetInt("RefreshCost");
            PKS_ZC_OPEN_SHOP reply = new PKS_ZC_OPEN_SHOP { shop_type = shop.ID, refreshCost = cost, nextRefreshTime = Time(DateTime.Today.AddDays(1)) };
            lock (world)
            {
                if (req.shoudongRefresh)
                {
                    if (shop.GetInt("RefreshType") != 2 || !Pay(c, "Diamond", cost))
                    {
                        Log.Write(c.Info.charName + " may not refresh shop " + shop.ID);
                        return;
                    }
                    c.ShopGoods[shop.ID] = DrawGoods(shop);
                    // A new draw starts the counts of the shop's goods again.
                    foreach (int id in ShopGoodsOf(shop))
                        c.GoodsBought.Remove(id);
                }
                reply.goods.AddRange(Goods(c, shop));
            }
            Log.Write(c.Info.charName + " opens shop " + shop.ID + (req.shoudongRefresh ? " refreshed" : "") + ": goods " + string.Join(",", reply.goods));
            if (req.shoudongRefresh)
                link.Send(Coins(c));
            link.Send(reply);
        }

        // num lots of a goods on sale, at its Price in its Currency, up to its Limit.
        private void OnBuy(Link link, PKS_CC_CARD_BUY req)
        {
            Character c = link.Character;
            Data shop = Row("Shop", req.shopid);
            Data goods = Row("ShopGoods", req.card_type_id);
            if (c == null)
                return;
            PKS_CC_CARD_BUY reply = new PKS_CC_CARD_BUY { shopid = req.shopid, card_type_id = req.card_type_id, num = req.num };
            lock (world)
            {
                int bought;
                c.GoodsBought.TryGetValue(req.card_type_id, out bought);
                Data coin = goods == null ? null : Row("Currencies", goods.GetInt("Currency"));
                if (shop == null || goods == null || coin == null || req.num <= 0 || !Goods(c, shop).Contains(goods.ID))
                    reply.result = PKS_CC_CARD_BUY.RESULT.FAILED_NOTFOUND_CARD;
                else if (goods.GetInt("Limit") > 0 && bought + req.num > goods.GetInt("Limit"))
                    reply.result = PKS_CC_CARD_BUY.RESULT.FAILED_BUY_FULL;
                else if (!Pay(c, coin.Name, goods.GetInt("Price") * req.num))
                    reply.result = PKS_CC_CARD_BUY.RESULT.FAILED_NOTENOUGH_GOLD;
                else
                {
                    c.GoodsBought[goods.ID] = bought + req.num;
                    List<ulong> had = c.Items.ConvertAll(item => item.uid);
                    Grant(c, goods.GetInt("ItemsID"), goods.GetInt("Num") * req.num);
                    foreach (PKS_ZC_ITEM item in c.Changed)
                        (had.Contains(item.uid) ? reply.itemsupdate : reply.itemsadd).Add(item);
                    c.Changed.Clear();
                    reply.result = PKS_CC_CARD_BUY.RESULT.RESULT_OK;
                }
            }
            Log.Write(c.Info.charName + " buys " + req.num + " of goods " + req.card_type_id + " in shop " + req.shopid + ": " + reply.result);
            link.Send(Coins(c));
            link.Send(reply);
        }

        // ---------------------------------------------------------------- what a character has

        private static bool Pay(Character c, string coin, int amount)
        {
            Data row = Row("Currencies", coin);
            int have = 0;
            if (row == null || !c.Currencies.TryGetValue(row.ID, out have) || have < amount)
                return amount <= 0;
            c.Currencies[row.ID] = have - amount;
            return true;
        }

        private static PKS_ZC_Currencies Coins(Character c)
        {
            PKS_ZC_Currencies coins = new PKS_ZC_Currencies();
            foreach (Data row in Rows("Currencies"))
            {
                int amount;
                c.Currencies.TryGetValue(row.ID, out amount);
                coins.list.Add(new PKS_ZC_Coin { type = row.ID, value = amount });
            }
            return coins;
        }

        // A reward of the tables, "id:type:min:max:ratio|...": coins (Currencies ids) and items
        // (Card ids), each drawn by its ratio in a hundred, its number between min and max.
        private static List<KeyValuePair<int, int>> Draw(string rewards)
        {
            List<KeyValuePair<int, int>> drawn = new List<KeyValuePair<int, int>>();
            foreach (string part in (rewards ?? string.Empty).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] f = part.Split(':');
                if (f.Length < 5 || random.Next(100) >= Int(f[4]))
                    continue;
                drawn.Add(new KeyValuePair<int, int>(Int(f[0]), random.Next(Int(f[2]), Math.Max(Int(f[2]), Int(f[3])) + 1)));
            }
            return drawn;
        }

        // Coins and items to the character (Items.cs: experience levels it up, items pile up), with
        // the updates that tell the client.
        private void Grant(Link link, Character c, List<KeyValuePair<int, int>> rewards)
        {
            lock (world)
            {
                foreach (KeyValuePair<int, int> reward in rewards)
                    Grant(c, reward.Key, reward.Value);
                Flush(link, c);
            }
        }

        // ---------------------------------------------------------------- recharge and VIP

        // Nothing recharged (every purchase answers unpaid): the VIP exp and the VIP gifts taken.
        private static PKS_ZC_VIP_RECHARGE Recharge(Character c)
        {
            PKS_ZC_VIP_RECHARGE msg = new PKS_ZC_VIP_RECHARGE
            {
                firstRechage = -1,
                accumulate_total = c.VipExp,
                normal_accumulate = c.NormalDrawPoints,
                advanced_accumulate = c.AdvancedDrawPoints,
                normal_free_cnt = c.NormalDiamondDraws,
                advanced_free_cnt = c.AdvancedDiamondDraws,
                accumulate_diamond_reward = string.Empty,
                accumulate_reward = string.Empty,
                daily_cost_diamond_reward = string.Empty,
                daily_cost_reward = string.Empty,
                daily_reward = string.Empty,
                growth_fund_reward = string.Empty,
                privilege_gift_reward = string.Empty,
                santo_fund_reward = string.Empty,
            };
            msg.vip_reward_levels.AddRange(c.VipGiftsTaken);
            return msg;
        }

        private static int VipLevel(Character c)
        {
            int level = 0;
            foreach (Data row in Rows("VIP"))
                if (c.VipExp >= row.GetInt("Exp"))
                    level = Math.Max(level, row.ID);
            return level;
        }

        // The gift of a VIP level reached and not yet taken; any other claim gets no gift.
        private void OnVipReward(Link link, PKS_CZ_GET_VIP_REWARD req)
        {
            Character c = link.Character;
            Data vip = Row("VIP", req.VipLevel);
            if (c == null)
                return;
            lock (world)
            {
                if (vip == null || req.VipLevel > VipLevel(c) || c.VipGiftsTaken.Contains(req.VipLevel))
                {
                    Log.Write(c.Info.charName + " is refused the gift of VIP " + req.VipLevel + " at VIP " + VipLevel(c));
                    return;
                }
                c.VipGiftsTaken.Add(req.VipLevel);
            }
            Grant(link, c, Draw(vip.GetString("Reward")));
            Log.Write(c.Info.charName + " takes the gift of VIP " + req.VipLevel);
            link.Send(new PKS_ZC_GET_VIP_REWARD { Result = PKS_ZC_GET_VIP_REWARD.RESULT.SUCCESS });
        }

        // Nothing was ever recharged, so there is no first-recharge gift to take.
        private void OnFirstReward(Link link, PKS_CZ_GET_FIRST_REWARD req)
        {
            if (link.Character == null)
                return;
            Log.Write(link.Character.Info.charName + " has no first recharge gift");
            link.Send(new PKS_ZC_GET_FIRST_REWARD { Result = 1 });
        }

        // ---------------------------------------------------------------- welfare

        // The holiday's days (WelfareConfig ChristmasStart..ChristmasEnd) passed so far.
        private static PKS_ZC_CHRISTMAS_SEVEN_DAILY Holiday(DateTime now)
        {
            Data config = Row("WelfareConfig", 1);
            DateTime start;
            int days = 0;
            if (config != null && DateTime.TryParse(config.GetString("ChristmasStart"), out start) && now >= start)
                days = Math.Min((now.Date - start.Date).Days + 1, (DateTime.Parse(config.GetString("ChristmasEnd")).Date - start.Date).Days);
            return new PKS_ZC_CHRISTMAS_SEVEN_DAILY { MaxDay = days };
        }

        // A day of the FirstSevenDailyReward table for each day since the character was created.
        private static PKS_ZC_FIRST_SEVEN_DAILY SevenDays(Character c)
        {
            return new PKS_ZC_FIRST_SEVEN_DAILY { MaxDay = (DateTime.Today - c.Created.Date).Days + 1, ReceiveDay = c.SevenDaysTaken };
        }

        private void OnSevenDays(Link link, PKS_CZ_GET_FIRST_SEVEN_DAILY req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            Data day;
            lock (world)
            {
                day = Row("FirstSevenDailyReward", c.SevenDaysTaken + 1);
                if (day != null && c.SevenDaysTaken < SevenDays(c).MaxDay)
                    c.SevenDaysTaken++;
                else
                    day = null;
            }
            Log.Write(c.Info.charName + (day == null ? " has no seven-day reward to take" : " takes the seven-day reward of day " + day.ID));
            if (day != null)
                Grant(link, c, Draw(day.GetString("Reward")));
            link.Send(SevenDays(c));
        }

        // The SigningReward rows of this month: one a day the character has been in the month.
        private static PKS_ZC_SIGNING_DAILY Signing(Character c)
        {
            DateTime today = DateTime.Today;
            DateTime first = new DateTime(today.Year, today.Month, 1);
            if (c.SignMonth != today.Month)
            {
                c.SignMonth = today.Month;
                c.SignDays = 0;
            }
            int days = (today - (c.Created.Date > first ? c.Created.Date : first)).Days + 1;
            return new PKS_ZC_SIGNING_DAILY { Month = today.Month, MaxDay = Math.Min(days, c.SignDays + (c.SignedOn == today ? 0 : 1)), ReceiveDay = c.SignDays };
        }

        private void OnSign(Link link, PKS_CZ_GET_SIGNING_DAILY req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            Data sign = null;
            PKS_ZC_SIGNING_DAILY state;
            lock (world)
            {
                state = Signing(c);
                if (state.ReceiveDay < state.MaxDay)
                    foreach (Data row in Rows("SigningReward"))
                        if (row.GetInt("Month") == state.Month && row.GetInt("Times") == c.SignDays + 1)
                            sign = row;
                if (sign != null)
                {
                    c.SignDays++;
                    c.SignedOn = DateTime.Today;
                    state = Signing(c);
                }
            }
            Log.Write(c.Info.charName + (sign == null ? " has signed in today" : " signs in for the " + sign.GetInt("Times") + ". time this month"));
            if (sign != null)
                Grant(link, c, Draw(sign.GetString("Reward")));
            link.Send(state);
        }

        // The next LevelReward row that the character's level reaches.
        private void OnLevelReward(Link link, PKS_CZ_GET_LEVEL_REWARD req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            Data next = null;
            lock (world)
            {
                foreach (Data row in Rows("LevelReward"))
                    if (row.GetInt("Level") > c.LevelRewardTaken && (next == null || row.GetInt("Level") < next.GetInt("Level")))
                        next = row;
                if (next != null && next.GetInt("Level") <= c.Info.level)
                    c.LevelRewardTaken = next.GetInt("Level");
                else
                    next = null;
            }
            Log.Write(c.Info.charName + (next == null ? " has no level reward to take" : " takes the level reward of level " + next.GetInt("Level")));
            if (next != null)
                Grant(link, c, Draw(next.GetString("Reward")));
            link.Send(new PKS_ZC_LEVEL_REWARD { ReceiveLevel = c.LevelRewardTaken });
        }

        // The online rewards of the day (OnlineReward rows of its Day, by Times): on a new day, the
        // last day's all taken, the next day's come.
        private PKS_ZC_ONLINE_REWARD Online(Character c)
        {
            lock (world)
            {
                if (OnlineGift(c.OnlineDay, c.OnlineTaken + 1) == null && c.OnlineTakenOn < DateTime.Today && OnlineGift(c.OnlineDay + 1, 1) != null)
                {
                    c.OnlineDay++;
                    c.OnlineTaken = 0;
                }
                return new PKS_ZC_ONLINE_REWARD { Day = c.OnlineDay, ReceiveTime = c.OnlineTaken, GetTime = Time(c.OnlineSince) };
            }
        }

        private static Data OnlineGift(int day, int times)
        {
            foreach (Data row in Rows("OnlineReward"))
                if (row.GetInt("Day") == day && row.GetInt("Times") == times)
                    return row;
            return null;
        }

        // The next gift of the day, once its Second have passed online since the entry or the last gift.
        private void OnOnlineReward(Link link, PKS_CZ_GET_ONLINE_REWARD req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            DateTime now = DateTime.Now;
            Data gift;
            lock (world)
            {
                Online(c);
                gift = OnlineGift(c.OnlineDay, c.OnlineTaken + 1);
                if (gift != null && (now - c.OnlineSince).TotalSeconds >= gift.GetInt("Second"))
                {
                    c.OnlineTaken++;
                    c.OnlineTakenOn = DateTime.Today;
                    c.OnlineSince = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
                }
                else
                    gift = null;
            }
            Log.Write(c.Info.charName + (gift == null ? " has no online reward to take yet" : " takes the online reward " + gift.GetInt("Times") + " of day " + c.OnlineDay));
            if (gift == null)
                return;
            Grant(link, c, Draw(gift.GetString("Reward")));
            link.Send(Online(c));
        }

        // The gifts as the pet list's LegendPetState tells them ("state|time"): 0 the mount next, 2
        // the pet next, 3 both taken; the time the character's creation, then the mount's taking.
        // Each gift is claimable from the day after its time, as the client counts them.
        private string LegendState(Character c)
        {
            lock (world)
                return c.LegendMountTaken == default(DateTime) ? "0|" + Time(c.Created) : (c.LegendPetTaken ? 3 : 2) + "|" + Time(c.LegendMountTaken);
        }

        // The next gift (PetMounts LegendMounts, then Pet LegendPets), refused before its day.
        private void OnLegendGift(Link link, PKS_CZ_GET_LEGEND_MOUNTS req)
        {
            Character c = link.Character;
            Data config = Row("PetConfig", 1);
            if (c == null || config == null)
                return;
            PKS_ZC_GET_LEGEND_MOUNTS reply = new PKS_ZC_GET_LEGEND_MOUNTS { Result = PKS_ZC_GET_LEGEND_MOUNTS.RESULT.FAIL };
            lock (world)
            {
                bool mount = c.LegendMountTaken == default(DateTime);
                Data gift = mount ? Row("PetMounts", config.GetInt("LegendMounts")) : Row("Pet", config.GetInt("LegendPets"));
                bool open = gift != null && !c.LegendPetTaken;
                if (open && DateTime.Now < (mount ? c.Created : c.LegendMountTaken).Date.AddDays(1))
                    reply.Result = PKS_ZC_GET_LEGEND_MOUNTS.RESULT.TIME_ERROR;
                else if (open && mount)
                {
                    // Given as an unlocked mount is, before the reply that marks it had.
                    GiveMount(link, c, gift.ID);
                    c.LegendMountTaken = DateTime.Now;
                    reply.Result = PKS_ZC_GET_LEGEND_MOUNTS.RESULT.SUCCESS;
                }
                else if (open)
                {
                    // Given as a drawn pet is.
                    SendPets(link, NewPet(c, gift));
                    c.LegendPetTaken = true;
                    reply.Result = PKS_ZC_GET_LEGEND_MOUNTS.RESULT.SUCCESS;
                }
                Log.Write(c.Info.charName + " claims the gift " + (mount ? "mount" : "pet") + ": " + reply.Result);
            }
            link.Send(reply);
        }

        // ---------------------------------------------------------------- luck draws

        private void OnDrawHistory(Link link, PKS_CZ_GET_TURNTABLE_HISTORY req)
        {
            PKS_ZC_TURNTABLE_HISTORY reply = new PKS_ZC_TURNTABLE_HISTORY { Group = req.Group };
            lock (world)
            {
                List<PKS_ZC_TURNTABLE_ITEM> list;
                if (draws.TryGetValue(req.Group, out list))
                    reply.Infos.AddRange(list);
            }
            link.Send(reply);
        }

        // The normal and advanced draws, paid with the draw points that recharges give (NormalCost,
        // AdvancedCost of Turntable).
        private void OnDraw(Link link, PKS_CZ_GET_TURNTABLE_REWARD req)
        {
            Character c = link.Character;
            Data table = Row("Turntable", 1);
            if (c == null || table == null)
                return;
            bool paid = false;
            lock (world)
            {
                int cost = table.GetInt(req.Group == 2 ? "AdvancedCost" : "NormalCost");
                if (req.Group == 1 && c.NormalDrawPoints >= cost)
                    c.NormalDrawPoints -= cost;
                else if (req.Group == 2 && c.AdvancedDrawPoints >= cost)
                    c.AdvancedDrawPoints -= cost;
                else
                    cost = -1;
                paid = cost >= 0;
            }
            Drawn(link, c, req.Group, false, paid);
        }

        // The diamond draws: single draws at the price of NormalDiamondCostSingle (by the draw's
        // number; the last price after), ten at ten times the discount price.
        private void OnDiamondDraw(Link link, PKS_CZ_GET_DIAMOND_TURNTABLE_REWARD req)
        {
            Character c = link.Character;
            Data table = Row("Turntable", 1);
            if (c == null || table == null || (req.Group != 3 && req.Group != 4))
                return;
            string kind = req.Group == 3 ? "Normal" : "Advanced";
            bool paid;
            lock (world)
            {
                int cost = 10 * table.GetInt(kind + "DiamondDiscount");
                if (!req.IsTen)
                {
                    int number = (req.Group == 3 ? c.NormalDiamondDraws : c.AdvancedDiamondDraws) + 1;
                    foreach (string price in table.GetString(kind + "DiamondCostSingle").Split('|'))
                    {
                        string[] f = price.Split(':');
                        if (f.Length == 2 && Int(f[0]) <= number)
                            cost = Int(f[1]);
                    }
                }
                paid = Pay(c, "Diamond", cost);
                if (paid && !req.IsTen && req.Group == 3)
                    c.NormalDiamondDraws++;
                else if (paid && !req.IsTen)
                    c.AdvancedDiamondDraws++;
            }
            if (paid)
                link.Send(Coins(c));
            Drawn(link, c, req.Group, req.IsTen, paid);
        }

        // The prizes of the group (TurntableExt by Probability) go to the character's mail.
        private void Drawn(Link link, Character c, int group, bool ten, bool paid)
        {
            PKS_ZC_GET_TURNTABLE_REWARD reply = new PKS_ZC_GET_TURNTABLE_REWARD { Group = group, IsTen = ten, Result = paid ? PKS_ZC_GET_TURNTABLE_REWARD.RESULT.OK : PKS_ZC_GET_TURNTABLE_REWARD.RESULT.ERROR };
            Log.Write(c.Info.charName + " draws in luck draw " + group + (paid ? "" : ": refused, not enough to pay"));
            for (int n = 0; paid && n < (ten ? 10 : 1); n++)
            {
                List<Data> prizes = new List<Data>();
                int total = 0;
                foreach (Data row in Rows("TurntableExt"))
                    if (row.GetInt("Group") == group)
                    {
                        prizes.Add(row);
                        total += row.GetInt("Probability");
                    }
                int roll = random.Next(Math.Max(total, 1));
                Data prize = prizes.Find(p => (roll -= p.GetInt("Probability")) < 0);
                if (prize == null)
                    break;
                if (reply.Id == 0)
                    reply.Id = prize.ID;
                List<KeyValuePair<int, int>> reward = new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(prize.GetInt("ItemsID"), prize.GetInt("Num")) };
                lock (world)
                {
                    List<PKS_ZC_TURNTABLE_ITEM> list;
                    if (!draws.TryGetValue(group, out list))
                        draws[group] = list = new List<PKS_ZC_TURNTABLE_ITEM>();
                    list.Add(new PKS_ZC_TURNTABLE_ITEM { Id = prize.ID, Name = c.Info.charName });
                    Send(c, Label("LuckyDrawMail"), prize.GetString("Dec"), reward);
                }
            }
            link.Send(reply);
        }

        // ---------------------------------------------------------------- red packets

        // The wall as it stands: the packets opened since the last reset, today's opens and resets.
        private PKS_ZC_REDPACKET_WALL RedPacketWall(Character c)
        {
            lock (world)
            {
                if (c.RedPacketsOn != DateTime.Today)
                {
                    c.RedPacketsOn = DateTime.Today;
                    c.RedPacketsToday = 0;
                    c.RedPacketResets = 0;
                }
                return new PKS_ZC_REDPACKET_WALL { OpenInfo = c.RedPackets, DaylyCount = c.RedPacketsToday, HistoryCount = c.RedPacketsEver, ResetCount = c.RedPacketResets };
            }
        }

        // A packet of the wall, paid as RedPacketWallCost says for the day's n-th, up to the VIP
        // level's RedPacketWallOpenNum a day; its stars pick the prize of RedPacketWallConfig, by mail.
        private void OnRedPacket(Link link, PKS_CZ_GET_REDPACKET_WALL req)
        {
            Character c = link.Character;
            Data config = Row("RedPacketWallConfig", 1);
            if (c == null || config == null)
                return;
            List<KeyValuePair<int, int>> prize;
            int stars;
            lock (world)
            {
                RedPacketWall(c);
                Data cost = Row("RedPacketWallCost", c.RedPacketsToday + 1);
                Data vip = Row("VIP", VipLevel(c));
                if (req.index < 1 || req.index > 28 || ("|" + c.RedPackets).Contains("|" + req.index + ":")
                    || vip == null || c.RedPacketsToday >= vip.GetInt("RedPacketWallOpenNum") || !Pay(c, "Diamond", cost == null ? 0 : cost.GetInt("cost")))
                {
                    Log.Write(c.Info.charName + " may not open red packet " + req.index);
                    return;
                }
                string[] prizes = config.GetString("Reward").Split('|');
                stars = random.Next(prizes.Length) + 1;
                prize = Draw(prizes[stars - 1]);
                c.RedPackets += (c.RedPackets.Length > 0 ? "|" : "") + req.index + ":" + stars;
                c.RedPacketsToday++;
                c.RedPacketsEver++;
                Data name = Row("RedPacket", stars);
                Send(c, Label("RedPackMail"), name == null ? string.Empty : name.GetString("ItemName"), prize);
            }
            Log.Write(c.Info.charName + " opens red packet " + req.index + ": " + stars + " stars");
            link.Send(Coins(c));
            link.Send(new PKS_ZC_GET_REDPACKET_WALL { Result = PKS_ZC_GET_REDPACKET_WALL.RESULT.SUCCESS, Info = RedPacketWall(c) });
        }

        // The wall closed again for RedPacketWallConfig's resetCostDiamond: above its resetMinVipLV,
        // fewer than resetMinRemainingNums packets left and resetMaxCount resets a day.
        private void OnRedPacketReset(Link link, PKS_CZ_RESET_REDPACKET_WALL req)
        {
            Character c = link.Character;
            Data config = Row("RedPacketWallConfig", 1);
            if (c == null || config == null)
                return;
            bool reset;
            lock (world)
            {
                RedPacketWall(c);
                reset = VipLevel(c) > config.GetInt("resetMinVipLV") && 28 - c.RedPacketsEver < config.GetInt("resetMinRemainingNums")
                    && c.RedPacketResets < config.GetInt("resetMaxCount") && Pay(c, "Diamond", config.GetInt("resetCostDiamond"));
                if (reset)
                {
                    c.RedPackets = string.Empty;
                    c.RedPacketsEver = 0;
                    c.RedPacketsToday = 0;
                    c.RedPacketResets++;
                }
            }
            Log.Write(c.Info.charName + (reset ? " resets the red packet wall" : " may not reset the red packet wall"));
            if (reset)
                link.Send(Coins(c));
            link.Send(new PKS_ZC_RESET_REDPACKET_WALL { Result = reset ? PKS_ZC_RESET_REDPACKET_WALL.RESULT.SUCCESS : (PKS_ZC_RESET_REDPACKET_WALL.RESULT)1 });
        }

        // ---------------------------------------------------------------- mail

        private static string Label(string name)
        {
            Data row = Row("StringLabel", name);
            return row == null ? name : row.GetString("chs");
        }

        // A mail to the character: its coins by their Currencies id (the client names each by its
        // "Coin" + id label), its items by Card id.
        private void Send(Character c, string title, string content, List<KeyValuePair<int, int>> rewards)
        {
            Mail mail = new Mail { Uid = world.NextUid(), Title = title, Content = content, Sender = Label("MailSender"), Sent = DateTime.Now };
            foreach (KeyValuePair<int, int> reward in rewards)
            {
                if (Row("Currencies", reward.Key) != null)
                    mail.Coins[reward.Key] = reward.Value;
                else
                    mail.Items[reward.Key] = reward.Value;
            }
            c.Mails.Add(mail);
            Log.Write(c.Info.charName + " gets mail " + mail.Uid + ": " + title);
        }

        private void OnMailBox(Link link, PKS_CZ_EMAIL_OPENE_BOX req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_EMAIL_OPENE_BOX reply = new PKS_ZC_EMAIL_OPENE_BOX();
            lock (world)
                foreach (Mail mail in c.Mails)
                    reply.Emails.Add(new PKS_ZC_EMAIL_ITEM
                    {
                        Uid = mail.Uid,
                        Type = mail.Coins.Count + mail.Items.Count > 0 ? 1 : 0,
                        Title = mail.Title,
                        SenderName = mail.Sender,
                        SendTime = Time(mail.Sent),
                        IsRead = mail.IsRead,
                        IsReceive = mail.IsReceive,
                    });
            Log.Write(c.Info.charName + " opens the mail box: " + reply.Emails.Count + " mails");
            link.Send(reply);
        }

        private void OnMailRead(Link link, PKS_CZ_EMAIL_READ req)
        {
            Character c = link.Character;
            Mail mail = c == null ? null : c.Mails.Find(m => m.Uid == req.Uid);
            if (mail == null)
                return;
            PKS_ZC_EMAIL_READ reply = new PKS_ZC_EMAIL_READ { Content = mail.Content };
            lock (world)
            {
                mail.IsRead = true;
                foreach (KeyValuePair<int, int> coin in mail.Coins)
                    reply.ResRewards.Add(new PKS_ZC_REWARD_ITEM { RewardId = coin.Key, Number = coin.Value });
                foreach (KeyValuePair<int, int> item in mail.Items)
                    reply.ItemRewards.Add(new PKS_ZC_REWARD_ITEM { RewardId = item.Key, Number = item.Value });
            }
            Log.Write(c.Info.charName + " reads mail " + mail.Uid);
            link.Send(reply);
        }

        private void OnMailAttachment(Link link, PKS_CZ_PICKUP_ATTACHMENT req)
        {
            Character c = link.Character;
            Mail mail = c == null ? null : c.Mails.Find(m => m.Uid == req.Uid);
            if (mail == null)
                return;
            List<KeyValuePair<int, int>> rewards = new List<KeyValuePair<int, int>>();
            lock (world)
            {
                if (mail.IsReceive)
                {
                    Log.Write(c.Info.charName + " has taken the attachment of mail " + mail.Uid);
                    return;
                }
                mail.IsReceive = true;
                rewards.AddRange(mail.Coins);
                rewards.AddRange(mail.Items);
            }
            Grant(link, c, rewards);
            Log.Write(c.Info.charName + " takes the attachment of mail " + mail.Uid);
            link.Send(new PKS_ZC_ATTACHMENT_PICKUP { Result = PKS_ZC_ATTACHMENT_PICKUP.Results.RES_SUCC });
        }

        // ---------------------------------------------------------------- offline exp

        // A piece a minute offline (counted from its leaving to its next entry): free at the Offline row of its level, or for the VIP level's
        // OfflineRewardDiamond a piece at its OfflineRewardRatio (result 25: diamonds lacking).
        private void OnOfflineReward(Link link, PKS_CZ_GET_OFFLINE_REWARD req)
        {
            Character c = link.Character;
            Data offline = c == null ? null : Row("Offline", c.Info.level);
            if (offline == null)
                return;
            int result = 1;
            List<KeyValuePair<int, int>> rewards = new List<KeyValuePair<int, int>>();
            lock (world)
            {
                Data vip = Row("VIP", VipLevel(c));
                int pieces = c.OfflineMinutes, ratio = req.free || vip == null ? 100 : vip.GetInt("OfflineRewardRatio");
                if (pieces <= 0)
                    result = 63;
                else if (!req.free && (vip == null || !Pay(c, "Diamond", pieces * vip.GetInt("OfflineRewardDiamond"))))
                    result = 25;
                else
                {
                    c.OfflineMinutes = 0;
                    // What IntegrationManager.Offline shows on the panel: the paid claim adds the camp points.
                    foreach (string[] part in new[] { new[] { "Exp", "Exp" }, new[] { "Gold", "Gold" }, new[] { "Fashion", "FashionCoin" }, new[] { "Camp", req.free ? null : "CampCoin" } })
                    {
                        Data coin = part[1] == null ? null : Row("Currencies", part[1]);
                        if (coin != null)
                            rewards.Add(new KeyValuePair<int, int>(coin.ID, (int)((long)offline.GetInt(part[0]) * pieces * ratio / 100)));
                    }
                }
            }
            Log.Write(c.Info.charName + " claims offline exp" + (req.free ? "" : " for diamonds") + ": " + result + " " + string.Join(",", rewards.ConvertAll(r => Row("Currencies", r.Key).Name + " " + r.Value)));
            if (result == 1)
                Grant(link, c, rewards);
            link.Send(new PKS_ZC_GET_OFFLINE_REWARD { result = result });
        }
    }
}
