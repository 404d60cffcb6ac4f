/*
 * Adapts the client library's IClientEventHandler callbacks to the player context. Each
 * connection, disconnection, error, login acknowledgement and message event is passed straight to
 * the matching player-context method with its arguments unchanged, and nothing is buffered or
 * filtered.
 */
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.LibClient;

namespace EllaLio.ProjectX.PlayerContext
{
    public class ProjectXPlayerContextWrapper : IClientEventHandler
    {
        private IPlayerContextNetworkEventHandler m_playerContext;

        /// <summary>
        /// The wrapper keeps no state besides this context, so every callback depends on the
        /// instance given here.
        /// </summary>
        public ProjectXPlayerContextWrapper(IPlayerContextNetworkEventHandler playerContext)
        {
            m_playerContext = playerContext;
        }

        public void OnConnected()
        {
            m_playerContext.OnGameServerConnected();
        }

        public void OnDisconnected()
        {
            m_playerContext.OnGameServerDisconnected();
        }

        public void OnError(int err, string excepionInfo = null)
        {
            m_playerContext.OnGameServerError(err, excepionInfo);
        }

        public void OnLoginByAuthTokenAck(int result, bool needRedirect, string sessionToken)
        {
            m_playerContext.OnLoginByAuthTokenAck(result, needRedirect, sessionToken);
        }

        public void OnLoginBySessionTokenAck(int result)
        {
            m_playerContext.OnLoginBySessionTokenAck(result);
        }

        public void OnMessage(object msg, int msgId)
        {
            m_playerContext.OnGameServerMessage(msg, msgId);
        }
    }
}
