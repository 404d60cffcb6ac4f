namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The modes the log-out box opens in, as LogOutBoxUITask names them.
    /// </summary>
    public static class LogoutSceneMode
    {
        // Asked on the login screen: the box offers to leave the game.
        public const string LoginSceneExitMode = "LoginSceneExitMode";
    }
}
