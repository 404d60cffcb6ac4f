/*
 * Runs a connection that logs in to the game server in two stages and hands received packages to
 * an event handler. LoginByAuthToken closes the connection, remembers the server and a pending
 * request, then connects; the request goes out only when the connection-ready event arrives in
 * Tick. LoginBySessionToken reuses the remembered server: it sends at once on an established
 * connection and otherwise reconnects with the request pending. Tick routes connection events and
 * login acks to private handlers, and a handler that returns false lets its package fall through
 * to OnMessage. Disconnect, Close and any failure event drop the pending request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EllaLio.LibClient;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.LibClient
{
    /// <summary>
    /// The game client: a Connection framed by LibClientProtoProvider's ids that logs in and hands
    /// everything else to the event handler. Connection events and login acks are taken here
    /// (m_msgProcs); every other message goes to IClientEventHandler.OnMessage.
    /// </summary>
    public class Client : IClient
    {
        private readonly IClientEventHandler m_eventHandler;
        private readonly Connection m_connection;
        /// <summary>
        /// Keyed by message id; a handler returning false sends the package on to OnMessage as
        /// well.
        /// </summary>
        private readonly Dictionary<int, MessageProc> m_msgProcs = new Dictionary<int, MessageProc>();
        /// <summary>
        /// Set only by LoginByAuthToken with a non-empty address, even if the connect that follows
        /// fails; LoginBySessionToken reconnects here.
        /// </summary>
        private string m_serverAddress;
        private int m_serverPort;
        // The login request to send as soon as the connection is ready.
        private object m_loginReqOnConnected;

        public Client(IClientEventHandler eventHandler, Func<Stream, Type, int, object> decodeMessage, bool decodeOnTick)
        {
            m_eventHandler = eventHandler;
            m_connection = new Connection(new LibClientProtoProvider(), decodeMessage, decodeOnTick);
            m_msgProcs[LibClientProtoProvider.MsgId_CCMSGConnectionReady] = OnConnectionReady;
            m_msgProcs[LibClientProtoProvider.MsgId_CCMSGConnectionBreak] = OnConnectionBreak;
            // Three failure ids share one handler, which reports the id itself as the error code.
            m_msgProcs[LibClientProtoProvider.MsgId_CCMSGConnectionFailure] = OnConnectionError;
            m_msgProcs[LibClientProtoProvider.MsgId_CCMSGConnectionSendFailure] = OnConnectionError;
            m_msgProcs[LibClientProtoProvider.MsgId_CCMSGConnectionRecvFailure] = OnConnectionError;
            m_msgProcs[LibClientProtoProvider.MsgId_LoginByAuthTokenAck] = OnLoginByAuthTokenAck;
            m_msgProcs[LibClientProtoProvider.MsgId_LoginBySessionTokenAck] = OnLoginBySessionTokenAck;
        }

        public ConnectionState State
        {
            get { return m_connection.State; }
        }

        public bool LoginByAuthToken(string serverAddress, int serverPort, string authToken, string clientVersion,
            string clientDeviceId, string localization, int loginChannelId, int bornChannelId, string serverDomain)
        {
            // A null or empty address is rejected before Close, so the current connection and any
            // pending request are left as they were.
            if (string.IsNullOrEmpty(serverAddress))
            {
                return false;
            }
            // A new auth login always starts on a fresh connection (the server may have changed).
            m_connection.Close();
            m_serverAddress = serverAddress;
            m_serverPort = serverPort;
            m_loginReqOnConnected = new LoginByAuthTokenReq
            {
                AuthToken = authToken,
                ClientVersion = clientVersion,
                ClientDeviceId = clientDeviceId,
                Localization = localization,
                LoginChannelId = loginChannelId,
                BornChannelId = bornChannelId,
                ServerDomain = serverDomain,
            };
            // The login request is not sent here; it waits until OnConnectionReady runs on a later
            // Tick.
            return m_connection.Connect(serverAddress, serverPort);
        }

        public bool LoginBySessionToken(string sessionToken, string clientVersion, string localization,
            int loginChannelId, int bornChannelId)
        {
            // Without an earlier auth login there is no server to reconnect to.
            if (string.IsNullOrEmpty(m_serverAddress))
            {
                return false;
            }
            var req = new LoginBySessionTokenReq
            {
                SessionToken = sessionToken,
                ClientVersion = clientVersion,
                Localization = localization,
                LoginChannelId = loginChannelId,
                BornChannelId = bornChannelId,
            };
            // On a live connection the request goes out directly and the pending request is left
            // untouched.
            if (m_connection.State == ConnectionState.Established)
            {
                return m_connection.SendMessage(req);
            }
            m_connection.Close();
            m_loginReqOnConnected = req;
            return m_connection.Connect(m_serverAddress, m_serverPort);
        }

        public bool SendMessage(object msg)
        {
            return m_connection.SendMessage(msg);
        }

        public DateTime MessageReceivedTime { get; private set; }

        public void Tick()
        {
            ReceivedPackage package;
            // Only what was queued when the tick began: answers to what its handlers send wait
            // for the next tick, so a frame always ends.
            for (var count = m_connection.QueuedCount; count > 0 && m_connection.TryDequeue(out package); count--)
            {
                // Set before dispatch, so a handler reading MessageReceivedTime sees the time of
                // the package it is handling.
                MessageReceivedTime = package.ReceivedTime;
                MessageProc proc;
                // The handlers get the whole ReceivedPackage as msgObj, not package.Msg, which is
                // why they cast it back.
                if (m_msgProcs.TryGetValue(package.MsgId, out proc) && proc(package.MsgId, package))
                {
                    continue;
                }
                m_eventHandler.OnMessage(package.Msg, package.MsgId);
            }
        }

        public bool Disconnect()
        {
            // With the pending request cleared, a connection that becomes ready later sends no
            // login.
            m_loginReqOnConnected = null;
            return m_connection.Disconnect();
        }

        public void Close()
        {
            m_loginReqOnConnected = null;
            m_connection.Close();
        }

        private bool OnConnectionReady(int msgId, object msgObj)
        {
            m_eventHandler.OnConnected();
            // Taken and cleared before sending, so a second ready event cannot send the same
            // request again.
            var req = m_loginReqOnConnected;
            m_loginReqOnConnected = null;
            // A failed send shows up as CCMSGConnectionSendFailure on a later Tick.
            if (req != null)
            {
                m_connection.SendMessage(req);
            }
            return true;
        }

        private bool OnConnectionBreak(int msgId, object msgObj)
        {
            m_eventHandler.OnDisconnected();
            return true;
        }

        private bool OnConnectionError(int msgId, object msgObj)
        {
            // A later connect sends no login unless a login method sets a new request first.
            m_loginReqOnConnected = null;
            var package = (ReceivedPackage)msgObj;
            m_eventHandler.OnError(msgId, package.ErrorInfo);
            return true;
        }

        private bool OnLoginByAuthTokenAck(int msgId, object msgObj)
        {
            // A body that is not the ack type makes this return false, so Tick passes the package
            // to OnMessage.
            var ack = ((ReceivedPackage)msgObj).Msg as LoginByAuthTokenAck;
            if (ack == null)
            {
                return false;
            }
            m_eventHandler.OnLoginByAuthTokenAck(ack.Result, ack.NeedRedirect, ack.SessionToken);
            return true;
        }

        private bool OnLoginBySessionTokenAck(int msgId, object msgObj)
        {
            var ack = ((ReceivedPackage)msgObj).Msg as LoginBySessionTokenAck;
            if (ack == null)
            {
                return false;
            }
            m_eventHandler.OnLoginBySessionTokenAck(ack.Result);
            return true;
        }
    }
}
