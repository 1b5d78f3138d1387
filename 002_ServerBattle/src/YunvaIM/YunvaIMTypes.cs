/*
 * Delegate and enum types for the messaging layer: command channels, message sources and kinds,
 * send and load progress, network state, speech languages, log levels and friend operations.
 * YvCallBack reports a command with its channel and three uint values.
 */
namespace YunvaIM
{
    public delegate void Callback<T>(T arg1);

    public delegate void YvCallBack(CmdChannel type, uint cmdid, uint parser, uint context);

    /// <summary>
    /// Channel values skip 8, jumping from IM_TROOPS = 7 to IM_TOOLS = 9.
    /// </summary>
    public enum CmdChannel
    {
        IM_LOGIN = 1,
        IM_FRIEND = 2,
        IM_GROUPS = 3,
        IM_CHAT = 4,
        IM_CLOUND = 5,
        IM_CHANNEL = 6,
        IM_TROOPS = 7,
        IM_TOOLS = 9
    }

    public enum LoadSate
    {
        UnLoaded,
        Downloading,
        Downloaded
    }

    public enum MsgSouce
    {
        Unkown,
        P2P_Offline,
        P2P_Online,
        P2P_History,
        Channel_Online,
        Daily_Normal,
        Daily_Show
    }

    /// <summary>
    /// Backed by a byte, so every value must fit in 0 to 255. VoiceRecognize is 12, not the next
    /// value after Text.
    /// </summary>
    public enum MsgType : byte
    {
        Image = 0,
        Voice = 1,
        Text = 2,
        VoiceRecognize = 12
    }

    public enum SendChannel
    {
        CHANNEL,
        P2P
    }

    public enum SendState
    {
        UnSend,
        Sending,
        NetError,
        TimeOut,
        Resended,
        Success
    }

    public enum YvNet
    {
        YvNetDisconnect,
        YvNetConnect
    }

    /// <summary>
    /// Starts at 1, so the zero default is not a named language.
    /// </summary>
    public enum Yvimspeech_language
    {
        im_speech_zn = 1,
        im_speech_ct = 2,
        im_speech_en = 3
    }

    public enum YvlogLevel
    {
        LOG_LEVEL_OFF,
        LOG_LEVEL_DEBUG,
        LOG_LEVEL_INFO,
        LOG_LEVEL_ERROR
    }

    public enum e_addfriend_affirm
    {
        af_refuse,
        af_agree,
        af_agree_add
    }

    public enum e_delfriend
    {
        df_exit_in_list,
        df_remove_from_list
    }

    /// <summary>
    /// Starts at 3, so 0 to 2 are unnamed values of this type.
    /// </summary>
    public enum e_oper_friend_act
    {
        oper_add_blacklist = 3,
        oper_del_blacklist = 4
    }

    public enum yvimspeech_outlanguage
    {
        im_speechout_simplified,
        im_speechout_traditional
    }

    public enum yvspeech
    {
        speech_file,
        speech_file_and_url,
        speech_url,
        speech_live
    }
}
