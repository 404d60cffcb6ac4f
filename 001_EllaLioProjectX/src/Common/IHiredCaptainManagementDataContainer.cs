/*
 * Declares storage for hired NPC captains keyed by 64-bit instance id: the captain list, updates
 * of experience, level and state, feats, owned ships with a current ship choice, and wing men.
 * Initial feats and ordinary feats are added and removed through separate methods.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IHiredCaptainManagementDataContainer
    {
        List<NpcCaptainInfo> GetCaptainList();

        void AddCaptain(NpcCaptainInfo info);

        void RemoveCaptain(UInt64 instanceId);

        void UpdateCaptain(UInt64 instanceId, Int64 exp, Int32 level, NpcCaptainState m_state);

        void AddCaptainFeats(UInt64 instanceId, int featsId, int featsLevel);

        void AddCaptainInitFeats(UInt64 instanceId, int featsId, int featsLevel);

        void RemoveCaptainInitFeats(UInt64 instanceId, int featsId);
        
        void RemoveCaptainFeats(UInt64 instanceId, int featsId);

        void AddCaptainShip(UInt64 instanceId, NpcCaptainShipInfo shipInfo);

        void UpdateCaptainShip(UInt64 instanceId, NpcCaptainShipInfo shipInfo);

        void UpdateCaptainCurrShip(UInt64 instanceId, Int32 npcCaptainShipId);

        /// <summary>
        /// Wing men are held as an array of captain instance ids and set one position at a time by
        /// index.
        /// </summary>
        UInt64[] GetWingManList();
        void UpdateWingMan(int index, UInt64 instanceId);
    }
}
