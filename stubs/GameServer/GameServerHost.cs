// Stand-in for the game server: the TCP listener, the loop that runs the sessions, and the HTTP side.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Listens on 127.0.0.1 only: TCP for the game connection, HTTP for the login URLs. Accepted
    /// sockets become ClientSessions, which one loop thread ticks every few milliseconds, so the
    /// sessions and the store see requests in the order each client sent them.
    /// </summary>
    public class GameServerHost : IDisposable
    {
        // ServerDisconnectNtf.ErrorCode when the server shuts down.
        public const int DisconnectServerShutdown = -1;

        private const int TickMilliseconds = 5;

        private readonly ServerSettings m_settings;
        private readonly Action<string> m_log;
        private readonly object m_lock = new object();
        private readonly List<ClientSession> m_newSessions = new List<ClientSession>();
        private readonly List<ClientSession> m_sessions = new List<ClientSession>();
        private TcpListener m_listener;
        private LoginHttpServer m_http;
        private Thread m_acceptThread;
        private Thread m_loopThread;
        private volatile bool m_stopping;
        private int m_sessionCount;

        public GameServerHost(ServerSettings settings, Action<string> log)
        {
            m_settings = settings;
            m_log = log ?? (line => { });
        }

        public AccountStore Store { get; private set; }

        public GalaxyStartLocations Galaxy { get; private set; }

        /// <summary>
        /// The TCP port in use (the one a port of 0 got).
        /// </summary>
        public int TcpPort
        {
            get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; }
        }

        public int HttpPort
        {
            get { return m_settings.HttpPort; }
        }

        public void Start()
        {
            var dataRoot = m_settings.FindDataRoot();
            Galaxy = GalaxyStartLocations.Load(dataRoot, m_log);
            m_log(string.Format("galaxy: {0} space stations from {1}", Galaxy.StationCount, dataRoot ?? "(no data folder)"));
            var constants = ConfigConstants.Load(dataRoot, m_log);
            Store = new AccountStore(m_settings, Galaxy, constants);

            m_listener = new TcpListener(IPAddress.Loopback, m_settings.TcpPort);
            m_listener.Start();
            if (m_settings.HttpPort == 0)
            {
                m_settings.HttpPort = FreeTcpPort();
            }
            m_http = new LoginHttpServer(m_settings, Store, m_log);
            m_http.Start();

            m_acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer.Accept" };
            m_acceptThread.Start();
            m_loopThread = new Thread(RunLoop) { IsBackground = true, Name = "GameServer.Loop" };
            m_loopThread.Start();
            m_log(string.Format("listening on 127.0.0.1: game TCP {0}, login HTTP {1}", TcpPort, HttpPort));
        }

        /// <summary>
        /// Tells each client the server is going down, then closes everything.
        /// </summary>
        public void Stop()
        {
            if (m_stopping || m_listener == null)
            {
                return;
            }
            m_stopping = true;
            m_listener.Stop();
            if (m_http != null)
            {
                m_http.Stop();
            }
            if (m_loopThread != null)
            {
                m_loopThread.Join();
            }
            lock (m_lock)
            {
                m_sessions.AddRange(m_newSessions);
                m_newSessions.Clear();
            }
            foreach (var session in m_sessions)
            {
                session.Kick(DisconnectServerShutdown);
            }
            foreach (var session in m_sessions)
            {
                session.Close();
            }
            m_sessions.Clear();
            m_log("stopped");
        }

        public void Dispose()
        {
            Stop();
        }

        private void AcceptLoop()
        {
            while (!m_stopping)
            {
                Socket socket;
                try
                {
                    socket = m_listener.AcceptSocket();
                }
                catch (Exception)
                {
                    // The listener was stopped.
                    return;
                }
                var session = new ClientSession(socket, Interlocked.Increment(ref m_sessionCount), Store, m_settings, m_log);
                lock (m_lock)
                {
                    m_newSessions.Add(session);
                }
            }
        }

        private void RunLoop()
        {
            while (!m_stopping)
            {
                lock (m_lock)
                {
                    m_sessions.AddRange(m_newSessions);
                    m_newSessions.Clear();
                }
                var now = DateTime.Now;
                foreach (var session in m_sessions)
                {
                    session.Tick(now);
                }
                m_sessions.RemoveAll(session => session.IsClosed);
                Thread.Sleep(TickMilliseconds);
            }
        }

        private static int FreeTcpPort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
