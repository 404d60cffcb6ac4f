/*
 * PVP data container: reads PlayerPVPInfo and updates criminal level, plus two flags that each
 * carry an end time.
 */
using EllaLio.ConfigData;
using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// PVP
    /// </summary>
    public interface ICharacterPVPContainer
    {
        // PlayerPVPInfo
        PlayerPVPInfo GetPlayerPVPInfo();
        void UpdateCriminalLevel(float criminalLevel);
        void UpdateJustCrime(bool isJustCrime, DateTime endTime);
        void UpdateCriminalHunter(bool isCriminalHunter, DateTime endTime);
    }
}
