// Stand-in for the game's zone server, its social part: chat lines to every character on the
// channel (map, camp, family, team, world; a whisper to the one it names), friends (list, search
// by name, add, remove, hearts with the limits of FriendConfig), the camp join (Camp; one left to
// chance brings CampConfig's RandomReward) and change (CampConfig's ReplaceCost), families (the
// page of families to join, create with FamilyConfig's cost, apply, the chief's list of applicants
// and its answer, the member's family with its FamilyLevel, the blessings of ConstConfig's totals
// for FamilyBlessRest's price), teams (create, invite, the invited's answer, asking to join and the
// captain's answer, the members, leaving) and the wedding (the registry for a team of two, the
// times of WeddingTimeConfig, the proposal with WeddingConfig's materials, the answer that marries
// the two, the lover card). Every account's characters are found, and those online reached on
// their own link.
using System;
using System.Collections.Generic;
using DataProperty;
using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;

namespace GameServer
{
    public partial class Character
    {
        public int Camp;
        public readonly HashSet<Character> Friends = new HashSet<Character>();
        // The friends it has sent a heart to, and those that sent it one.
        public readonly HashSet<Character> HeartsSent = new HashSet<Character>();
        public readonly HashSet<Character> HeartsFrom = new HashSet<Character>();
        public Family Family;
        public Team Team;
        public DateTime LastLogin = DateTime.Now;
        public int Contribution;
        // The one it married, on the wedding time chosen, and its lover card.
        public Character Lover;
        public string WeddingTime;
        public string LoverCardId;
        // The wedding time it chose at the registry, and the proposal waiting for its answer.
        public string ChosenTime;
        public Character ProposedBy;
    }

    public class Family
    {
        public int Id;
        public string Name;
        public string Declaration;
        public int Level = 1;
        public int Camp;
        public Character Chief;
        public readonly List<Character> Members = new List<Character>();
        public readonly Dictionary<Character, DateTime> Applicants = new Dictionary<Character, DateTime>();
    }

    public class Team
    {
        public int Id;
        public int Type;
        public Character Captain;
        public readonly List<Character> Members = new List<Character>();
        // Those who asked to join, waiting for the captain's answer.
        public readonly HashSet<Character> Asks = new HashSet<Character>();
    }

    public partial class World
    {
        private readonly Dictionary<Character, Link> online = new Dictionary<Character, Link>();
        public readonly List<Family> Families = new List<Family>();
        public readonly List<Team> Teams = new List<Team>();

        public void Online(Character c, Link link)
        {
            lock (this)
                online[c] = link;
        }

        /// <summary>The link of the character, while it is in the world.</summary>
        public Link LinkOf(Character c)
        {
            lock (this)
            {
                Link link;
                return c != null && online.TryGetValue(c, out link) && link.Character == c ? link : null;
            }
        }

        /// <summary>The links of the characters in the world.</summary>
        public List<Link> Links()
        {
            lock (this)
            {
                List<Link> links = new List<Link>();
                foreach (KeyValuePair<Character, Link> pair in online)
                    if (pair.Value.Character == pair.Key)
                        links.Add(pair.Value);
                return links;
            }
        }

        /// <summary>Any account's character, by its uid or by its name.</summary>
        public Character Find(int uid, string name = null)
        {
            lock (this)
            {
                foreach (Account account in accounts.Values)
                    foreach (Character c in account.Characters)
                        if (name == null ? c.Info.uid == uid : c.Info.charName == name)
                            return c;
                return null;
            }
        }
    }

    public partial class Zone
    {
        private static Data FriendConfig
        {
            get { return Row("FriendConfig", 1); }
        }

        partial void SocialHandlers(Port port)
        {
            port.On<PKS_CZ_FRIEND_LIST>(OnFriendList);
            port.On<PKS_CZ_HEART_LIST>(OnHeartList);
            port.On<PKS_CZ_SEARCH_FRIEND>(OnSearchFriend);
            port.On<PKS_CZ_ADD_FRIEND>(OnAddFriend);
            port.On<PKS_CZ_REMOVE_FRIEND>(OnRemoveFriend);
            port.On<PKS_CZ_SEND_HEART>(OnSendHeart);
            port.On<PKS_CZ_JOININ_CAMP>(OnJoinCamp);
            port.On<PKS_CZ_REPLACE_CAMP>(OnReplaceCamp);
            port.On<PKS_CZ_FAMILY_INFO>(OnFamilyInfo);
            port.On<PKS_CZ_CREATE_FAMILY>(OnCreateFamily);
            port.On<PKS_CZ_JOIN_FAMILY>(OnJoinFamily);
            port.On<PKS_CZ_FAMILY_APPLY_LIST>(OnFamilyApplyList);
            port.On<PKS_CZ_FAMILY_APPLICATION_AGREE>(OnFamilyApplicationAgree);
            port.On<PKS_CZ_FAMILY_BLESS>(OnFamilyBless);
            port.On<PKS_CZ_CREATE_TEAM>(OnCreateTeam);
            port.On<PKS_CZ_INVITE_JOIN_TEAM>(OnInviteJoinTeam);
            port.On<PKS_CZ_ANSWER_INVITE_JOIN_TEAM>(OnAnswerInviteJoinTeam);
            port.On<PKS_CZ_JOIN_TEAM>(OnJoinTeam);
            port.On<PKS_CZ_ANSWER_JOIN_TEAM>(OnAnswerJoinTeam);
            port.On<PKS_CZ_QUIT_TEAM>(OnQuitTeam);
            port.On<PKS_CZ_LOVER_GET_LOVER_CARDINFO>(OnLoverCardInfo);
            port.On<PKS_CZ_LOVER_GET_ENGAGEMENT>(OnLoverEngagement);
            port.On<PKS_CZ_LOVER_GET_WEDDINGTIMES>(OnWeddingTimes);
            port.On<PKS_CZ_LOVER_CHOOSE_WEDDINGTIME>(OnChooseWeddingTime);
            port.On<PKS_CZ_LOVER_GET_MARRIED_REQUSET>(OnMarriedRequest);
            port.On<PKS_CZ_LOVER_GET_MARRIED_ANSWER>(OnMarriedAnswer);
        }

        partial void SocialAtEntry(Link link, Character c)
        {
            c.LastLogin = DateTime.Now;
            world.Online(c, link);
            lock (world)
            {
                BlessRests(c);
                link.Send(BlessCurrencies(c));
                if (c.Lover != null)
                    link.Send(LoverInfo(c.Lover));
                if (c.Family != null)
                    link.Send(new PKS_ZC_FAMILY_NOTIFY { fild = c.Family.Id, level = c.Family.Level, title = c.Family.Chief == c ? 1 : 0, hasApplication = c.Family.Chief == c && c.Family.Applicants.Count > 0 });
            }
        }

        // Who hears a line: the sender, and on the map those in its zone, on the camp, family and
        // team channels their fellows, on the world channel all; a whisper only the one it names
        // (its sender has put it into the conversation already).
        private static bool Hears(Character from, Character to, PKS_CZ_CHAT line)
        {
            if ((DEF_CHAT.Type)line.chatChannel == DEF_CHAT.Type.Personal)
                return to != from && to.Info.uid == line.param;
            if (to == from)
                return true;
            switch ((DEF_CHAT.Type)line.chatChannel)
            {
                case DEF_CHAT.Type.Map: return to.ZoneId == from.ZoneId;
                case DEF_CHAT.Type.Camp: return from.Camp != 0 && to.Camp == from.Camp;
                case DEF_CHAT.Type.Family: return from.Family != null && to.Family == from.Family;
                case DEF_CHAT.Type.Team: return from.Team != null && to.Team == from.Team;
                case DEF_CHAT.Type.All: return true;
                default: return false;
            }
        }

        private List<Link> Hearers(Character from, PKS_CZ_CHAT line)
        {
            List<Link> hearers = new List<Link>();
            lock (world)
                foreach (Link other in world.Links())
                    if (Hears(from, other.Character, line))
                        hearers.Add(other);
            return hearers;
        }

        private FRIEND_SIMPLE_INFO FriendInfo(Character c, Character of)
        {
            Data job = Row("Job", of.Info.jobID);
            return new FRIEND_SIMPLE_INFO
            {
                uid = of.Info.uid,
                name = of.Info.charName,
                level = of.Info.level,
                jobId = job == null ? string.Empty : job.Name,
                faceUrl = of.Info.faceUrl ?? string.Empty,
                isLogin = world.LinkOf(of) != null,
                isSendHeart = c.HeartsSent.Contains(of),
                isReceiveHeart = c.HeartsFrom.Contains(of),
                lastLoginTime = of.LastLogin.ToString("yyyy-MM-dd HH:mm:ss"),
                lastSendTime = string.Empty,
            };
        }

        private void OnFriendList(Link link, PKS_CZ_FRIEND_LIST req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_FRIEND_LIST reply = new PKS_ZC_FRIEND_LIST();
            lock (world)
                foreach (Character friend in c.Friends)
                    reply.list.Add(FriendInfo(c, friend));
            link.Send(reply);
        }

        // The friends with the hearts sent and received, against FriendConfig's daily limits.
        private void OnHeartList(Link link, PKS_CZ_HEART_LIST req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_HEART_LIST reply = new PKS_ZC_HEART_LIST();
            lock (world)
            {
                foreach (Character friend in c.Friends)
                    reply.list.Add(FriendInfo(c, friend));
                reply.sendCnt = c.HeartsSent.Count;
                reply.receiveCnt = c.HeartsFrom.Count;
            }
            link.Send(reply);
        }

        // Another character by its exact name; none for its own name or a name nobody has.
        private void OnSearchFriend(Link link, PKS_CZ_SEARCH_FRIEND req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            Character found = world.Find(0, req.Name ?? string.Empty);
            PKS_ZC_SEARCH_FRIEND_INFO reply = new PKS_ZC_SEARCH_FRIEND_INFO();
            if (found != null && found != c)
                lock (world)
                    reply.info = FriendInfo(c, found);
            Log.Write(c.Info.charName + " searches for " + req.Name + ": " + (reply.info == null ? "nobody" : "found"));
            link.Send(reply);
        }

        private void OnAddFriend(Link link, PKS_CZ_ADD_FRIEND req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            Character friend = world.Find(req.friend_uid);
            Data config = FriendConfig;
            PKS_ZC_ADD_FRIEND reply = new PKS_ZC_ADD_FRIEND { friendUid = req.friend_uid, result = PKS_ZC_ADD_FRIEND.Result.FAILED };
            lock (world)
            {
                if (friend != null && friend != c && !c.Friends.Contains(friend) && (config == null || c.Friends.Count < config.GetInt("FriendsMax")))
                {
                    c.Friends.Add(friend);
                    reply.result = PKS_ZC_ADD_FRIEND.Result.SUCCESS;
                }
            }
            Log.Write(c.Info.charName + " adds friend " + req.friend_uid + ": " + reply.result);
            link.Send(reply);
        }

        private void OnRemoveFriend(Link link, PKS_CZ_REMOVE_FRIEND req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            Character friend = world.Find(req.friend_uid);
            lock (world)
            {
                if (friend == null || !c.Friends.Remove(friend))
                {
                    Log.Write(c.Info.charName + " removes " + req.friend_uid + ", who is no friend");
                    return;
                }
                c.HeartsSent.Remove(friend);
            }
            Log.Write(c.Info.charName + " removes friend " + friend.Info.charName);
            link.Send(new PKS_ZC_REMOVE_FRIEND { result = PKS_ZC_REMOVE_FRIEND.Result.SUCCESS });
        }

        // A heart to a friend, once, within FriendConfig's SendHeartLimit; the friend online is told.
        private void OnSendHeart(Link link, PKS_CZ_SEND_HEART req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            Character friend = world.Find(req.friend_uid);
            Data config = FriendConfig;
            PKS_ZC_SEND_HEART reply = new PKS_ZC_SEND_HEART { result = PKS_ZC_SEND_HEART.RESULT.FAILED };
            lock (world)
            {
                if (friend == null || !c.Friends.Contains(friend))
                    reply.result = PKS_ZC_SEND_HEART.RESULT.DELETED;
                else if (!c.HeartsSent.Contains(friend) && (config == null || c.HeartsSent.Count < config.GetInt("SendHeartLimit")))
                {
                    c.HeartsSent.Add(friend);
                    friend.HeartsFrom.Add(c);
                    reply.result = PKS_ZC_SEND_HEART.RESULT.SUCCESS;
                }
            }
            Log.Write(c.Info.charName + " sends a heart to " + req.friend_uid + ": " + reply.result);
            link.Send(reply);
            Link other = reply.result == PKS_ZC_SEND_HEART.RESULT.SUCCESS ? world.LinkOf(friend) : null;
            if (other != null)
                other.Send(new PKS_ZC_NOTIFY_HEART { name = c.Info.charName });
        }

        // A camp of the Camp table (0: the one with fewer members), once.
        private void OnJoinCamp(Link link, PKS_CZ_JOININ_CAMP req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_JOININ_CAMP reply = new PKS_ZC_JOININ_CAMP { CampId = req.CampId };
            lock (world)
            {
                if (req.CampId == 0)
                {
                    Dictionary<int, int> members = new Dictionary<int, int>();
                    foreach (Data camp in Rows("Camp"))
                        members[camp.ID] = 0;
                    foreach (Link other in world.Links())
                        if (members.ContainsKey(other.Character.Camp))
                            members[other.Character.Camp]++;
                    foreach (KeyValuePair<int, int> camp in members)
                        if (reply.CampId == 0 || camp.Value < members[reply.CampId])
                            reply.CampId = camp.Key;
                }
                reply.Result = c.Camp == 0 && Row("Camp", reply.CampId) != null;
                if (reply.Result)
                    c.Camp = reply.CampId;
                // A camp left to chance brings CampConfig's RandomReward in diamonds.
                if (reply.Result && req.CampId == 0 && CampConfig != null)
                    Grant(c, (int)CurrenciesType.Diamond, CampConfig.GetInt("RandomReward"));
            }
            Log.Write(c.Info.charName + " joins camp " + reply.CampId + (req.CampId == 0 ? " at random" : string.Empty) + ": " + reply.Result);
            link.Send(reply);
            if (reply.Result && req.CampId == 0)
                Flush(link, c);
        }

        private static Data CampConfig
        {
            get { return Row("CampConfig", 1); }
        }

        // A member of a camp changes to another of the Camp table for CampConfig's ReplaceCost in
        // diamonds; a member of a family must leave it first.
        private void OnReplaceCamp(Link link, PKS_CZ_REPLACE_CAMP req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_REPLACE_CAMP reply = new PKS_ZC_REPLACE_CAMP { CampId = req.CampId, Result = PKS_ZC_REPLACE_CAMP.RESULT.SUCCESS };
            int cost = CampConfig == null ? 0 : CampConfig.GetInt("ReplaceCost");
            lock (world)
            {
                if (c.Family != null)
                    reply.Result = PKS_ZC_REPLACE_CAMP.RESULT.IN_FAMILY;
                else if (c.Camp == 0 || c.Camp == req.CampId || Row("Camp", req.CampId) == null)
                    reply.Result = (PKS_ZC_REPLACE_CAMP.RESULT)4;
                else if (!Pay(c, "Diamond", cost))
                    reply.Result = PKS_ZC_REPLACE_CAMP.RESULT.NO_DIAMOND;
                else
                    c.Camp = req.CampId;
            }
            Log.Write(c.Info.charName + " changes to camp " + req.CampId + ": " + reply.Result);
            link.Send(reply);
            if (reply.Result == PKS_ZC_REPLACE_CAMP.RESULT.SUCCESS)
                Flush(link, c);
        }

        private static string Time(DateTime time)
        {
            return time.ToString("yyyy-MM-dd HH:mm:ss");
        }

        private static string JobName(Character c)
        {
            Data job = Row("Job", c.Info.jobID);
            return job == null ? string.Empty : job.Name;
        }

        // A member's family with its members, or the families of its camp to join.
        private void OnFamilyInfo(Link link, PKS_CZ_FAMILY_INFO req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            lock (world)
            {
                Family family = c.Family;
                if (family != null)
                {
                    PKS_ZC_FAMILY_DETAIL_INFO detail = new PKS_ZC_FAMILY_DETAIL_INFO { fid = family.Id, familyName = family.Name, familyLevel = family.Level, declaration = family.Declaration ?? string.Empty, notice = string.Empty, memberCnt = family.Members.Count };
                    foreach (Character m in family.Members)
                    {
                        bool on = world.LinkOf(m) != null;
                        if (on)
                            detail.onlineCnt++;
                        detail.contribution += m.Contribution;
                        detail.memberList.Add(new PKS_ZC_FAMILY_MEMBER_INFO { uid = m.Info.uid, contributed = m.Contribution, name = m.Info.charName, job = JobName(m), level = m.Info.level, title = (int)(m == family.Chief ? FamilyMemberInfo.Type.Top : FamilyMemberInfo.Type.Normal), lastLoginTime = Time(m.LastLogin), isOnline = on, faceUrl = m.Info.faceUrl ?? string.Empty });
                    }
                    Log.Write(c.Info.charName + " is shown its family " + family.Name + ": " + detail.memberCnt + " members");
                    // The detail first: the notify refreshes the family page as the member's.
                    link.Send(detail);
                    link.Send(new PKS_ZC_FAMILY_NOTIFY { fild = family.Id, level = family.Level, title = family.Chief == c ? 1 : 0, hasApplication = family.Chief == c && family.Applicants.Count > 0 });
                    return;
                }
                PKS_ZC_FAMILY_LIST list = new PKS_ZC_FAMILY_LIST();
                foreach (Family f in world.Families)
                {
                    if (f.Camp != c.Camp)
                        continue;
                    list.familyCnt++;
                    list.familyList.Add(new PKS_ZC_FAMILY_SIMPLE_INFO { fid = f.Id, familyName = f.Name, declaration = f.Declaration ?? string.Empty, level = f.Level, mamberCount = f.Members.Count, chiefUid = f.Chief.Info.uid, chiefName = f.Chief.Info.charName, chiefJob = JobName(f.Chief), chiefFaceUrl = f.Chief.Info.faceUrl ?? string.Empty, applied = f.Applicants.ContainsKey(c), rank = list.familyCnt });
                }
                Log.Write(c.Info.charName + " is shown " + list.familyCnt + " families to join");
                link.Send(list);
            }
        }

        // A family of a new name, for FamilyConfig's CreateCost in gold; the creator is its chief.
        private void OnCreateFamily(Link link, PKS_CZ_CREATE_FAMILY req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            Data config = Row("FamilyConfig", 1);
            int cost = config == null ? 0 : config.GetInt("CreateCost");
            string name = (req.name ?? string.Empty).Trim();
            PKS_ZC_CREATE_FAMILY reply = new PKS_ZC_CREATE_FAMILY();
            lock (world)
            {
                if (name.Length == 0)
                    reply.result = 40;
                else if (world.Families.Exists(f => f.Name == name))
                    reply.result = 42;
                else if (c.Family != null || !Pay(c, cost))
                    reply.result = 2;
                else
                {
                    Family family = new Family { Id = world.NextUid(), Name = name, Declaration = req.declaration, Camp = c.Camp, Chief = c };
                    family.Members.Add(c);
                    world.Families.Add(family);
                    foreach (Family f in world.Families)
                        f.Applicants.Remove(c);
                    c.Family = family;
                    reply.result = 1;
                }
            }
            Log.Write(c.Info.charName + " creates family " + name + ": " + reply.result);
            link.Send(reply);
            if (reply.result == 1)
                Flush(link, c);
        }

        // An application to the family (fid 0: to every family of its camp); the chief online is told.
        private void OnJoinFamily(Link link, PKS_CZ_JOIN_FAMILY req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_JOIN_FAMILY reply = new PKS_ZC_JOIN_FAMILY();
            List<Character> chiefs = new List<Character>();
            lock (world)
            {
                if (c.Family == null)
                    foreach (Family f in world.Families)
                    {
                        if ((req.fid != 0 && f.Id != req.fid) || f.Camp != c.Camp || f.Members.Count >= MaxMembers(f))
                            continue;
                        f.Applicants[c] = DateTime.Now;
                        reply.list.Add(f.Id);
                        chiefs.Add(f.Chief);
                    }
                reply.result = reply.list.Count > 0 ? 1 : 2;
            }
            Log.Write(c.Info.charName + " applies to family " + req.fid + ": " + (reply.list.Count > 0 ? string.Join(",", reply.list) : "refused"));
            link.Send(reply);
            foreach (Character chief in chiefs)
            {
                Link other = world.LinkOf(chief);
                if (other != null)
                    lock (world)
                        other.Send(new PKS_ZC_FAMILY_NOTIFY { fild = chief.Family.Id, level = chief.Family.Level, title = 1, hasApplication = true });
            }
        }

        private static int MaxMembers(Family f)
        {
            Data level = Row("FamilyLevel", f.Level);
            return level == null ? 0 : level.GetInt("MemberCount");
        }

        // The chief's list of those who applied.
        private void OnFamilyApplyList(Link link, PKS_CZ_FAMILY_APPLY_LIST req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_FAMILY_APPLY_LIST reply = new PKS_ZC_FAMILY_APPLY_LIST();
            lock (world)
                if (c.Family != null && c.Family.Chief == c)
                    foreach (KeyValuePair<Character, DateTime> apply in c.Family.Applicants)
                        reply.list.Add(new PKS_ZC_FAMILY_APPLICATION_INFO { uid = apply.Key.Info.uid, name = apply.Key.Info.charName, job = JobName(apply.Key), level = apply.Key.Info.level, applyTime = Time(apply.Value), faceUrl = apply.Key.Info.faceUrl ?? string.Empty });
            reply.applyCount = reply.list.Count;
            Log.Write(c.Info.charName + " lists the family's applicants: " + reply.applyCount);
            link.Send(reply);
        }

        // The chief's answer to an application: agreed, the applicant of no other family joins
        // while FamilyLevel's MemberCount leaves room, and is told of its family if online.
        private void OnFamilyApplicationAgree(Link link, PKS_CZ_FAMILY_APPLICATION_AGREE req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_FAMILY_APPLICATION_AGREE reply = new PKS_ZC_FAMILY_APPLICATION_AGREE();
            Character applicant = world.Find(req.applyUid);
            Family family = c.Family;
            bool joined = false;
            lock (world)
            {
                if (family == null || family.Chief != c || applicant == null || !family.Applicants.ContainsKey(applicant))
                    reply.result = 2;
                else if (req.agree && applicant.Family != null)
                {
                    reply.result = 37;
                    family.Applicants.Remove(applicant);
                }
                else if (req.agree && family.Members.Count >= MaxMembers(family))
                    reply.result = 38;
                else
                {
                    reply.result = 1;
                    if (req.agree)
                    {
                        family.Members.Add(applicant);
                        applicant.Family = family;
                        foreach (Family f in world.Families)
                            f.Applicants.Remove(applicant);
                        reply.newMemberList.Add(new PKS_ZC_FAMILY_MEMBER_INFO { uid = applicant.Info.uid, contributed = applicant.Contribution, name = applicant.Info.charName, job = JobName(applicant), level = applicant.Info.level, title = (int)FamilyMemberInfo.Type.Normal, lastLoginTime = Time(applicant.LastLogin), isOnline = world.LinkOf(applicant) != null, faceUrl = applicant.Info.faceUrl ?? string.Empty });
                        joined = true;
                    }
                    else
                        family.Applicants.Remove(applicant);
                }
                if (reply.result != 2 && reply.result != 38)
                    reply.removeApplyList.Add(req.applyUid);
            }
            Log.Write(c.Info.charName + (req.agree ? " accepts " : " declines ") + req.applyUid + ": " + reply.result);
            link.Send(reply);
            Link other = joined ? world.LinkOf(applicant) : null;
            if (other != null)
                lock (world)
                    other.Send(new PKS_ZC_FAMILY_NOTIFY { fild = family.Id, level = family.Level, title = 0 });
        }

        // The member's next blessing of the day of its kind, while ConstConfig's DailyBlessTotal
        // (gold) or DiamondBlessTotal (diamonds) leaves one, for the price of its FamilyBlessRest
        // row, gives the contribution of that row; the rests and the contribution go as currencies.
        private void OnFamilyBless(Link link, PKS_CZ_FAMILY_BLESS req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_FAMILY_BLESS reply = new PKS_ZC_FAMILY_BLESS();
            lock (world)
            {
                BlessRests(c);
                int kind = (int)(req.useDiamond ? CurrenciesType.FamilyBlessDiamond : CurrenciesType.FamilyBlessGold);
                int rest = c.Currencies[kind];
                Data price = Row("FamilyBlessRest", BlessTotal(req.useDiamond) - rest + 1);
                int cost = price == null ? 0 : price.GetInt(req.useDiamond ? "diamond" : "gold");
                if (c.Family != null && price != null && rest > 0 && Pay(c, req.useDiamond ? "Diamond" : "Gold", cost))
                {
                    c.Currencies[kind] = rest - 1;
                    reply.contribution = price.GetInt(req.useDiamond ? "diamondContributeAdd" : "goldContributeAdd");
                    c.Contribution += reply.contribution;
                    c.Currencies[(int)CurrenciesType.FamilyContribution] = c.Contribution;
                    reply.result = 1;
                }
            }
            Log.Write(c.Info.charName + " blesses the family with " + (req.useDiamond ? "diamonds" : "gold") + ": " + (reply.result == 1 ? "+" + reply.contribution : "refused"));
            link.Send(reply);
            if (reply.result == 1)
                Flush(link, c);
        }

        private static int BlessTotal(bool diamond)
        {
            Data config = Row("ConstConfig", 1);
            return config == null ? 0 : config.GetInt(diamond ? "DiamondBlessTotal" : "DailyBlessTotal");
        }

        // The blessings of the day start at ConstConfig's totals.
        private static void BlessRests(Character c)
        {
            if (!c.Currencies.ContainsKey((int)CurrenciesType.FamilyBlessDiamond))
                c.Currencies[(int)CurrenciesType.FamilyBlessDiamond] = BlessTotal(true);
            if (!c.Currencies.ContainsKey((int)CurrenciesType.FamilyBlessGold))
                c.Currencies[(int)CurrenciesType.FamilyBlessGold] = BlessTotal(false);
            c.Currencies[(int)CurrenciesType.FamilyContribution] = c.Contribution;
        }

        // The blessings left and the contribution, as the family's panels read them.
        private static PKS_ZC_Currencies BlessCurrencies(Character c)
        {
            PKS_ZC_Currencies coins = new PKS_ZC_Currencies();
            foreach (CurrenciesType type in new[] { CurrenciesType.FamilyBlessDiamond, CurrenciesType.FamilyBlessGold, CurrenciesType.FamilyContribution })
                coins.list.Add(new PKS_ZC_Coin { type = (int)type, value = c.Currencies[(int)type] });
            return coins;
        }

        private static PKS_ZC_TEAM_MEMBER Member(Character m, bool isOnline)
        {
            return new PKS_ZC_TEAM_MEMBER { uid = m.Info.uid, charName = m.Info.charName, level = m.Info.level, job = JobName(m), isOnline = isOnline, faceUrl = m.Info.faceUrl ?? string.Empty };
        }

        private Team MakeTeam(Character captain, int type)
        {
            Team team = new Team { Id = world.NextUid(), Type = type, Captain = captain };
            team.Members.Add(captain);
            captain.Team = team;
            world.Teams.Add(team);
            return team;
        }

        private void OnCreateTeam(Link link, PKS_CZ_CREATE_TEAM req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_CREATE_TEAM reply = new PKS_ZC_CREATE_TEAM { teamType = req.teamType, captainUid = c.Info.uid };
            lock (world)
            {
                if (c.Team != null)
                    reply.result = 1;
                else
                    reply.teamID = MakeTeam(c, req.teamType).Id;
            }
            Log.Write(c.Info.charName + " creates team " + reply.teamID + ": " + reply.result);
            link.Send(reply);
            if (reply.result == 0)
                link.Send(Member(c, true));
        }

        // The captain's invitation to a character online and in no team; one with no team makes
        // one by inviting.
        private void OnInviteJoinTeam(Link link, PKS_CZ_INVITE_JOIN_TEAM req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            Character invited = world.Find(req.inviteUid);
            Link other = world.LinkOf(invited);
            PKS_ZC_INVITE_JOIN_TEAM reply = new PKS_ZC_INVITE_JOIN_TEAM { inviteUid = req.inviteUid };
            Team made = null;
            lock (world)
            {
                if (other == null)
                    reply.result = 3;
                else if (invited == c || invited.Team != null)
                    reply.result = 4;
                else if (c.Team != null && c.Team.Captain != c)
                    reply.result = 2;
                else if (c.Team == null)
                    made = MakeTeam(c, 0);
            }
            Log.Write(c.Info.charName + " invites " + req.inviteUid + " to a team: " + reply.result);
            if (made != null)
            {
                link.Send(new PKS_ZC_CREATE_TEAM { teamID = made.Id, teamType = made.Type, captainUid = c.Info.uid });
                link.Send(Member(c, true));
            }
            link.Send(reply);
            if (reply.result == 0)
                other.Send(new PKS_ZC_ASK_INVITE_JOIN_TEAM { captainUid = c.Info.uid, captainName = c.Info.charName, captainLevel = c.Info.level });
        }

        // The invited's answer: agreed, it joins the captain's team and each member learns of the others.
        private void OnAnswerInviteJoinTeam(Link link, PKS_CZ_ANSWER_INVITE_JOIN_TEAM req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            Character captain = world.Find(req.captainUid);
            Link captainLink = world.LinkOf(captain);
            Team team = null;
            lock (world)
            {
                if (req.agree && captain != null && captain.Team != null && captain.Team.Captain == captain && c.Team == null)
                {
                    team = captain.Team;
                    team.Members.Add(c);
                    c.Team = team;
                }
            }
            Log.Write(c.Info.charName + " answers " + req.captainUid + "'s invitation: " + (team != null ? "joins team " + team.Id : "no"));
            if (captainLink != null)
                captainLink.Send(new PKS_ZC_ANSWER_INVITE_JOIN_TEAM { agree = team != null, inviterName = c.Info.charName, inviterLevel = c.Info.level });
            if (team == null)
                return;
            Joined(link, c, team);
        }

        // The new member learns of its team and its members, and the others online of it.
        private void Joined(Link link, Character c, Team team)
        {
            List<Character> members;
            lock (world)
            {
                link.Send(new PKS_ZC_CREATE_TEAM { teamID = team.Id, teamType = team.Type, captainUid = team.Captain.Info.uid });
                members = new List<Character>(team.Members);
            }
            foreach (Character m in members)
            {
                Link to = world.LinkOf(m);
                if (to == null)
                    continue;
                foreach (Character each in members)
                    if (m == c || each == c)
                        to.Send(Member(each, world.LinkOf(each) != null));
            }
        }

        // A character of no team asks to join the team (by its id, else the one of the member
        // named); the captain online is asked.
        private void OnJoinTeam(Link link, PKS_CZ_JOIN_TEAM req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_JOIN_TEAM reply = new PKS_ZC_JOIN_TEAM();
            Link captain = null;
            lock (world)
            {
                Character member = world.Find(req.memberUid);
                Team team = req.teamID != 0 ? world.Teams.Find(t => t.Id == req.teamID) : member == null ? null : member.Team;
                captain = team == null ? null : world.LinkOf(team.Captain);
                if (c.Team != null)
                    reply.result = 1;
                else if (team == null)
                    reply.result = 5;
                else if (captain == null)
                    reply.result = 3;
                else
                    team.Asks.Add(c);
            }
            Log.Write(c.Info.charName + " asks to join the team of " + req.memberUid + ": " + reply.result);
            link.Send(reply);
            if (reply.result == 0)
                captain.Send(new PKS_ZC_ASK_JOIN_TEAM { applyUid = c.Info.uid });
        }

        // The captain's answer to one who asked: agreed, it joins while it is in no team.
        private void OnAnswerJoinTeam(Link link, PKS_CZ_ANSWER_JOIN_TEAM req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            Character applicant = world.Find(req.applyUid);
            Link applicantLink = world.LinkOf(applicant);
            PKS_ZC_ANSWER_ASK_JOIN_TEAM reply = new PKS_ZC_ANSWER_ASK_JOIN_TEAM();
            Team team = c.Team;
            bool joined = false;
            lock (world)
            {
                if (team == null || team.Captain != c || applicant == null || !team.Asks.Remove(applicant))
                    reply.result = 6;
                else if (req.agree && applicant.Team != null)
                    reply.result = 4;
                else if (req.agree)
                {
                    team.Members.Add(applicant);
                    applicant.Team = team;
                    joined = true;
                }
            }
            Log.Write(c.Info.charName + " answers " + req.applyUid + "'s request to join: " + (joined ? "joins team " + team.Id : "no"));
            link.Send(reply);
            if (applicantLink == null || reply.result == 6)
                return;
            applicantLink.Send(new PKS_ZC_ANSWER_JOIN_TEAM { agree = joined });
            if (joined)
                Joined(applicantLink, applicant, team);
        }

        // The member leaves; the first one left takes over from a captain who leaves, and the
        // others online are told.
        private void OnQuitTeam(Link link, PKS_CZ_QUIT_TEAM req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            Team team = c.Team;
            List<Character> others;
            lock (world)
            {
                if (team != null)
                {
                    team.Members.Remove(c);
                    c.Team = null;
                    if (team.Captain == c && team.Members.Count > 0)
                        team.Captain = team.Members[0];
                    if (team.Members.Count == 0)
                        world.Teams.Remove(team);
                }
                others = team == null ? new List<Character>() : new List<Character>(team.Members);
            }
            Log.Write(c.Info.charName + " leaves " + (team == null ? "no team" : "team " + team.Id));
            link.Send(new PKS_ZC_QUIT_TEAM { result = team == null ? 1 : 0 });
            foreach (Character m in others)
            {
                Link to = world.LinkOf(m);
                if (to != null)
                    to.Send(new PKS_ZC_MEMBER_QUIT_TEAM { memberUid = c.Info.uid, captainUid = team.Captain.Info.uid });
            }
        }

        // The lover card of the wedding page: the one married, the wedding time and the card, or
        // an empty card for one not married.
        private void OnLoverCardInfo(Link link, PKS_CZ_LOVER_GET_LOVER_CARDINFO req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_LOVER_GET_LOVER_CARDINFO reply = new PKS_ZC_LOVER_GET_LOVER_CARDINFO { loverCardId = string.Empty, loverName = string.Empty, jobID = string.Empty, weddingTime = string.Empty, faceUrl = string.Empty };
            lock (world)
                if (c.Lover != null)
                {
                    reply.loverCardId = c.LoverCardId;
                    reply.loverName = c.Lover.Info.charName;
                    reply.jobID = JobName(c.Lover);
                    reply.weddingTime = c.WeddingTime;
                    reply.faceUrl = c.Lover.Info.faceUrl ?? string.Empty;
                    reply.canInvitation = true;
                }
            Log.Write(c.Info.charName + " asks for its lover card: " + (c.Lover == null ? "not married" : "married to " + reply.loverName + " at " + reply.weddingTime));
            link.Send(reply);
        }

        private static Data WeddingConfig
        {
            get { return Row("WeddingConfig", 1); }
        }

        // The other of a team of two, when neither is married.
        private static Character Partner(Character c)
        {
            Team team = c.Team;
            if (team == null || team.Members.Count != 2 || c.Lover != null)
                return null;
            Character other = team.Members[0] == c ? team.Members[1] : team.Members[0];
            return other.Lover == null ? other : null;
        }

        // The pairs "card id, count" of WeddingConfig's MaterialRequire ("id:count|...").
        private static int[] Materials()
        {
            List<int> counts = new List<int>();
            foreach (PKS_ZC_REWARD_ITEM pair in Rewards(WeddingConfig == null ? null : WeddingConfig.GetString("MaterialRequire")))
            {
                counts.Add(pair.RewardId);
                counts.Add(pair.Number);
            }
            return counts.ToArray();
        }

        private static bool HasMaterials(Character c)
        {
            int[] counts = Materials();
            for (int i = 0; i + 1 < counts.Length; i += 2)
                if (Have(c, counts[i]) < counts[i + 1])
                    return false;
            return true;
        }

        // The registry: one of a team of two, neither married, may go on to the priest.
        private void OnLoverEngagement(Link link, PKS_CZ_LOVER_GET_ENGAGEMENT req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_LOVER_GET_ENGAGEMENT reply = new PKS_ZC_LOVER_GET_ENGAGEMENT();
            lock (world)
                reply.Result = Partner(c) == null ? PKS_ZC_LOVER_GET_ENGAGEMENT.RESULT.FAIL : PKS_ZC_LOVER_GET_ENGAGEMENT.RESULT.SUCCESS;
            Log.Write(c.Info.charName + " goes to the registry: " + reply.Result);
            link.Send(reply);
        }

        // The wedding times still to come: the next three of WeddingTimeConfig's daily slots, as
        // "yyyy.M.d:row".
        private static List<string> WeddingTimes()
        {
            List<string> times = new List<string>();
            DateTime now = DateTime.Now;
            for (int day = 0; day < 2 && times.Count < 3; day++)
                foreach (Data slot in Rows("WeddingTimeConfig"))
                {
                    DateTime start;
                    DateTime date = now.Date.AddDays(day);
                    if (times.Count < 3 && DateTime.TryParse(date.ToString("yyyy-MM-dd") + " " + slot.GetString("startTime"), out start) && start > now)
                        times.Add(date.ToString("yyyy.M.d") + ":" + slot.ID);
                }
            return times;
        }

        private void OnWeddingTimes(Link link, PKS_CZ_LOVER_GET_WEDDINGTIMES req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            string times = string.Join("|", WeddingTimes());
            Log.Write(c.Info.charName + " is offered the wedding times " + times);
            link.Send(new PKS_ZC_LOVER_GET_WEDDINGTIMES { weddingTimes = times });
        }

        private void OnChooseWeddingTime(Link link, PKS_CZ_LOVER_CHOOSE_WEDDINGTIME req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            bool offered = WeddingTimes().Contains(req.weddingTime ?? string.Empty);
            lock (world)
                c.ChosenTime = offered ? req.weddingTime : null;
            Log.Write(c.Info.charName + " chooses the wedding time " + req.weddingTime + ": " + offered);
            link.Send(new PKS_ZC_LOVER_CHOOSE_WEDDINGTIME { Result = offered ? PKS_ZC_LOVER_CHOOSE_WEDDINGTIME.RESULT.SUCCESS : PKS_ZC_LOVER_CHOOSE_WEDDINGTIME.RESULT.FAIL });
        }

        // The proposal to the partner of its team, on the time chosen, with WeddingConfig's
        // materials held; the partner online is asked.
        private void OnMarriedRequest(Link link, PKS_CZ_LOVER_GET_MARRIED_REQUSET req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            PKS_ZC_LOVER_GET_MARRIED_REQUSET reply = new PKS_ZC_LOVER_GET_MARRIED_REQUSET { name = c.Info.charName, weddingTime = req.weddingTime ?? string.Empty };
            Link other = null;
            lock (world)
            {
                Character partner = Partner(c);
                other = partner == null || partner.Info.uid != req.loverUid ? null : world.LinkOf(partner);
                if (other == null || c.ChosenTime == null || c.ChosenTime != req.weddingTime)
                    reply.Result = PKS_ZC_LOVER_GET_MARRIED_REQUSET.RESULT.NOTATEAM;
                else if (!HasMaterials(c))
                    reply.Result = PKS_ZC_LOVER_GET_MARRIED_REQUSET.RESULT.MATERIALNOTENOUGH;
                else
                    partner.ProposedBy = c;
            }
            Log.Write(c.Info.charName + " proposes to " + req.loverUid + " for " + req.weddingTime + ": " + reply.Result);
            (reply.Result == PKS_ZC_LOVER_GET_MARRIED_REQUSET.RESULT.SUCCESS ? other : link).Send(reply);
        }

        // The answer to the proposal: agreed, while they are still a team of two and the proposer
        // holds the materials, these are taken and the two are married on the time chosen.
        private void OnMarriedAnswer(Link link, PKS_CZ_LOVER_GET_MARRIED_ANSWER req)
        {
            Character c = link.Character;
            if (c == null)
                return;
            Character proposer;
            PKS_ZC_LOVER_GET_MARRIED_ANSWER reply = new PKS_ZC_LOVER_GET_MARRIED_ANSWER { name = c.Info.charName, weddingTime = req.weddingTime ?? string.Empty };
            lock (world)
            {
                proposer = c.ProposedBy;
                c.ProposedBy = null;
                if (proposer == null)
                    return;
                if (req.Answer == PKS_CZ_LOVER_GET_MARRIED_ANSWER.ANSWER.REFUSE)
                    reply.Result = PKS_ZC_LOVER_GET_MARRIED_ANSWER.RESULT.REFUSE;
                else if (Partner(proposer) != c || proposer.ChosenTime != req.weddingTime)
                    reply.Result = PKS_ZC_LOVER_GET_MARRIED_ANSWER.RESULT.NOTATEAM;
                else if (!Pay(proposer, 0, Materials()))
                    reply.Result = PKS_ZC_LOVER_GET_MARRIED_ANSWER.RESULT.MATERIALNOTENOUGH;
                else
                {
                    string card = world.NextUid().ToString();
                    proposer.Lover = c;
                    c.Lover = proposer;
                    proposer.WeddingTime = c.WeddingTime = req.weddingTime;
                    proposer.LoverCardId = c.LoverCardId = card;
                    proposer.ChosenTime = null;
                }
            }
            Log.Write(c.Info.charName + " answers " + proposer.Info.charName + "'s proposal: " + reply.Result);
            Link other = world.LinkOf(proposer);
            if (reply.Result == PKS_ZC_LOVER_GET_MARRIED_ANSWER.RESULT.SUCCESS || reply.Result == PKS_ZC_LOVER_GET_MARRIED_ANSWER.RESULT.REFUSE)
            {
                if (other != null)
                    other.Send(reply);
            }
            else
                link.Send(reply);
            if (reply.Result != PKS_ZC_LOVER_GET_MARRIED_ANSWER.RESULT.SUCCESS)
                return;
            lock (world)
            {
                link.Send(LoverInfo(proposer));
                if (other != null)
                {
                    Flush(other, proposer);
                    other.Send(LoverInfo(c));
                }
            }
        }

        private PKS_ZC_LOVER_CHAR_INFO LoverInfo(Character lover)
        {
            return new PKS_ZC_LOVER_CHAR_INFO { loverUid = lover.Info.uid, charName = lover.Info.charName, jobId = JobName(lover), charLevel = lover.Info.level, isOnline = world.LinkOf(lover) != null, faceUrl = lover.Info.faceUrl ?? string.Empty };
        }
    }
}
