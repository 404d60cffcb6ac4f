using EllaLio.ConfigData;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        // The loaders the game manager holds, looked up on first use (GDBDataLoader,
        // StrTableManager).
        private ClientGDBDataLoader m_gdbDataLoader;
        private StringTableManager m_stringTableManager;
    }
}
