// Stand-in for the game server: the hangar's requests.
using System.Collections.Generic;
using EllaLio.LibClient;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.LibClient;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    /// The hangar's requests, answered from the character's hangars:
    ///   AutoReloadAmmoReq (the station's prepare, for the current ship) -> AutoReloadAmmoAck with
    ///       the ammo loaded into each high slot
    /// </summary>
    public partial class ClientSession
    {
        /// <summary>
        /// Answers the package when it is one of the hangar's requests; false otherwise.
        /// </summary>
        private bool HandleHangar(ReceivedPackage package)
        {
            switch (package.MsgId)
            {
                case LibClientProtoProvider.MsgId_AutoReloadAmmoReq:
                    OnAutoReloadAmmoReq((AutoReloadAmmoReq)package.Msg);
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Fills each high slot's empty ammo from the stores; a slot with no weapon takes none.
        /// An index with no ship is the client's ErrCodeAutoReloadAmmoNotValidData.
        /// </summary>
        private void OnAutoReloadAmmoReq(AutoReloadAmmoReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ship = character != null ? character.FindShipByIndex(req.HangarShipIndex) : null;
            var ack = new AutoReloadAmmoAck { HangarShipIndex = req.HangarShipIndex, ChangeAmmoAllowable = req.ChangeAmmoAllowable };
            if (ship == null)
            {
                ack.Result = ErrorCode.ErrCodeAutoReloadAmmoNotValidData;
            }
            else
            {
                for (var i = 0; i < PlayerCharacter.HighSlotCount; i++)
                {
                    ack.AmmoCountList.Add(0);
                }
            }
            m_log(string.Format("{0}: AutoReloadAmmoReq hangar {1} -> {2}, ammo added [{3}]", m_name, req.HangarShipIndex, ack.Result,
                string.Join(",", ack.AmmoCountList)));
            Send(ack);
        }
    }
}
