/*
 * Manages the game's single TCP link to either the barrack or the zone server, driven by Process
 * once per frame. Process turns connect-completion flags into the registered callbacks and
 * dispatches queued inbound messages to responsers. When the Tcp object is closed, Process retries
 * the connection, shows a disconnect box, or runs the zone reconnect loop. Tcp reports back
 * through OnConnect, OnDisconnect, OnMessage and OnSendComplete; OnConnect and OnMessage only set
 * flags or enqueue data, which Process consumes later. Send serializes protobuf messages and
 * either writes them at once or queues them until the previous send completes, or hands them to a
 * local ServerBattle client.
 */
using UnityEngine;
using System.Net.Sockets;
using System;
using static NET;
using Engine.Foundation;
using ProtoBuf;
using SocketShared;
using System.IO;

using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class Protocol
{
    /// <summary>
    /// True while a connection is wanted. ConnectToBarrack and ConnectToZoneServer set it and
    /// OnConnect clears it. Outside the Login scene it decides whether Process keeps retrying or
    /// treats a closed link as a disconnect.
    /// </summary>
    bool is_connecting = true;
    /// <summary>
    /// Outgoing packets written while an earlier send was in flight; Flush sends one of them per
    /// completed send.
    /// </summary>
    Queue<SocketData> m_send_queue = new Queue<SocketData>();
    /// <summary>
    /// m_tryConnectTime accumulates frame time, and a connect is issued only when it reaches
    /// m_tryCycleTime (1 second); starting at 1 lets the first attempt fire at once.
    /// </summary>
    float m_tryConnectTime = 1;
    float m_tryCycleTime = 1;

    public enum HOST_TYPE
    {
        BARRACK,
        ZONE
    };

    /// <summary>
    /// Selects which endpoint TryConnect uses and which connected flag OnConnect raises.
    /// </summary>
    HOST_TYPE host = HOST_TYPE.BARRACK;

    // fields
    Tcp tcp = null;
    /// <summary>
    /// Raised by OnConnect and consumed by ProcessResponse, so the connected callbacks run inside
    /// Process rather than inside the socket callback.
    /// </summary>
    bool m_isOnConnectedBarrack = false;
    bool m_isOnConnectedZone = false;
    bool m_isConnected = false;
    /// <summary>
    /// Cleared once the barrack disconnect box is shown or BackToBarrack runs, and set again on a
    /// successful connect, so the box is raised only once per drop.
    /// </summary>
    bool is_wait_changescene = true;
    double disconnecttime = 0;

    // callbacks
    public delegate void ServerConnected();
    public delegate void ServerDisconnected();
    public delegate void ReconnetCB();
    public ServerConnected Callback_OnBarrackServerConnected { get; set; }
    public ServerConnected Callback_OnZoneServerConnected { get; set; }
    public ServerDisconnected Callback_OnZoneServerDisconnected { get; set; }
    /// <summary>
    /// Non-null while a zone reconnect is in progress; it is set to SendReconnectInfo when the zone
    /// link drops and cleared when the send attempts run out.
    /// </summary>
    public ReconnetCB OnReconnect = null;
    /// <summary>
    /// Counts reconnect requests sent after the socket is back; at TryReconnectMaxTime (5) the
    /// player is sent back to the barrack.
    /// </summary>
    int TryReconnectTime = 0;
    int TryReconnectMaxTime = 5;
    System.DateTime mLastSendReconnectTime;
    System.DateTime mStartReconnectTime;
    /// <summary>
    /// Limit in seconds (4 * 60 = 240) on how long a dropped zone link keeps retrying the socket
    /// before BackToBarrack.
    /// </summary>
    int mMaxTryReconnectTime = 4 * 60;

    // properties
    public HOST_TYPE Host
    {
        get { return host; }
    }
    public string Ip { get; set; }
    public int Port { get; set; }

    public bool IsConnecting()
    {
        return is_connecting;
    }

    public void Initialize()
    {
     
    }

    public void Close()
    {
        lock (this)
        {
            if (tcp != null)
                tcp.Disconnect();
        }
    }

    public void SetConnecting(bool isConnecting)
    {
        this.is_connecting = isConnecting;
    }

    /// <summary>
    /// Must run every frame. It advances the Tcp send timer and drains callbacks and messages. Then
    /// it handles either the closed case (retry or disconnect handling) or, with the link open and
    /// a reconnect pending, resends the reconnect request.
    /// </summary>
    public void Process(float deltaTime)
    {
        if (tcp != null)
        {
            tcp.UpdateTime(deltaTime);
        }
        ProcessResponse();
        if (IsClosed())
        {
            // On the Login screen the client keeps retrying with no disconnect box and no timer.
            if (GameManager.inst.CurrentScene() == "Login")
            {
                TryConnect(deltaTime);
            }
            else
            {
                if (is_connecting == true)
                {
                    TryConnect(deltaTime);

                    // disconnecttime sums deltaTime, so the box appears once that sum passes 60
                    // seconds. is_connecting is cleared first so the box is raised only once.
                    if (disconnecttime > 60)
                    {
                        is_connecting = false;
                        UI.MessageBox("DISCONNECTED",
                            delegate
                            {
                                host = HOST_TYPE.BARRACK;
                                Singleton<GameManager>.inst.ClearSaveInfo();
                                Singleton<GameManager>.inst.ChangeScene("Login");
                            });
                        disconnecttime = 0;
                    }
                    else
                    {
                        disconnecttime += deltaTime;
                    }
                }

                else if (is_wait_changescene == true)
                {
                    // Reached once connecting has stopped and the link is closed. For the barrack
                    // a single box is shown, since is_wait_changescene is cleared before it.
                    if (host == HOST_TYPE.BARRACK)
                    {
                        is_wait_changescene = false;

                        UI.MessageBox("DISCONNECTED",
                            delegate
                            {
                                Singleton<GameManager>.inst.ClearSaveInfo();
                                Singleton<GameManager>.inst.ChangeScene("Login");
                            });
                    }
                    else if (host == HOST_TYPE.ZONE)
                    {
                        // First frame of a zone drop: listeners are notified, the wait UI is
                        // shown, the attempt count is reset and the 240 second clock starts. Later
                        // frames skip this block because OnReconnect is now set.
                        if (OnReconnect == null)
                        {
                            if (Callback_OnZoneServerDisconnected != null)
                            {
                                Callback_OnZoneServerDisconnected();
                            }
                            UI.Wait();
                            TryReconnectTime = 0;
                            OnReconnect = SendReconnectInfo;
                            mStartReconnectTime = System.DateTime.Now;
                        }
                        TryConnect(deltaTime);
                        var span = System.DateTime.Now - mStartReconnectTime;
                        if (span.TotalSeconds > mMaxTryReconnectTime)
                        {
                            BackToBarrack();
                        }
                    }
                }
            }
        }
        else
        {
            // With the socket open, the first pass removes other characters and sends the
            // reconnect request at once; afterwards it is resent once a second. Trace: sends at
            // about 0, 1, 2, 3 and 4 seconds raise TryReconnectTime to 5, so the check near 5
            // seconds calls BackToBarrack and clears OnReconnect.
            if (OnReconnect != null)
            {
                if (TryReconnectTime == 0)
                {
                    Singleton<CharacterManager>.inst.RemoveExceptPlayerAndNPC();
                    mLastSendReconnectTime = System.DateTime.Now;
                    OnReconnect();
                    TryReconnectTime++;
                }

                if ((System.DateTime.Now - mLastSendReconnectTime).TotalSeconds >= 1)
                {
                    if (TryReconnectTime >= TryReconnectMaxTime)
                    {
                        BackToBarrack();
                        OnReconnect = null;

                    }
                    else
                    {
                        OnReconnect();
                    }
                    mLastSendReconnectTime = System.DateTime.Now;
                    TryReconnectTime++;
                }
            }
        }
    }


    /// <summary>
    /// Sends an offline-login request for the current actor's uid, and does nothing when no actor
    /// info is loaded.
    /// </summary>
    private void SendReconnectInfo()
    {
        if (PLAYER.CurrentActorInfo != null)
        {
            var uid = PLAYER.CurrentActorInfo.uid;

            GAME_REQ.SendOfflineLogin(uid);
        }
    }

    /// <summary>
    /// Releases the wait UI and shows a disconnect box whose confirm sets the host back to barrack,
    /// clears saved info and loads Login. When the arena panel is visible, the box's clone name is
    /// passed to that panel.
    /// </summary>
    public void BackToBarrack()
    {
        UI.ReleaseWait();
        is_wait_changescene = false;
        UI.MessageBox("DISCONNECTED",
            delegate
            {
                host = HOST_TYPE.BARRACK;
                Singleton<GameManager>.inst.ClearSaveInfo();
                Singleton<GameManager>.inst.ChangeScene("Login");
            });
        var arena = UI.GetPanelExist<Panel_Arena>();
        if (arena && arena.IsVisible())
        {
            arena.MatchMsgBoxTransform("Panel_MessageBox(Clone)");
        }
            


    }

    /// <summary>
    /// Each connected callback is invoked at most once and then nulled, so it runs again only after
    /// ConnectToBarrack or ConnectToZoneServer registers a new one.
    /// </summary>
    void ProcessResponse()
    {
        if (m_isOnConnectedBarrack == true)
        {
            m_isOnConnectedBarrack = false;
            if (Callback_OnBarrackServerConnected != null)
            {
                Callback_OnBarrackServerConnected();
                Callback_OnBarrackServerConnected = null;
            }
        }

        if (m_isOnConnectedZone == true)
        {
            m_isOnConnectedZone = false;
            if (Callback_OnZoneServerConnected != null)
            {
                Callback_OnZoneServerConnected();
                Callback_OnZoneServerConnected = null;
            }
        }

        OnProcessMessageQueue();
    }

    /// <summary>
    /// Drops the Tcp reference once it reports closed or idle, so IsConnected and Send see null and
    /// the next TryConnect builds a fresh Tcp.
    /// </summary>
    bool IsClosed()
    {
        if (tcp != null && tcp.IsClosed())
            tcp = null;
        bool ret = (tcp == null);
        return ret;
    }

    /// <summary>
    /// A new Tcp is created on every call, but Connect is issued only after a full try cycle; an
    /// unconnected Tcp stays IDLE, so IsClosed discards it on the next frame.
    /// </summary>
    void TryConnect(float deltaTime)
    {
        m_tryConnectTime += deltaTime;
        tcp = new Tcp();
        tcp.protocol = this;
        // The barrack uses the selected server's IP with the barrack port, and returns early when
        // no server is selected; the zone uses the stored current server IP and the zone port.
        if (host == HOST_TYPE.BARRACK)
        {
            if (ServerManager.Instance.CurServer == null)
                return;
            Ip = ServerManager.Instance.CurServer.IP;
            Port = HOST.barrack_port;
        }
        else
        {
            Ip = HOST.current_server_ip;
            Port = HOST.zone_port;
        }

        if (tcp == null)
            return;
        if (m_tryConnectTime >= m_tryCycleTime)
        {
            m_tryConnectTime = 0;
            tcp.Connect(Ip, Port, HOST.isDomain);
        }
    }

    void Disconnect()
    {
        lock (this)
        {
            if (tcp != null)
                tcp.Disconnect();
        }
    }

    /// <summary>
    /// Closes any current link and switches the host. The closed Tcp makes Process call TryConnect
    /// on a later frame, and the callback fires after OnConnect reports.
    /// </summary>
    public void ConnectToBarrack(ServerConnected callback)
    {
        Disconnect();
        host = HOST_TYPE.BARRACK;
        is_connecting = true;
        Callback_OnBarrackServerConnected = callback;
    }

    public void ConnectToZoneServer(ServerConnected callback)
    {
        Disconnect();
        host = HOST_TYPE.ZONE;
        is_connecting = true;
        Callback_OnZoneServerConnected = callback;
    }

    public bool IsConnected()
    {
        if (tcp == null) return false;
        return tcp.IsConnected();
    }

    //////////////////////////////////////////////////////////////////////////
    // TCP CALLBACK
    internal void OnConnect(Tcp tcp, bool ret)
    {
        m_isConnected = ret;

        if (ret)
        {
            m_tryConnectTime = 0;
            is_wait_changescene = true;
        }
        {
            if (host == HOST_TYPE.BARRACK)
            {
                m_isOnConnectedBarrack = true;
            }
            else if (host == HOST_TYPE.ZONE)
            {
                m_isOnConnectedZone = true;
            }
        }

        is_connecting = false;
    }

    /// <summary>
    /// Only marks the link down, which stops Flush; Process reacts to the Tcp state reported by
    /// IsClosed.
    /// </summary>
    internal void OnDisconnect()
    {
        lock (this)
        {
            m_isConnected = false;
        }
    }

    /// <summary>
    /// Called after each completed write to send the next queued packet, so one write is in flight
    /// at a time.
    /// </summary>
    internal void OnSendComplete()
    {
        Flush();
    }

    //////////////////////////////////////////////////////////////////////////
    // Client Message Handling
    internal void Send<T>(T pks, NET.Callback_Request callback = null) where T : IExtensible
    {
        // When the local battle server is running and this message id does not need the remote
        // server, the message goes straight to the local client and never touches the socket.
        if (ServerBattle.ServerEntry.inst.IsStart)
        {
            uint proto_id = Engine.Foundation.Id<T>.Value;

            bool isNeedServer = ServerBattle.ServerEntry.inst.Client.NeedSendServer(proto_id);
            if (!isNeedServer)
            {
                ServerBattle.ServerEntry.inst.Client.Read(proto_id, pks); 
                return;
            }
        }

        if (tcp == null) return;

        try
        {
            MemoryStream stream = new MemoryStream();
            ProtoBuf.Serializer.Serialize(stream, pks);
            // The header length is the serialized length cast to ushort. GetBuffer passes the
            // stream's whole backing array, and Tcp.Write copies only the first length bytes of
            // it.
            SocketData socketData = new SocketData(new SocketHeader((ushort)stream.Length, Engine.Foundation.Id<T>.Value), stream.GetBuffer());

            // IsSending combines Tcp's in-flight flag with its 0.1 second send timer.
            if (tcp.IsSending == false)
            {
                tcp.Write(socketData);
            }
            else
            {
                m_send_queue.Enqueue(socketData);
            }

            // Only one request callback is kept: a later Send with a callback replaces it, and it
            // fires on the next inbound message whose id matches.
            if (callback != null)
            {
                m_callback_msg_id = socketData.header.msg;
                m_callback = callback;
            }
        }
        catch (Exception)
        {
        }
    }

    void Flush()
    {
        if (m_isConnected == false || tcp == null)
            return;
        if (tcp.IsSending == true)
            return;
        if (m_send_queue.Count == 0)
            return;

        SocketData data = m_send_queue.Dequeue();
        tcp.Write(data);
    }

    public delegate bool Responser(MemoryStream stream);
    // parser
    Dictionary<uint, Responser> m_responsers = new Dictionary<uint, Responser>();

    uint m_callback_msg_id = 0;
    NET.Callback_Request m_callback = null;

    /// <summary>
    /// Dictionary.Add throws when an id is registered twice, so each id has exactly one responser.
    /// </summary>
    public void AddResponser(uint id, Responser responser)
    {
        m_responsers.Add(id, responser);
    }

    public T OnMessageParse<T>(MemoryStream stream)
    {
        return ProtoBuf.Serializer.Deserialize<T>(stream);
    }

    public bool OnParseServerMsg(uint id, MemoryStream stream)
    {
        bool ret = false;

        Responser responser = null;
        if (m_responsers.TryGetValue(id, out responser) == true)
        {
            ret = true;
            responser(stream);
        }

        return ret;
    }

    /// <summary>
    /// Filled by OnMessage from the receive path and drained by Process; both lock on the queue
    /// itself.
    /// </summary>
    Queue<SocketData> messageQueue = new Queue<SocketData>();

    internal void OnMessage(SocketData msg)
    {
        lock (messageQueue)
        {
            messageQueue.Enqueue(msg);
        }

    }

    uint msg_id = 1;

    /// <summary>
    /// Drains every queued message. The one-shot callback runs before the regular responser for the
    /// same message, each reading its own stream. An exception in a handler is logged and ends this
    /// drain, leaving the remaining messages queued for the next Process.
    /// </summary>
    void OnProcessMessageQueue()
    {
        lock (messageQueue)
        {

            try
            {
                while (messageQueue.Count > 0)
                {
                    SocketData msg = messageQueue.Dequeue();
                    msg_id = msg.header.msg;

                    if (m_callback_msg_id != 0 && m_callback != null && m_callback_msg_id == msg_id)
                    {
                        MemoryStream streamCall = new MemoryStream(msg.data);
                        m_callback(streamCall);

                        m_callback_msg_id = 0;
                        m_callback = null;
                    }

                    Responser responser = null;
                    if (m_responsers.TryGetValue(msg_id, out responser) == true)
                    {
                        MemoryStream stream = new MemoryStream(msg.data);
                        responser(stream);
                    }
                }
            } catch (Exception e)
            {
                Debug.LogError("[Network] To String: " + e.ToString());
            }
        }
    }

    static MessageCallback wh;
}
