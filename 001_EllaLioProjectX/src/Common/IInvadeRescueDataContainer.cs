/*
 * Declares storage for PVP invade rescue entries; removal keys on the signal instance id, and the
 * manual quest solar system and scene ids default to zero.
 */
using System.Collections.Generic;
using ProtoBuf;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IInvadeRescueDataContainer
    {
        List<PVPInvadeRescueInfo> GetPVPInvadeRescueList();

        void AddPVPInvadeRescueInfo(PVPInvadeRescueInfo info);

        void RemovePVPInvadeRescueInfo(ulong signalInsId, int manualQuestSolarsystemId = 0, uint manualQuestSceneInstanceId = 0);
    }
}
