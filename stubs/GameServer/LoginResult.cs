// Stand-in for the game server: the results of its login acks, as the client's LoginUITask reads them.
namespace GameServer
{
    /// <summary>
    /// LoginByAuthTokenAck.Result and LoginBySessionTokenAck.Result. The client has no enum for
    /// them; these are the values its LoginUITask tells apart (any other non-zero value shows
    /// "connect server failed").
    /// </summary>
    public static class LoginResult
    {
        public const int Ok = 0;

        // LoginByAuthTokenAck
        public const int AuthInvalidClientVersion = -4;
        public const int AuthSameAccountLogin = -7;
        public const int AuthAccountNameOrPasswordWrong = -8;
        // The client then logs out of the SDK and drops its cached session token.
        public const int AuthTokenFail = -11;

        // LoginBySessionTokenAck
        // Unknown or expired token: not one the client names, so it shows "connect server failed"
        // and drops its cached token.
        public const int SessionTokenInvalid = -1;
        public const int SessionAccountAlreadyOnline = -4;
        public const int SessionInvalidClientVersion = -6;

        // WorldEnterAck (ProjectXPlayerContext.OnWorldEnterAck logs -1 and -2 by these meanings).
        public const int WorldEnterNoMapServer = -1;
        public const int WorldEnterServerInternalError = -2;
    }
}
