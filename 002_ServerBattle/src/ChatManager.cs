public class ChatManager
{
    private static ChatManager mInst;
    public static ChatManager Inst { get { if (mInst == null) mInst = new ChatManager(); return mInst; } }
}
