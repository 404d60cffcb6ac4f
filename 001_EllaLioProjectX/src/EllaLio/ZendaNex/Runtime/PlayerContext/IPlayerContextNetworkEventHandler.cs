namespace EllaLio.ZendaNex.Runtime.PlayerContext
{
    /// <summary>
    /// What the network client reports to the player context.
    /// </summary>
    public interface IPlayerContextNetworkEventHandler
    {
        void OnGameServerConnected();

        void OnGameServerDisconnected();

        void OnGameServerError(int err, string excepionInfo = null);

        void OnLoginByAuthTokenAck(int result, bool needRedirect, string sessionToken);

        void OnLoginBySessionTokenAck(int result);

        void OnGameServerMessage(object msg, int msgId);
    }
}
