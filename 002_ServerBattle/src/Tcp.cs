/*
 * Wraps one asynchronous TCP socket for Protocol: it connects, receives and parses length-prefixed
 * frames, and writes one frame at a time, reporting each event back to its Protocol. Connect moves
 * the state from IDLE to WAIT, a completed connect with receiving started moves it to RUN, and
 * Disconnect moves it to CLOSE. Protocol treats IDLE and CLOSE as closed and discards the object.
 * Each frame is a 2-byte payload length, a 4-byte message id and the payload, in BitConverter's
 * byte order. Connect, ConnectComplete and Disconnect lock on the Protocol instance, while the
 * send flags lock on the Tcp itself.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Security.Cryptography;

using UnityEngine;

using static NET;
using SocketShared;
// 
// 기능
// 1. 비동기 Connect
// 2. 비동기 Disconnect
// 3. 비동기 Send
// 4. 비동기 Recv
//

internal class Tcp
{
    public enum State
    {
        IDLE,
        WAIT,
        RUN,
        CLOSE
    }

    State state = State.IDLE;
    Socket socket = null;

    /// <summary>
    /// transferred is the receive buffer; offset counts the bytes of an incomplete frame kept at
    /// its start between reads.
    /// </summary>
    byte[] transferred = null;
    int offset = 0;

    public Protocol protocol = null;
    SocketData m_sendBuffer = null;

    /// <summary>
    /// Starts above m_send_tick so that IsSending is false before the first write.
    /// </summary>
    float m_elapsed_send_time = 10.0f;
    float m_send_tick = 0.1f;

    bool m_isSending = false;
    /// <summary>
    /// True only while a write is outstanding and less than m_send_tick (0.1 s) of frame time has
    /// passed since it started; Protocol uses it to choose between writing and queueing.
    /// </summary>
    public bool IsSending
    {
        get { return m_isSending && m_elapsed_send_time < m_send_tick; }
    }

    public bool CanSend()
    {
        bool ret;
        lock (protocol)
        {
            ret = (m_sendBuffer == null);
        }
        return ret;
    }

    /// <summary>
    /// Refuses when a socket already exists or the state is not IDLE. Because nothing returns the
    /// state to IDLE, each Tcp connects at most once.
    /// </summary>
    public bool Connect(string address, int port, bool isDomain)
    {
        lock (protocol)
        {
            if (socket != null)
                return false;

            if (state != State.IDLE)
                return false;

            IPEndPoint serverEndPoint;
            IPAddress serverAddress;

            try
            {
                 serverEndPoint = null;
   
                serverAddress = null;

                // With isDomain the first DNS address is used; otherwise the string must parse as
                // an IP address, or the exception path reports a failed connect.
                if (isDomain)
                {
                    IPAddress[] addrs = Dns.GetHostAddresses(address);

                    if (addrs != null && addrs.Length > 0)
                        serverAddress = addrs[0];
                }
                else {
                    serverAddress = IPAddress.Parse(address);
                }
               
                string s;
                string serverIp=address;
                
                
                AddressFamily configType = AddressFamily.InterNetwork;
                s = string.Empty;
                // getIPType picks the address family for the socket and may return a substitute
                // address string, which then replaces serverIp.
                IPv6SupportMidleware.getIPType(serverIp, port.ToString(), out s, out configType);
                if (!string.IsNullOrEmpty(s))
                {
                    serverIp = s;
                }

                socket = new Socket(configType, SocketType.Stream, ProtocolType.Tcp);
                Debug.Log("Socket AddressFamily :"+configType+"ServerIp:"+serverIp+" port "+port);

                state = State.WAIT;

             

                // The endpoint is parsed from serverIp when it holds an address: the address as
                // given, or the substitute that getIPType returns. Otherwise the DNS result is used.
                IPAddress parsedAddress;
                if (IPAddress.TryParse(serverIp, out parsedAddress))
                    serverAddress = parsedAddress;
                serverEndPoint = new IPEndPoint(serverAddress, port);
                
             
                // ConnectComplete runs when the connect finishes, on a callback thread.
                socket.BeginConnect(serverEndPoint, new AsyncCallback(ConnectComplete), null);
            }
            catch (Exception)
            {

                // Any exception during resolution or socket setup is reported to Protocol as a
                // failed connect before the socket is closed.
                protocol.OnConnect(this, false);
                Disconnect();
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// On success it allocates the receive buffer, starts the first receive and moves to RUN, then
    /// tells Protocol; RUN is set before OnConnect, so IsConnected already returns true inside it.
    /// </summary>
    void ConnectComplete(IAsyncResult ar)
    {
        Debug.Log("OnConnectComplete");
        lock (protocol)
        {
            try
            {
                if (socket == null)
                    return;
                socket.EndConnect(ar);
            }
            catch (Exception)
            {
                Disconnect();
                protocol.OnConnect(this, false);
                return;
            }
            try
            {
                transferred = new byte[32672];
                socket.BeginReceive(transferred, 0, transferred.Length, SocketFlags.None, new AsyncCallback(RecvComplete), null);

                state = State.RUN;

                protocol.OnConnect(this, true);
            }
            catch (Exception)
            {
                Disconnect();
                protocol.OnDisconnect();
            }
        }
    }


    /// <summary>
    /// A zero-length read or any exception ends the connection: the socket is closed and Protocol
    /// is told. A non-empty read goes to ParsePacket, which also starts the next receive.
    /// </summary>
    void RecvComplete(IAsyncResult ar)
    {
        try
        {
            if (socket == null)
                return;

            int received_length = socket.EndReceive(ar);

            if (received_length == 0)
            {
                // 연결 종료
            }
            else
            {
                ParsePacket(received_length);
                return;
            }
        }
        catch (System.ObjectDisposedException) { }
        catch (System.Net.Sockets.SocketException) { }
        catch (System.ArgumentNullException) { }
        catch (System.ArgumentException) { }
        catch (System.InvalidOperationException) { }
        catch (Exception) { }

        Disconnect();
        protocol.OnDisconnect();
    }

    /// <summary>
    /// Returns true at once when there is no socket or the state is IDLE or CLOSE. Otherwise it
    /// closes the socket, ignoring errors, and moves to CLOSE, which IsClosed reports.
    /// </summary>
    public bool Disconnect()
    {
        lock (protocol)
        {
            if (state == State.IDLE || state == State.CLOSE || socket == null)
            {
                return true;
            }

            try
            {
                socket.Close();
            }
            catch (Exception)
            {
            }

            state = State.CLOSE;
        }

        return true;
    }

    internal bool IsConnected()
    {
        return state == State.RUN;
    }

    internal bool IsClosed()
    {
        if (state == State.CLOSE || state == State.IDLE)
            return true;
        return false;
    }

    /// <summary>
    /// Parses every whole frame in the buffer, then copies any leftover bytes to the start of a new
    /// 32 KB buffer and receives after them. Example: with 4 bytes of a frame left over, they go to
    /// index 0, offset becomes 4, and the next read lands from index 4; the next call adds those 4
    /// to its count.
    /// </summary>
    public void ParsePacket(int received_length)
    {
        // Adds the carried-over bytes so the count covers the buffer from index 0, then reuses
        // offset as the read position.
        received_length += offset;
        offset = 0;

        int packet_count = 0;
        while (received_length > 2)
        {
            int header_offset = 0;

            // 메세지 길이 (2바이트)
            ushort msg_length = System.BitConverter.ToUInt16(transferred, offset);
            header_offset += 2;

            // 실제 길이가 날아온 패킷길이보다 크면 break
            int real_length = received_length - SocketHeader.Size;
            // A frame whose payload has not fully arrived stops parsing, and its bytes are carried
            // into the next read.
            if (msg_length > real_length)
                break;

            // 메세지 아이디 (4바이트)
            uint msg_id = System.BitConverter.ToUInt32(transferred, offset + header_offset);
            header_offset += 4;

            // 메세지 버퍼 복사
            byte[] msg_data = new byte[msg_length];
            Buffer.BlockCopy(transferred, offset + header_offset, msg_data, 0, msg_length);

            // 메세지 생성
            SocketData msg = new SocketData(new SocketHeader(msg_length, msg_id), msg_data);
            protocol.OnMessage(msg);

            // Advances past the 6 header bytes read here plus the payload to reach the next frame.
            offset += header_offset + msg_length;
            received_length -= SocketHeader.Size + msg_length;
            packet_count++;
        }

        byte[] transferred_buffer = new byte[32 * 1024];

        if (received_length > 0)
        {
            Array.Copy(transferred, offset, transferred_buffer, 0, received_length);
        }

        offset = received_length;

        transferred = transferred_buffer;

        // Receiving continues into the fresh buffer after the carried bytes, with the rest of the
        // buffer as the room left.
        IAsyncResult result = socket.BeginReceive(transferred, offset, transferred.Length - offset, SocketFlags.None, new AsyncCallback(RecvComplete), null);
        result.AsyncWaitHandle.WaitOne();


    }


    public void UpdateTime(float deltaTime)
    {
        m_elapsed_send_time += deltaTime;
    }

    /// <summary>
    /// Only one write may be in flight: it returns false without queueing while a previous buffer
    /// is held or when the state is not RUN.
    /// </summary>
    public bool Write(SocketData socketData)
    {
        if (m_sendBuffer != null)
            return false;
        if (state != State.RUN)
            return false;

        lock (this)
        {
            // Resetting the timer here makes IsSending true for the next 0.1 s of frame time.
            m_elapsed_send_time = 0;
            m_isSending = true;
            m_sendBuffer = socketData;
        }

        try
        {
            ushort length = socketData.header.length;
            uint msg = socketData.header.msg;

            // The frame is the header (length, then id) followed by length payload bytes; only the
            // first length bytes of data are copied, so a larger backing array is accepted.
            int buf_length = SocketHeader.Size + length;
            byte[] buf = new byte[buf_length];
            byte[] arr1 = System.BitConverter.GetBytes(length);
            byte[] arr2 = System.BitConverter.GetBytes(msg);
        


            // 메세지 길이 셋팅
            System.Buffer.BlockCopy(arr1, 0, buf, 0, arr1.Length);

            // 메세지 아이디 셋팅
            System.Buffer.BlockCopy(arr2, 0, buf, arr1.Length, arr2.Length);
         
            // 메세지 데이터 셋팅
            System.Buffer.BlockCopy(socketData.data, 0, buf, SocketHeader.Size, length);
            socket.BeginSend(buf, 0, buf_length, SocketFlags.None, new AsyncCallback(SendComplete), null);
        }
        catch (Exception)
        {
            // Only the buffer is released here; m_isSending stays set, and IsSending turns false
            // once the send tick passes.
            m_sendBuffer = null;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Clears the in-flight state, then lets Protocol flush the next queued packet; this runs on
    /// the socket's callback thread.
    /// </summary>
    void SendComplete(IAsyncResult ar)
    {
        SocketError error = new SocketError();
        socket.EndSend(ar, out error);

        lock (this)
        {
            m_isSending = false;
            m_sendBuffer = null;
        }

        protocol.OnSendComplete();
    }
}
