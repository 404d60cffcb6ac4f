// Stand-in for the game server: the character screen's requests on one client connection.
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class ClientSession
    {
        /// <summary>
        /// ResetCharactorInfoReq -> ResetCharactorInfoAck with the character as it now stands;
        /// once it is taken, the character enters its station (SpaceStationEnterNtf), after the
        /// sections of its base when a new faction moved it.
        /// </summary>
        private void OnResetCharactorInfoReq(ResetCharactorInfoReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var stationBefore = character != null ? character.SpaceStationId : 0;
            var ack = new ResetCharactorInfoAck { Result = m_store.ResetCharacter(m_account, req) };
            if (ack.Result == 0)
            {
                ack.PlayerName = character.Name;
                ack.GrandFaction = character.GrandFaction;
                ack.Profession = character.Profession;
                ack.Gender = character.Gender;
                ack.AvatarId = character.AvatarId;
            }
            m_log(string.Format("{0}: ResetCharactorInfoReq \"{1}\" faction {2} profession {3} avatar {4} -> {5}",
                m_name, req.PlayerName, req.GrandFaction, req.Profession, req.AvatarId, ack.Result));
            Send(ack);
            if (ack.Result != 0)
            {
                return;
            }
            if (character.SpaceStationId != stationBefore)
            {
                Send(character.BuildSpaceBasicNtf());
                Send(character.BuildMotherShipBasicNtf());
            }
            Send(new SpaceStationEnterNtf { SpaceStationId = character.SpaceStationId });
        }
    }
}
