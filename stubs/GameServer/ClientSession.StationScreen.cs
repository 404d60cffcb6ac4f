// Stand-in for the game server: the data sections the station screen reads, sent with the player info init.
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class ClientSession
    {
        // The function open state is computed again at every init, so it has one version.
        public const int FunctionOpenStateVersion = 1;

        private SystemFunctionUnlocks m_functionUnlocks;

        private SystemFunctionUnlocks FunctionUnlocks
        {
            get
            {
                if (m_functionUnlocks == null)
                {
                    m_functionUnlocks = SystemFunctionUnlocks.Load(m_settings.FindDataRoot(), m_log);
                }
                return m_functionUnlocks;
            }
        }

        private static void AddStationScreenDSVersions(DSVersionNtf version)
        {
            version.DSFunctionOpenStateVersion = FunctionOpenStateVersion;
        }

        /// <summary>
        /// The sections whose version the client lacks: the functions the character has open
        /// (none shows its open animation yet).
        /// </summary>
        private void SendStationScreenDataSections(PlayerInfoInitReq req, PlayerCharacter character)
        {
            if (req.DSFunctionOpenStateVersion != FunctionOpenStateVersion)
            {
                var ntf = new DSFunctionOpenStateNtf { Version = FunctionOpenStateVersion };
                ntf.OpenState.AddRange(FunctionUnlocks.BuildOpenState(character.QuestCompletionSet));
                ntf.OpenAnimation.AddRange(character.BuildFunctionOpenAnimationBits());
                Send(ntf);
            }
        }
    }
}
