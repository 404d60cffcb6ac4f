/*
 * Declares the storage contract for guild and alliance occupation of star map solar systems.
 * Occupation entries are added or removed by star field and solar system id. Simple guild and
 * alliance records and per-system dynamic values are added or updated. Whole static and dynamic
 * records for a star field are replaced, read back or saved.
 */
using System;

namespace EllaLio.ProjectX.Common {
    public interface IStarMapGuildOccupyDataContainer {

        void StarMapGuildOccupyInfoAdd(int starFieldId, int solarSystemId, UInt32 guildId);
        bool StarMapGuildOccupyInfoRemove(int starFieldId, int solarSystemId);
        void StarMapAllianceOccupyInfoAdd(int starFieldId, int solarSystemId, UInt32 allianceId);
        bool StarMapAllianceOccupyInfoRemove(int starFieldId, int solarSystemId);
        StarMapGuildSimpleInfo StarMapGuildSimpleInfoAddOrUpdate(int starFieldId, StarMapGuildSimpleInfo info);
        StarMapAllianceSimpleInfo StarMapAllianceSimpleInfoAddOrUpdate(int starFieldId, StarMapAllianceSimpleInfo info);
        /// <summary>
        /// Both trailing arguments are nullable, so either one can be passed as null.
        /// </summary>
        StarMapGuildOccupyDynamicInfo.SolarSystemDynamicInfo StarMapSolarSystemDynamicInfoAddOrUpdate(int starFieldId, int solarSystemId, int? flourishValue, bool? isInGuildBattle);
        StarMapGuildOccupyStaticInfo StarMapGuildOccupyStaticInfoUpdate(StarMapGuildOccupyStaticInfo info);
        StarMapGuildOccupyDynamicInfo StarMapGuildOccupyDynamicInfoUpdate(StarMapGuildOccupyDynamicInfo info);
        StarMapGuildOccupyStaticInfo GetStarMapGuildOccupyStaticInfo(int starFieldId);
        StarMapGuildOccupyDynamicInfo GetStarMapGuildOccupyDynamicInfo(int starFieldId);
        /// <summary>
        /// Sets separate 16-bit static and dynamic version numbers for one star field.
        /// </summary>
        void SetVersion(int starFieldId, UInt16 staticVersion, UInt16 dynamicVersion);

        void SaveStarMapGuildOccupyInfo2DB();
    }
}
