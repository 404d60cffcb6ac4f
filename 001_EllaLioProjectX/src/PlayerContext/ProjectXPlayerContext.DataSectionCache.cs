namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        // Folders under the login user's persistent data folder: the sections the server
        // syncs, and the client's own custom data.
        private const string ServerDataSectionPathName = "ServerDataSection";
        private const string ClientDataSectionPathName = "ClientDataSection";
    }
}
