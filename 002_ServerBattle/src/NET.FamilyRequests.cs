/*
 * Builds and sends outbound CZ protocol packets for family membership, management, ranking,
 * practice, family dungeons and turntable rewards, with one static method per packet type. Each
 * method copies its arguments into a new payload object and passes it to the shared
 * m_protocol.Send with null as the second argument. No method returns a value or waits for a
 * reply. Two methods, FamilyPracticeInfo and Request_LuckyRewardHistory, call UI.Wait(true, null)
 * before sending. The GAME_RES part only declares private static fields with no initializers, so
 * they hold null until some code assigns them.
 */
using Message.Server.Game.Protocol;
using Message.Server.Game.Protocol.CZ;
using Message.Server.Game.Protocol.ZC;
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class NET
{
    internal static partial class GAME_REQ
    {
        /// <summary>
        /// Requests one page of family information. Page defaults to 0 and is forwarded unchecked,
        /// so a negative page reaches the server unchanged.
        /// </summary>
        public static void FamilyInfo(int page = 0)
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_INFO payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_INFO {
                page = page
            };
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_INFO>(payload, null);
        }

        /// <summary>
        /// Sends the search text as the payload's name field without trimming or checking it, so an
        /// empty or null string is sent exactly as given.
        /// </summary>
        public static void FamilySearch(string str)
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_SEARCH_FAMILY payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_SEARCH_FAMILY {
                name = str
            };
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_SEARCH_FAMILY>(payload, null);
        }

        /// <summary>
        /// The id argument travels as the payload's fid field.
        /// </summary>
        public static void FamilyJoin(int id)
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_JOIN_FAMILY payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_JOIN_FAMILY {
                fid = id
            };
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_JOIN_FAMILY>(payload, null);
        }

        /// <summary>
        /// Name and declaration are both assigned as given, so any length or content limits must be
        /// enforced before calling or by the server.
        /// </summary>
        public static void FamilyCreate(string name, string declaration)
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_CREATE_FAMILY payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_CREATE_FAMILY {
                name = name,
                declaration = declaration
            };
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_CREATE_FAMILY>(payload, null);
        }

        /// <summary>
        /// Pages through pending join applications. Like FamilyInfo, page defaults to 0.
        /// </summary>
        public static void FamilyApplyList(int page = 0)
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_APPLY_LIST payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_APPLY_LIST {
                page = page
            };
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_APPLY_LIST>(payload, null);
        }

        /// <summary>
        /// Answers one applicant: uid fills applyUid, and agree chooses between accepting (true)
        /// and rejecting (false) with the same packet type.
        /// </summary>
        public static void FamilyAcceptApply(int uid, bool agree)
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_APPLICATION_AGREE payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_APPLICATION_AGREE {
                applyUid = uid,
                agree = agree
            };
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_APPLICATION_AGREE>(payload, null);
        }

        /// <summary>
        /// The arguments are mapped by name, not by position: uid becomes memberUid and title
        /// becomes title, so swapping the two ints at a call site would assign the member id as the
        /// title.
        /// </summary>
        public static void FamilyChangeTitle(int uid, int title)
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_ASSIGN_FAMILY_TITLE payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_ASSIGN_FAMILY_TITLE {
                title = title,
                memberUid = uid
            };
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_ASSIGN_FAMILY_TITLE>(payload, null);
        }

        /// <summary>
        /// Kicks a member. The target's uid is sent as memberUid, the same field name
        /// FamilyChangeTitle uses.
        /// </summary>
        public static void FamilyKick(int uid)
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_KICK_FAMILY_MEMBER payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_KICK_FAMILY_MEMBER {
                memberUid = uid
            };
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_KICK_FAMILY_MEMBER>(payload, null);
        }

        /// <summary>
        /// Quitting carries no data, so an empty payload is sent.
        /// </summary>
        public static void FamilyQuit()
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_QUIT_FAMILY payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_QUIT_FAMILY();
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_QUIT_FAMILY>(payload, null);
        }

        /// <summary>
        /// The camp value is forwarded as the only filter for the rank request.
        /// </summary>
        public static void FamilyRank(int camp)
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_RANK payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_RANK {
                camp = camp
            };
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_RANK>(payload, null);
        }

        /// <summary>
        /// A single flag in the payload selects whether the bless request uses diamonds.
        /// </summary>
        public static void FamilyBless(bool useDiamond)
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_BLESS payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_BLESS {
                useDiamond = useDiamond
            };
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_BLESS>(payload, null);
        }

        /// <summary>
        /// The numeric type tells the server which content field the text replaces, so one method
        /// serves every editable text. The content string is passed through without checks.
        /// </summary>
        public static void FamilyEditContent(int type, string content)
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_CONTENT_EDIT payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_CONTENT_EDIT {
                type = type,
                content = content
            };
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_CONTENT_EDIT>(payload, null);
        }

        /// <summary>
        /// An empty payload is enough; the request carries no parameters.
        /// </summary>
        public static void FamilyUnlockContribution()
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_UNFREEZE_FAMILY_CONTRIBUTION payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_UNFREEZE_FAMILY_CONTRIBUTION();
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_UNFREEZE_FAMILY_CONTRIBUTION>(payload, null);
        }

        /// <summary>
        /// Unlike its neighbours, this method is named after the packet it sends. It passes a map
        /// id, channel and 2D float position, which a caller would typically take from the member
        /// being helped.
        /// </summary>
        public static void PKS_CZ_HELP_FAMILY_MEMBER(int mapId, int channel, float posX, float posY)
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_HELP_FAMILY_MEMBER payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_HELP_FAMILY_MEMBER {
                mapId = mapId,
                channel = channel,
                posX = posX,
                posY = posY
            };
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_HELP_FAMILY_MEMBER>(payload, null);
        }

        /// <summary>
        /// The parameter names differ from the wire fields: index goes to id, and useOne goes to
        /// single. For example, FamilyPractice(2, false, true) sends id=2, useItem=false,
        /// single=true.
        /// </summary>
        public static void FamilyPractice(int index, bool useItem, bool useOne)
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_PRACTICE payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_PRACTICE {
                id = index,
                useItem = useItem,
                single = useOne
            };
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_PRACTICE>(payload, null);
        }

        /// <summary>
        /// UI.Wait(true, null) runs before the packet is built, so it has already been called by
        /// the time Send is reached.
        /// </summary>
        public static void FamilyPracticeInfo()
        {
            UI.Wait(true, null);
            Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_PRACTICE_INFO payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_PRACTICE_INFO();
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_FAMILY_PRACTICE_INFO>(payload, null);
        }

        /// <summary>
        /// The dungeon to enter is sent in the DungeonId field.
        /// </summary>
        public static void Request_FamilyDungeonEnter(int id)
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_ENTER_FAMILY_DUNGEON payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_ENTER_FAMILY_DUNGEON {
                DungeonId = id
            };
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_ENTER_FAMILY_DUNGEON>(payload, null);
        }

        /// <summary>
        /// The method takes no arguments, so every call sends the same fixed dungeonType value,
        /// 0x15 (21 decimal).
        /// </summary>
        public static void Request_FamilyDungeonFreBuy()
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_BUY_FAMILY_DUNGEON_COUNT payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_BUY_FAMILY_DUNGEON_COUNT {
                dungeonType = 0x15
            };
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_BUY_FAMILY_DUNGEON_COUNT>(payload, null);
        }

        /// <summary>
        /// Requests the current family dungeon state with an empty payload.
        /// </summary>
        public static void Request_FamilyDungeonInfo()
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_GET_FAMILY_DUNGEON_INFO payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_GET_FAMILY_DUNGEON_INFO();
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_GET_FAMILY_DUNGEON_INFO>(payload, null);
        }

        /// <summary>
        /// The id argument is written into Stage, as in the three history requests below.
        /// </summary>
        public static void Request_FamilyDungeonReward(int id)
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_GET_FAMILY_DUNGEON_REWARD payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_GET_FAMILY_DUNGEON_REWARD {
                Stage = id
            };
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_GET_FAMILY_DUNGEON_REWARD>(payload, null);
        }

        /// <summary>
        /// Asks for the first-clear record of the given stage, sent in Stage.
        /// </summary>
        public static void Request_FamilyDungeonFastPassHis(int id)
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_GET_FAMILY_DUNGEON_FIRST payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_GET_FAMILY_DUNGEON_FIRST {
                Stage = id
            };
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_GET_FAMILY_DUNGEON_FIRST>(payload, null);
        }

        /// <summary>
        /// Same shape as the previous request with a different packet type: the stage id alone
        /// identifies the record.
        /// </summary>
        public static void Request_FamilyDungeonSingleHis(int id)
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_GET_FAMILY_DUNGEON_SINGLE payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_GET_FAMILY_DUNGEON_SINGLE {
                Stage = id
            };
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_GET_FAMILY_DUNGEON_SINGLE>(payload, null);
        }

        /// <summary>
        /// This is the only dungeon history request with paging. Page defaults to 0 and is sent
        /// next to Stage in the same payload.
        /// </summary>
        public static void Request_FamilyDungeonFamilyDamageHis(int id, int page = 0)
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_GET_FAMILY_DUNGEON_ACCUMULATE payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_GET_FAMILY_DUNGEON_ACCUMULATE {
                Stage = id,
                Page = page
            };
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_GET_FAMILY_DUNGEON_ACCUMULATE>(payload, null);
        }

        /// <summary>
        /// Leaving the dungeon needs no data, so an empty payload is sent.
        /// </summary>
        public static void Request_LeaveDungeonFamily()
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_LEAVE_FAMILY_DUNGEON payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_LEAVE_FAMILY_DUNGEON();
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_LEAVE_FAMILY_DUNGEON>(payload, null);
        }

        /// <summary>
        /// Like FamilyPracticeInfo, this calls UI.Wait(true, null) before sending. The type
        /// argument is sent as Group.
        /// </summary>
        public static void Request_LuckyRewardHistory(int type)
        {
            UI.Wait(true, null);
            Message.Server.Game.Protocol.CZ.PKS_CZ_GET_TURNTABLE_HISTORY payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_GET_TURNTABLE_HISTORY {
                Group = type
            };
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_GET_TURNTABLE_HISTORY>(payload, null);
        }

        /// <summary>
        /// The type argument goes into Group, the same field the history request uses.
        /// </summary>
        public static void Request_LuckyReward(int type)
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_GET_TURNTABLE_REWARD payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_GET_TURNTABLE_REWARD {
                Group = type
            };
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_GET_TURNTABLE_REWARD>(payload, null);
        }

        /// <summary>
        /// Fields are set after construction instead of in an initializer, with the same result.
        /// IsTen carries the caller's flag unchanged.
        /// </summary>
        public static void Request_DiamondLuckyReward(int type, bool isTen)
        {
            Message.Server.Game.Protocol.CZ.PKS_CZ_GET_DIAMOND_TURNTABLE_REWARD payload = new Message.Server.Game.Protocol.CZ.PKS_CZ_GET_DIAMOND_TURNTABLE_REWARD();
            payload.Group = type;
            payload.IsTen = isTen;
            m_protocol.Send<Message.Server.Game.Protocol.CZ.PKS_CZ_GET_DIAMOND_TURNTABLE_REWARD>(payload, null);
        }
    }

    internal static partial class GAME_RES
    {
        /// <summary>
        /// Comparison delegates return negative, zero or positive to order two items, the form
        /// List.Sort accepts. This field and the next one both compare PKS_ZC_QUEST packets.
        /// </summary>
        private static Comparison<Message.Server.Game.Protocol.ZC.PKS_ZC_QUEST> questComparison;
        private static Comparison<Message.Server.Game.Protocol.ZC.PKS_ZC_QUEST> secondQuestComparison;
        /// <summary>
        /// Compares dictionary-style entries keyed by int and holding a Title.
        /// </summary>
        private static Comparison<KeyValuePair<int, Title>> titleComparison;
        /// <summary>
        /// Like the other fields here, this stays null until it is assigned.
        /// </summary>
        private static MessageCallback messageCallback;
        private static Protocol.ServerConnected serverConnected;
    }
}
