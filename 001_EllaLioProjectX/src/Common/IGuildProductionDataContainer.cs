/*
 * Declares production line storage keyed by 64-bit line id: add and remove report success as a
 * bool, whole-line and single-field updates, and a data version that can be checked or read.
 * Beyond the calls in IGuildProductionBase it also sets a line's level and marks a line lost.
 */
using ProtoBuf;
using EllaLio.ConfigData;
using System.Collections.Generic;
using System;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildProductionDataContainer
    {
        List<GuildProductionLineInfo> GetGuildProductionLineList();

        GuildProductionLineInfo GetGuildProductionLineById(UInt64 lineId);

        bool AddGuildProductionLine(GuildProductionLineInfo lineInfo);

        bool RemoveGuildProductionLine(UInt64 lineId);

        void UpdateGuildProductionLine(GuildProductionLineInfo info);

        void ClearGuildProductionLineData(UInt64 lineId);

        void UpdateGuildProductionLineSpeedUpTime(UInt64 lineId, int reduceTime);

        void UpdateGuildProductionLineLevel(UInt64 lineId, int lineLevel);

        void UpdateGuildProductionLineLost(UInt64 lineId);

        bool CheckGuildProductionDataVersion(UInt32 version);

        uint GetGuildProductionDataVersion();
    }
}
