namespace EllaLio.ProjectX.LibClient
{
    /// <summary>
    /// What the game client reports, on the thread that calls IClient.Tick.
    /// </summary>
    public interface IClientEventHandler
    {
        void OnConnected();

        void OnDisconnected();

        /// <summary>
        /// err is the id of the failure event (LocalMsgId); excepionInfo the error text, if any.
        /// </summary>
        void OnError(int err, string excepionInfo = null);

        void OnLoginByAuthTokenAck(int result, bool needRedirect, string sessionToken);

        void OnLoginBySessionTokenAck(int result);

        void OnMessage(object msg, int msgId);
    }
}
