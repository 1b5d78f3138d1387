// Stands for the voice-chat SDK's VoiceMsgData (YunvaIM): a voice chat message, with where its
// clip is (a local file or a URL), its download and play state and the auto-play callback.
using System;

namespace YunvaIM
{
    public class VoiceMsgData : MsgBase
    {
        public string voiceUrl = string.Empty;
        public bool isLocalAudio;
        public LoadSate downloadState = LoadSate.UnLoaded;
        public bool hasPlayed;
        public bool waitForStop;
        public Action<AudioState> autoCallBack;

        public VoiceMsgData()
            : base(MsgType.Voice)
        {
        }

        protected VoiceMsgData(MsgType type)
            : base(type)
        {
        }
    }
}
