// Stands for the voice-chat SDK's MsgBase (YunvaIM): one chat message as the chat panels keep it
// (sender, kind, channel, times, send state callback). It needs the game's DEF_CHAT.Type, so it
// is compiled into the game.
using System;

namespace YunvaIM
{
    public class MsgBase
    {
        public MsgType Type;
        public MsgSouce Source;
        public DEF_CHAT.Type ChatType;
        public ChatPlayer playerInfo;
        public bool isLeft;
        public DateTime SendTime;
        public DateTime RecTime;
        public string TimeStamp = string.Empty;
        public int DisplayIndex;
        public Action<SendState> sendCallback;

        public MsgBase(MsgType type)
        {
            Type = type;
        }
    }
}
