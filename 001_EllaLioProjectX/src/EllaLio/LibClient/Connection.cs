using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using EllaLio.LibClient.Protocol;

namespace EllaLio.LibClient
{
    /// <summary>
    /// A TCP connection that carries ProtoFrame packages. A background thread connects and
    /// receives; what arrives is queued and taken on the caller's thread with TryDequeue. State
    /// changes are queued as the local messages of LocalMsgId:
    ///   Connecting -> Established         CCMSGConnectionReady (9001)
    ///   Established -> Closed by the peer or by Disconnect   CCMSGConnectionBreak (9002)
    ///   Connecting -> Closed              CCMSGConnectionFailure (9003)
    ///   Established -> Closed on a send error                CCMSGConnectionSendFailure (9004)
    ///   Established -> Closed on a receive or decode error   CCMSGConnectionRecvFailure (9005)
    /// Close drops the connection without an event.
    /// </summary>
    public class Connection
    {
        private readonly IProtoProvider m_protoProvider;
        private readonly Func<Stream, Type, int, object> m_decoder;
        private readonly bool m_decodeOnTick;
        private readonly object m_lock = new object();
        private readonly object m_sendLock = new object();
        private readonly Queue<ReceivedPackage> m_recvQueue = new Queue<ReceivedPackage>();
        private ConnectionState m_state = ConnectionState.None;
        private Socket m_socket;
        // Raised by every Connect/Attach/Close, so a thread of an older connection posts nothing.
        private int m_generation;

        /// <summary>
        /// decoder turns a body into a message given its type (null for an id the provider does
        /// not know) and id; without one, known ids are read with protobuf-net. With decodeOnTick
        /// the bodies are decoded in TryDequeue instead of on the receive thread.
        /// </summary>
        public Connection(IProtoProvider protoProvider, Func<Stream, Type, int, object> decoder, bool decodeOnTick)
        {
            m_protoProvider = protoProvider;
            m_decoder = decoder;
            m_decodeOnTick = decodeOnTick;
        }

        public ConnectionState State
        {
            get { lock (m_lock) { return m_state; } }
        }

        /// <summary>
        /// How many received packages and connection events wait to be taken.
        /// </summary>
        public int QueuedCount
        {
            get { lock (m_lock) { return m_recvQueue.Count; } }
        }

        /// <summary>
        /// Starts connecting; the outcome comes as CCMSGConnectionReady or CCMSGConnectionFailure.
        /// False while a connection is open or opening.
        /// </summary>
        public bool Connect(string address, int port)
        {
            int generation;
            if (!BeginOpen(out generation))
            {
                return false;
            }
            StartThread(() =>
            {
                Socket socket = null;
                try
                {
                    socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
                    socket.NoDelay = true;
                    socket.Connect(address, port);
                }
                catch (Exception e)
                {
                    if (socket != null)
                    {
                        socket.Close();
                    }
                    lock (m_lock)
                    {
                        if (generation != m_generation || m_state != ConnectionState.Connecting)
                        {
                            return;
                        }
                        m_state = ConnectionState.Closed;
                        m_recvQueue.Enqueue(LocalPackage(LocalMsgId.CCMSGConnectionFailure, new CCMSGConnectionFailure(), e.Message));
                    }
                    return;
                }
                Run(socket, generation);
            });
            return true;
        }

        /// <summary>
        /// Takes a socket that is already connected (a server's accepted one) and receives on it;
        /// CCMSGConnectionReady comes first.
        /// </summary>
        public bool Attach(Socket socket)
        {
            int generation;
            if (!BeginOpen(out generation))
            {
                return false;
            }
            socket.NoDelay = true;
            StartThread(() => Run(socket, generation));
            return true;
        }

        /// <summary>
        /// Sends a message under the id the provider gives its type. False when there is no open
        /// connection, the type has no id or the message does not fit in a package.
        /// </summary>
        public bool SendMessage(object msg)
        {
            if (msg == null)
            {
                return false;
            }
            var msgId = m_protoProvider.GetIdByType(msg.GetType());
            if (msgId == 0)
            {
                return false;
            }
            return Send(msgId, ProtoFrame.Serialize(msg));
        }

        public bool Send(int msgId, byte[] body)
        {
            Socket socket;
            int generation;
            lock (m_lock)
            {
                if (m_state != ConnectionState.Established)
                {
                    return false;
                }
                socket = m_socket;
                generation = m_generation;
            }
            byte[] package;
            try
            {
                package = ProtoFrame.Encode(msgId, body);
            }
            catch (ArgumentException)
            {
                return false;
            }
            try
            {
                lock (m_sendLock)
                {
                    var sent = 0;
                    while (sent < package.Length)
                    {
                        sent += socket.Send(package, sent, package.Length - sent, SocketFlags.None);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                lock (m_lock)
                {
                    if (generation == m_generation && m_state == ConnectionState.Established)
                    {
                        m_state = ConnectionState.Closed;
                        CloseSocket();
                        m_recvQueue.Enqueue(LocalPackage(LocalMsgId.CCMSGConnectionSendFailure, new CCMSGConnectionSendFailure(), e.Message));
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Takes the next received package or connection event, decoding it first when decoding
        /// waits for this call.
        /// </summary>
        public bool TryDequeue(out ReceivedPackage package)
        {
            while (true)
            {
                lock (m_lock)
                {
                    if (m_recvQueue.Count == 0)
                    {
                        package = null;
                        return false;
                    }
                    package = m_recvQueue.Dequeue();
                }
                if (package.Msg != null || package.Body == null)
                {
                    return true;
                }
                try
                {
                    package.Msg = Decode(package.MsgId, package.Body);
                    package.Body = null;
                    if (package.Msg == null)
                    {
                        continue;
                    }
                    return true;
                }
                catch (Exception e)
                {
                    // A body that does not decode means both sides disagree on the protocol: stop.
                    lock (m_lock)
                    {
                        m_generation++;
                        m_state = ConnectionState.Closed;
                        CloseSocket();
                        m_recvQueue.Clear();
                    }
                    package = LocalPackage(LocalMsgId.CCMSGConnectionRecvFailure, new CCMSGConnectionRecvFailure(), e.Message);
                    return true;
                }
            }
        }

        /// <summary>
        /// Shuts the connection down; CCMSGConnectionBreak follows once the receive side has
        /// stopped. False when no connection is open.
        /// </summary>
        public bool Disconnect()
        {
            lock (m_lock)
            {
                if (m_state != ConnectionState.Established)
                {
                    return false;
                }
                m_state = ConnectionState.Disconnecting;
                try
                {
                    m_socket.Shutdown(SocketShutdown.Both);
                }
                catch (SocketException)
                {
                    // Already broken: the receive side ends the same way.
                }
            }
            return true;
        }

        /// <summary>
        /// Drops the connection at once, with no event, and forgets what was not taken yet.
        /// </summary>
        public void Close()
        {
            lock (m_lock)
            {
                m_generation++;
                if (m_state != ConnectionState.None)
                {
                    m_state = ConnectionState.Closed;
                }
                CloseSocket();
                m_recvQueue.Clear();
            }
        }

        private bool BeginOpen(out int generation)
        {
            lock (m_lock)
            {
                generation = 0;
                if (m_state == ConnectionState.Connecting || m_state == ConnectionState.Established || m_state == ConnectionState.Disconnecting)
                {
                    return false;
                }
                m_state = ConnectionState.Connecting;
                generation = ++m_generation;
                m_recvQueue.Clear();
                return true;
            }
        }

        private static void StartThread(ThreadStart run)
        {
            var thread = new Thread(run);
            thread.IsBackground = true;
            thread.Name = "LibClient.Connection";
            thread.Start();
        }

        private void Run(Socket socket, int generation)
        {
            lock (m_lock)
            {
                if (generation != m_generation || m_state != ConnectionState.Connecting)
                {
                    socket.Close();
                    return;
                }
                m_socket = socket;
                m_state = ConnectionState.Established;
                m_recvQueue.Enqueue(LocalPackage(LocalMsgId.CCMSGConnectionReady, new CCMSGConnectionReady(), null));
            }
            Exception error = null;
            try
            {
                Receive(socket, generation);
            }
            catch (Exception e)
            {
                error = e;
            }
            lock (m_lock)
            {
                if (generation != m_generation || m_state == ConnectionState.Closed)
                {
                    return;
                }
                var closedHere = m_state == ConnectionState.Disconnecting;
                m_state = ConnectionState.Closed;
                CloseSocket();
                if (error != null && !closedHere)
                {
                    m_recvQueue.Enqueue(LocalPackage(LocalMsgId.CCMSGConnectionRecvFailure, new CCMSGConnectionRecvFailure(), error.Message));
                }
                else
                {
                    m_recvQueue.Enqueue(LocalPackage(LocalMsgId.CCMSGConnectionBreak, new CCMSGConnectionBreak(), null));
                }
            }
        }

        /// <summary>
        /// Reads packages until the peer closes (returns) or the socket fails (throws).
        /// </summary>
        private void Receive(Socket socket, int generation)
        {
            var buffer = new byte[ProtoConst.MaxPackageLength];
            var count = 0;
            while (true)
            {
                var n = socket.Receive(buffer, count, buffer.Length - count, SocketFlags.None);
                if (n <= 0)
                {
                    return;
                }
                count += n;
                var receivedTime = DateTime.Now;
                var offset = 0;
                int msgId;
                byte[] body;
                int length;
                while (ProtoFrame.TryDecode(buffer, offset, count - offset, out msgId, out body, out length))
                {
                    offset += length;
                    var package = new ReceivedPackage { MsgId = msgId, Body = body, ReceivedTime = receivedTime };
                    if (!m_decodeOnTick)
                    {
                        package.Msg = Decode(msgId, body);
                        package.Body = null;
                        if (package.Msg == null)
                        {
                            continue;
                        }
                    }
                    lock (m_lock)
                    {
                        if (generation != m_generation)
                        {
                            return;
                        }
                        m_recvQueue.Enqueue(package);
                    }
                }
                if (offset > 0)
                {
                    Buffer.BlockCopy(buffer, offset, buffer, 0, count - offset);
                    count -= offset;
                }
            }
        }

        private object Decode(int msgId, byte[] body)
        {
            var msgType = m_protoProvider.GetTypeById(msgId);
            if (m_decoder != null)
            {
                using (var stream = new MemoryStream(body))
                {
                    return m_decoder(stream, msgType, msgId);
                }
            }
            // Without a decoder, a message this side does not know is skipped.
            return msgType != null ? ProtoFrame.Deserialize(body, msgType) : null;
        }

        private void CloseSocket()
        {
            if (m_socket != null)
            {
                m_socket.Close();
                m_socket = null;
            }
        }

        private static ReceivedPackage LocalPackage(LocalMsgId msgId, object msg, string errorInfo)
        {
            return new ReceivedPackage { MsgId = (int)msgId, Msg = msg, ErrorInfo = errorInfo };
        }
    }
}
