namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// Where a login task stands in the login sequence. The values follow the order of the
    /// sequence, so a task may compare them (a state at or past DownloadLoginAnnouncement means
    /// the server is chosen).
    /// </summary>
    public enum LoginState
    {
        None,
        Inited,
        SDKInitEnd,
        StartSDKLogin,
        SDKLoginEnd,
        StartSDKLogout,
        DownloadServerList,
        DownloadLoginAnnouncement,
        WaitForEnterGame,
        StartLoginAgentLogin,
        StartAuthLogin,
        // The auth ack asked to go to another server: the session login starts once this server
        // has dropped the connection.
        RedirectWaitDisconnect,
        StartSessionLogin,
        SessionLoginEnd,
        StartPlayerInfoInit,
        PlayerInfoInitEnd,
    }
}
