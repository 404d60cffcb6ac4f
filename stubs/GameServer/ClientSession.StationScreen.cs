// Stand-in for the game server: the data sections the station screen reads, sent with the player info init.
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class ClientSession
    {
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

        private static void AddStationScreenDSVersions(DSVersionNtf version, PlayerCharacter character)
        {
            version.DSFunctionOpenStateVersion = character.FunctionOpenStateVersion;
        }

        /// <summary>
        /// The sections whose version the client lacks: the functions the character has open
        /// and those whose open animation the client has shown.
        /// </summary>
        private void SendStationScreenDataSections(PlayerInfoInitReq req, PlayerCharacter character)
        {
            if (req.DSFunctionOpenStateVersion != character.FunctionOpenStateVersion)
            {
                var ntf = new DSFunctionOpenStateNtf { Version = character.FunctionOpenStateVersion };
                ntf.OpenState.AddRange(FunctionUnlocks.BuildOpenState(character.QuestCompletionSet));
                ntf.OpenAnimation.AddRange(FunctionUnlocks.BuildOpenAnimation(character.FunctionOpenAnimationsShown));
                Send(ntf);
            }
        }

        /// <summary>
        /// The client has played a function's open animation: it is kept as shown (a new version
        /// of the section).
        /// </summary>
        private void OnFunctionOpenAnimationEndReq(FunctionOpenAnimationEndReq req)
        {
            var character = m_store.GetCharacter(m_account);
            if (character != null && character.FunctionOpenAnimationsShown.Add(req.FunctionType))
            {
                character.FunctionOpenStateVersion++;
            }
            m_log(string.Format("{0}: FunctionOpenAnimationEndReq function {1}", m_name, req.FunctionType));
            Send(new FunctionOpenAnimationEndAck { FunctionType = req.FunctionType });
        }
    }
}
