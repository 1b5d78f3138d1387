namespace Message.Server.Barrack.Protocol.Client
{
    using Engine.Foundation;

    /// <summary>
    /// Pairs each barrack message class with the numeric id written on the wire. Replies from the
    /// barrack (PKS_BC_) and requests to it (PKS_CB_) take numbers of their own blocks, so no id here
    /// meets one of the game server's tables.
    /// </summary>
    public class Api
    {
        /// <summary>
        /// Must run before the barrack responders are bound, because each binding reads Id&lt;T&gt;.Value.
        /// </summary>
        public static void GenerateId()
        {
            Id<PKS_BC_USER_LOGIN>.Value = 805306384;
            Id<PKS_BC_CREATE_CHARACTER>.Value = 805306400;
            Id<PKS_BC_DELETE_CHARACTER>.Value = 805306416;
            Id<PKS_BC_TO_ZONE>.Value = 805306432;
            Id<PKS_BC_CHECK_VERSION>.Value = 805306448;
            Id<PKS_BC_ANNOUNCEMENT>.Value = 805306464;
            Id<PKS_BC_SERVER_LIST>.Value = 805306480;
            Id<PKS_BC_LAST_MAIN_IDS>.Value = 805306496;
            Id<PKS_BC_WAIT_QUEUE>.Value = 805306512;

            Id<PKS_CB_USER_LOGIN>.Value = 1073741840;
            Id<PKS_CB_CREATE_CHARACTER>.Value = 1073741856;
            Id<PKS_CB_DELETE_CHARACTER>.Value = 1073741872;
            Id<PKS_CB_TO_ZONE>.Value = 1073741888;
            Id<PKS_CB_CHECK_VERSION>.Value = 1073741904;
            Id<PKS_CB_SERVER_LIST>.Value = 1073741920;
            Id<PKS_CB_LAST_MAIN_IDS>.Value = 1073741936;
        }
    }
}
