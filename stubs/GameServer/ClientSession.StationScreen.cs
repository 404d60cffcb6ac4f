// Stand-in for the game server: the data sections the station screen reads, sent with the player info init.
using System.Collections.Generic;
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
        /// (those open from the start come with their open animation shown).
        /// </summary>
        private void SendStationScreenDataSections(PlayerInfoInitReq req, PlayerCharacter character)
        {
            if (req.DSFunctionOpenStateVersion != FunctionOpenStateVersion)
            {
                var ntf = new DSFunctionOpenStateNtf { Version = FunctionOpenStateVersion };
                ntf.OpenState.AddRange(FunctionUnlocks.BuildOpenState(character.QuestCompletionSet));
                // A function open from the start (no unlock quest) has no unlock to play.
                ntf.OpenAnimation.AddRange(FunctionUnlocks.BuildOpenState(new List<ulong>()));
                Send(ntf);
            }
        }
    }
}
