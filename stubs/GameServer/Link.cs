// Stand-in for the game's servers: one port (barrack or zone) and the links on it. Speaks the
// client's own framing (Tcp.ParsePacket / Tcp.Write): a 2-byte payload length, a 4-byte message id
// (the ids of the Api tables) and the protobuf payload, in BitConverter byte order.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Engine.Foundation;

namespace GameServer
{
    /// <summary>One client connection: reads its frames and writes replies.</summary>
    public class Link
    {
        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly object writeLock = new object();

        // What this link has logged in as: the barrack's account, the zone's character.
        public Account Account;
        public Character Character;

        public Link(TcpClient client)
        {
            this.client = client;
            stream = client.GetStream();
        }

        /// <summary>The address of this machine that the client reached.</summary>
        public string LocalAddress
        {
            get { return ((IPEndPoint)client.Client.LocalEndPoint).Address.MapToIPv4().ToString(); }
        }

        public void Send<T>(T msg)
        {
            MemoryStream body = new MemoryStream();
            ProtoBuf.Serializer.Serialize(body, msg);
            byte[] frame = new byte[6 + body.Length];
            BitConverter.GetBytes((ushort)body.Length).CopyTo(frame, 0);
            BitConverter.GetBytes(Id<T>.Value).CopyTo(frame, 2);
            Array.Copy(body.GetBuffer(), 0, frame, 6, body.Length);
            lock (writeLock)
            {
                try
                {
                    stream.Write(frame, 0, frame.Length);
                }
                catch (IOException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>Reads frames until the client goes, handing each to dispatch.</summary>
        public void Run(Action<Link, uint, MemoryStream> dispatch)
        {
            byte[] header = new byte[6];
            try
            {
                while (ReadFully(header))
                {
                    ushort length = BitConverter.ToUInt16(header, 0);
                    uint id = BitConverter.ToUInt32(header, 2);
                    byte[] payload = new byte[length];
                    if (!ReadFully(payload))
                        break;
                    dispatch(this, id, new MemoryStream(payload));
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            Close();
        }

        private bool ReadFully(byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = stream.Read(buffer, read, buffer.Length - read);
                if (n == 0)
                    return false;
                read += n;
            }
            return true;
        }

        public void Close()
        {
            client.Close();
        }
    }

    /// <summary>
    /// One listening port. Each request id has one handler; a request without one is logged by its
    /// message name and gets no answer.
    /// </summary>
    public class Port
    {
        private static Dictionary<uint, string> names;
        private static readonly object Serial = new object();

        private readonly string title;
        private readonly TcpListener listener;
        private readonly Dictionary<uint, Action<Link, MemoryStream>> handlers = new Dictionary<uint, Action<Link, MemoryStream>>();
        private readonly List<Link> links = new List<Link>();

        public Port(string title, int port)
        {
            this.title = title;
            listener = new TcpListener(IPAddress.Any, port);
        }

        public int Number
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void On<T>(Action<Link, T> handler)
        {
            handlers[Id<T>.Value] = (link, body) => handler(link, ProtoBuf.Serializer.Deserialize<T>(body));
        }

        public void Start()
        {
            listener.Start();
            Thread accept = new Thread(Accept) { IsBackground = true, Name = title };
            accept.Start();
            Log.Write(title + " listening on port " + Number);
        }

        public void Stop()
        {
            listener.Stop();
            lock (links)
            {
                foreach (Link link in links)
                    link.Close();
                links.Clear();
            }
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                client.NoDelay = true;
                Link link = new Link(client);
                lock (links)
                    links.Add(link);
                Log.Write(title + ": client connected from " + client.Client.RemoteEndPoint);
                Thread reader = new Thread(() =>
                {
                    link.Run(Dispatch);
                    // The zone's character leaves the world with its link (its offline time counts from here).
                    if (link.Character != null)
                        link.Character.LastSeen = DateTime.Now;
                    lock (links)
                        links.Remove(link);
                    Log.Write(title + ": client gone");
                }) { IsBackground = true, Name = title + " link" };
                reader.Start();
            }
        }

        private void Dispatch(Link link, uint id, MemoryStream body)
        {
            Action<Link, MemoryStream> handler;
            if (!handlers.TryGetValue(id, out handler))
            {
                Log.Write(title + ": no answer to " + NameOf(id));
                return;
            }
            try
            {
                // One request at a time, on both ports: the shipped tables load on first use, which
                // is not safe from two links' threads at once.
                lock (Serial)
                    handler(link, body);
            }
            catch (Exception e)
            {
                Log.Write(title + ": " + NameOf(id) + " failed: " + e);
            }
        }

        /// <summary>The message class that the Api tables give this id.</summary>
        public static string NameOf(uint id)
        {
            lock (typeof(Port))
            {
                if (names == null)
                {
                    names = new Dictionary<uint, string>();
                    foreach (Type type in typeof(Message.Server.Game.Protocol.CZ.Api).Assembly.GetTypes())
                    {
                        if (type.IsGenericTypeDefinition || type.GetCustomAttribute<ProtoBuf.ProtoContractAttribute>() == null)
                            continue;
                        uint value = (uint)typeof(Id<>).MakeGenericType(type).GetField("Value").GetValue(null);
                        if (value != 0)
                            names[value] = type.Name;
                    }
                }
                string name;
                return names.TryGetValue(id, out name) ? name : "unknown message " + id;
            }
        }
    }

    public static class Log
    {
        public static void Write(string line)
        {
            Console.WriteLine("[GameServer] " + line);
        }
    }
}
