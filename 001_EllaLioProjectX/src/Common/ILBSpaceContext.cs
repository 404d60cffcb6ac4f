/*
 * Describes the scene-wide context shared by in-space objects. It covers time, tick sequence,
 * random numbers, config, security level, lookups of targets, drop boxes and team members, ship
 * removal and PVP state. It also acts as the space process container.
 */
using System;
using System.Collections.Generic;
using Dest.Math;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface ILBSpaceContext : ILBSpaceProcessContainer
    {
        int GetCurrentSolarSystemId();
        uint GetTickSeq();
        uint GetCurrTime();
        DateTime GetCurrServerTime();
        float NextRandom();
        System.Random GetRandom();
        IConfigDataLoader GetConfigDataLoader();
        float GetSecurityLevel();
        ILBSpaceTarget GetSpaceTargetById(uint objId);
        ILBSpaceDropBox GetSpaceDropBoxById(uint objId);
        /// <summary>
        /// This returns an enumerable of pairs keyed by ulong rather than a dictionary, so callers
        /// enumerate members instead of indexing them.
        /// </summary>
        IEnumerable<KeyValuePair<ulong, ILBInSpacePlayerShip>> GetPlayerTeamMambersByTeamId(uint teamInstanceId);
        uint GetPlayerTeamIdByGameUserId(string gameUserId);
        void RemoveShipOnTickEnd(ILBInSpaceShip ship);
        void EnableAccurateAOI4Ship(ILBInSpaceShip m_ownerShip, bool enable);
        bool IsPVPEnable();

        bool IsAntiTeleportEffectActivated();
    }
}
