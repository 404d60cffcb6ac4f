/*
 * Adapts the game client to the player context's network interface by forwarding each call, with
 * its arguments unchanged, to the wrapped IClient and returning its result. It holds no state
 * beyond that reference, so connection state, the pending login and received-message timing all
 * live in the wrapped client.
 */
using System;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.LibClient;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The player context's network client: ProjectXGameManager.InitGameNetworkClient creates it by
    /// name around the client that ClientFactory.CreateClient made for ProjectXPlayerContextWrapper,
    /// so what the client receives reaches ProjectXPlayerContext through the wrapper on each Tick.
    /// </summary>
    public class NetWorkClient : IPlayerContextNetworkClient
    {
        private readonly IClient m_client;

        /// <summary>
        /// Every member calls through this reference.
        /// </summary>
        public NetWorkClient(IClient client)
        {
            m_client = client;
        }

        public bool LoginByAuthToken(string serverAddress, int serverPort, string authToken, string clientVersion,
            string clientDeviceId, string localization, int loginChannelId, int bornChannelId, string serverDomain)
        {
            return m_client.LoginByAuthToken(serverAddress, serverPort, authToken, clientVersion, clientDeviceId,
                localization, loginChannelId, bornChannelId, serverDomain);
        }

        public bool LoginBySessionToken(string sessionToken, string clientVersion, string localization,
            int loginChannelId, int bornChannelId)
        {
            return m_client.LoginBySessionToken(sessionToken, clientVersion, localization, loginChannelId, bornChannelId);
        }

        public bool SendMessage(object msg)
        {
            return m_client.SendMessage(msg);
        }

        /// <summary>
        /// Nothing reaches the event handler between calls; received packages wait in the
        /// connection until the next Tick.
        /// </summary>
        public void Tick()
        {
            m_client.Tick();
        }

        /// <summary>
        /// Reflects the package most recently handed over by the wrapped client's Tick.
        /// </summary>
        public DateTime MessageReceivedTime
        {
            get { return m_client.MessageReceivedTime; }
        }

        public bool Disconnect()
        {
            return m_client.Disconnect();
        }

        public void Close()
        {
            m_client.Close();
        }
    }
}
