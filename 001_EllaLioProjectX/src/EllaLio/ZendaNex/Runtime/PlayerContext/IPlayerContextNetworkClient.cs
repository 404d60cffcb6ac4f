using System;

namespace EllaLio.ZendaNex.Runtime.PlayerContext
{
    /// <summary>
    /// The connection to the game server as the player context sees it: log in, send messages,
    /// take the received ones on Tick (they come back through IPlayerContextNetworkEventHandler),
    /// and close.
    /// </summary>
    public interface IPlayerContextNetworkClient
    {
        /// <summary>
        /// Connects to the server and logs in with an auth token; the answer comes through
        /// OnLoginByAuthTokenAck. False when the request could not be started.
        /// </summary>
        bool LoginByAuthToken(string serverAddress, int serverPort, string authToken, string clientVersion,
            string clientDeviceId, string localization, int loginChannelId, int bornChannelId, string serverDomain);

        /// <summary>
        /// Logs in again on the last server with the session token it gave; the answer comes
        /// through OnLoginBySessionTokenAck.
        /// </summary>
        bool LoginBySessionToken(string sessionToken, string clientVersion, string localization,
            int loginChannelId, int bornChannelId);

        bool SendMessage(object msg);

        /// <summary>
        /// Delivers what had arrived when it was called.
        /// </summary>
        void Tick();

        /// <summary>
        /// When the message that Tick delivers was received (local time).
        /// </summary>
        DateTime MessageReceivedTime { get; }

        bool Disconnect();

        void Close();
    }
}
