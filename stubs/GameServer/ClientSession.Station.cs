// Stand-in for the game server: the station's NPC dialogs, NPC shop, item store and item use on one client connection.
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   NpcDialogStartReq -> NpcDialogStartAck: the NPC's greeting and its options, for an NPC of
    ///       the character's station (-1010, the client's "no NPC here", for any other)
    ///   FunctionOpenAnimationEndReq -> FunctionOpenAnimationEndAck: the function's open animation
    ///       is kept as shown
    /// </summary>
    public partial class ClientSession
    {
        public const int NpcNotInStationError = -1010;

        private StationConfigRows m_stationRows;

        private StationConfigRows StationRows
        {
            get
            {
                if (m_stationRows == null)
                {
                    m_stationRows = StationConfigRows.Load(m_settings.FindDataRoot(), m_log);
                }
                return m_stationRows;
            }
        }

        private bool HandleStationRequest(object msg)
        {
            switch (msg)
            {
                case NpcDialogStartReq req:
                    OnNpcDialogStartReq(req);
                    return true;
                case FunctionOpenAnimationEndReq req:
                    OnFunctionOpenAnimationEndReq(req);
                    return true;
            }
            return false;
        }

        private void OnNpcDialogStartReq(NpcDialogStartReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new NpcDialogStartAck { NpcId = req.NpcId };
            var npc = character != null && !character.IsInSpace ? StationRows.FindStationNpc(character.SpaceStationId, req.NpcId) : null;
            if (npc == null)
            {
                ack.Result = NpcNotInStationError;
            }
            else
            {
                ack.DialogInfo = StationRows.BuildHelloDialog(npc);
            }
            m_log(string.Format("{0}: NpcDialogStartReq npc {1} -> {2}, dialog {3}, {4} options", m_name, req.NpcId, ack.Result,
                ack.DialogInfo != null ? ack.DialogInfo.DialogId : 0, ack.DialogInfo != null ? ack.DialogInfo.OptList.Count : 0));
            Send(ack);
        }

        private void OnFunctionOpenAnimationEndReq(FunctionOpenAnimationEndReq req)
        {
            var character = m_store.GetCharacter(m_account);
            if (character != null)
            {
                character.FunctionOpenAnimationsShown.Add(req.FunctionType);
            }
            m_log(string.Format("{0}: FunctionOpenAnimationEndReq function {1}", m_name, req.FunctionType));
            Send(new FunctionOpenAnimationEndAck { FunctionType = req.FunctionType });
        }
    }
}
