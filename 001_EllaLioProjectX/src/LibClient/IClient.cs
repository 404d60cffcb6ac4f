using System;

namespace EllaLio.ProjectX.LibClient
{
    /// <summary>
    /// The game's connection to its server, as ClientFactory.CreateClient makes it.
    /// </summary>
    public interface IClient
    {
        /// <summary>
        /// Connects to serverAddress:serverPort and, once connected, sends LoginByAuthTokenReq.
        /// </summary>
        bool LoginByAuthToken(string serverAddress, int serverPort, string authToken, string clientVersion,
            string clientDeviceId, string localization, int loginChannelId, int bornChannelId, string serverDomain);

        /// <summary>
        /// Sends LoginBySessionTokenReq to the server of the last auth login, connecting again first
        /// when the connection is gone.
        /// </summary>
        bool LoginBySessionToken(string sessionToken, string clientVersion, string localization,
            int loginChannelId, int bornChannelId);

        bool SendMessage(object msg);

        /// <summary>
        /// Hands what had arrived when it was called to the event handler; what arrives meanwhile
        /// waits for the next call.
        /// </summary>
        void Tick();

        /// <summary>
        /// When the message that Tick hands over was received (local time).
        /// </summary>
        DateTime MessageReceivedTime { get; }

        bool Disconnect();

        void Close();
    }
}
