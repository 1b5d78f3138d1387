/*
 * Builds IM callback objects. GetMsg maps a raw command id to the response or notify class for
 * that protocol and constructs it from the parser handle. Any id not listed gives null. Each class
 * reads its own fields in its constructor. ImRemoveContactesResp also queues itself on
 * YunVaImInterface.eventQueue, so for that class, building the object is what delivers the event.
 */
using System;
using YunvaIM;

public class YunvaMsgBase
{
    /// <summary>
    /// A new object is built on every call and nothing is cached, so two calls with the same id
    /// make two objects; for a self-queuing class such as ImRemoveContactesResp, that means two
    /// events.
    /// </summary>
    public static YunvaMsgBase GetMsg(UInt32 CmdId,Object Parser)
    {
        // Each ProtocolEnum value is cast to UInt32 to match the unsigned CmdId.
        switch (CmdId)
        {
            case (UInt32)ProtocolEnum.IM_FRIEND_ADD_RESP:
                return new ImFriendAddResp(Parser);
            case (UInt32)ProtocolEnum.IM_FRIEND_ADD_REQUEST_NOTIFY:
                return new  ImFriendAddNotify(Parser);
            case (UInt32)ProtocolEnum.IM_FRIEND_ACCEPT_RESP:
                return new ImFriendAcceptResp(Parser);
            case (UInt32)ProtocolEnum.IM_FRIEND_DEL_RESP:
                return new ImFriendDelResp(Parser);
            case (UInt32)ProtocolEnum.IM_FRIEND_RECOMMAND_RESP:
                // The recommend and search ids share ImFriendSearchResp, and the ProtocolEnum
                // argument lets that one class be built for either id.
                return new ImFriendSearchResp(Parser,ProtocolEnum.IM_FRIEND_RECOMMAND_RESP);
            case (UInt32)ProtocolEnum.IM_FRIEND_SEARCH_RESP:
                return new ImFriendSearchResp(Parser,ProtocolEnum.IM_FRIEND_SEARCH_RESP);
            case (UInt32)ProtocolEnum.IM_FRIEND_OPER_RESP:
                return new ImFriendOperResp(Parser);
            case (UInt32)ProtocolEnum.IM_FRIEND_DEL_NOTIFY:
                return new ImFriendDelNotify(Parser);
            case (UInt32)ProtocolEnum.IM_FRIEND_LIST_NOTIFY:
                return new ImFriendListNotify(Parser);
            case (UInt32)ProtocolEnum.IM_FRIEND_BLACK_LIST_NOTIFY:
                return new ImFriendBlackListNotify(Parser);
            case (UInt32)ProtocolEnum.IM_CHANNEL_MESSAGE_NOTIFY:
                return new ImChannelMessageNotify(Parser);
            case (UInt32)ProtocolEnum.IM_CHANNEL_GET_INFO_RESP:
                return new ImChannelGetInfoResp(Parser);
            case (UInt32)ProtocolEnum.IM_CHANNEL_SEND_MSG_RESP:
                return new ImChannelSendMsgResp(Parser);
            case (UInt32)ProtocolEnum.IM_CHANNEL_HISTORY_MSG_RESP:
                return new ImChannelHistoryMsgResp(Parser);
            case (UInt32)ProtocolEnum.IM_RECORD_VOLUME_NOTIFY:
                return new ImRecordVolumeNotify(Parser);
            case (UInt32)ProtocolEnum.IM_UPLOAD_FILE_RESP:
                return new ImUploadFileResp(Parser);
            case (UInt32)ProtocolEnum.IM_DOWNLOAD_FILE_RESP:
                return new ImDownLoadFileResp(Parser);
            case (UInt32)ProtocolEnum.IM_FRIEND_NEAR_LIST_NOTIFY:
                return new ImFriendNearListNotify(Parser);
            case (UInt32)ProtocolEnum.IM_PLAY_PERCENT_NOTIFY:
                return new ImPlayPercentNotify(Parser);
            case (UInt32)ProtocolEnum.IM_CHANNEL_MOTIFY_RESP:
                return new ImChannelMotifyResp(Parser);
            case (UInt32)ProtocolEnum.IM_CHANNEL_PUSH_MSG_NOTIFY:
                return new ImChannelPushMsgNotify(Parser);
            case (UInt32)ProtocolEnum.IM_CHANNEL_GETPARAM_RESP:
                return new ImChannelGetParamResp(Parser);
            case (UInt32)ProtocolEnum.IM_CHANNEL_LOGIN_RESP:
                return new ImChannelLoginResp(Parser);
            case (UInt32)ProtocolEnum.IM_CLOUD_MSG_NOTIFY:
                return new  ImCloudMsgNotify(Parser);
            case (UInt32)ProtocolEnum.IM_CLOUD_MSG_LIMIT_NOTIFY:
                return new  ImCloudMsgLimitResp(Parser);
            case (UInt32)ProtocolEnum.IM_CLOUD_MSG_LIMIT_MODIFY_NOTIFY:
                return new  ImCloudmsgLimitNotify(Parser);
            case (UInt32)ProtocolEnum.IM_FRIEND_NET_NOTIFY:
                return new ImNetStateNotify(Parser);
            case (UInt32)ProtocolEnum.IM_RE_LOGIN_NOTIFY:
                return new ImReconnectionNotify(Parser);

            case (UInt32)ProtocolEnum.IM_GET_THIRD_BIND_INFO:
                return new ImGetThirdBindInfoResp(Parser);
            case (UInt32)ProtocolEnum.IM_RECORD_STOP_RESP:
                return new ImRecordStopResp(Parser);
            case (UInt32)ProtocolEnum.IM_RECORD_FINISH_PLAY_RESP:
                return new ImRecordFinishPlayResp(Parser);
            // The constructor of this class parses, logs and enqueues the event itself.
            case (UInt32)ProtocolEnum.IM_REMOVE_CONTACTES_RESP:
                return new ImRemoveContactesResp(Parser);
            case (UInt32)ProtocolEnum.IM_FRIEND_ADD_REQUEST_RESP_NOTIFY:
                return new ImFriendAddRespond(Parser);
            case (UInt32)ProtocolEnum.IM_CHAT_FRIEND_NOTIFY:
                return new  ImChatFriendNotify(Parser);
            case (UInt32)ProtocolEnum.IM_CHAT_FRIEND_RESP:
                return new ImChatFriendResp(Parser);
            case (UInt32)ProtocolEnum.IM_THIRD_LOGIN_RESP:
                return new ImThirdLoginResp(Parser);
            case (UInt32)ProtocolEnum.IM_USER_GET_INFO_RESP:
                return new ImUserGetInfoResp(Parser);
            case (UInt32)ProtocolEnum.IM_SPEECH_STOP_RESP:
                return new ImSpeechStopResp(Parser);
            case (UInt32)ProtocolEnum.IM_SET_USER_INFO_RESP:
                return new ImSetUserInfoResp(Parser);
            // Unlisted ids give null, so a caller must check the result before using it.
            default:
                return null;
        }
    }
}
