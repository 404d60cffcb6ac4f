/*
 * Contracts for guild anti-teleport effects: a logic interface that checks user requests and
 * answers whether an effect is active in a destination solar system at a given time, and a data
 * container that stores effects, queried by solar system or instance id, with a version number.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildAntiTeleportBase
    {
        /// <summary>
        /// Each check returns a bool and also an int error code through an out parameter, which
        /// every implementation must assign before returning.
        /// </summary>
        bool CheckForActivateAntiTeleportEffect(string gameUserId, ulong buildingInsId, out int errCode);
        bool CheckForAntiTeleportInfoReq(string gameUserId, out int errCode);

        GuildAntiTeleportEffectInfo GetGuildAntiTeleportEffectBySolarSystemId(int destSolarSystemId);

        GuildAntiTeleportEffectInfo GetGuildAntiTeleportEffectById(ulong instanceId);

        List<GuildAntiTeleportEffectInfo> GetAllGuildAntiTeleportEffectList();

        bool IsAntiTeleportEffectActivate(DateTime currTime, int destSolarSystemId);
    }

    public interface IGuildAntiTeleportInfoDataContainer
    {
        List<GuildAntiTeleportEffectInfo> GetAllGuildAntiTeleportEffectList();

        GuildAntiTeleportEffectInfo GetGuildAntiTeleportEffectBySolarSystemId(int destSolarSystemId);
        GuildAntiTeleportEffectInfo GetGuildAntiTeleportEffectById(ulong instanceId);
        void RemoveGuildAntiTeleportEffect(ulong instanceId);
        void AddGuildAntiTeleportEffect(GuildAntiTeleportEffectInfo info);
        bool UpdateGuildAntiTeleportTimeInfo(ulong instanceId, DateTime effectStartTime, DateTime effectEndTime, DateTime effectCDEndTime);
        int GetAntiTeleportEffectInfoVersion();
    }
}
