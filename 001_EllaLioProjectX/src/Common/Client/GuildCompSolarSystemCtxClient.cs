/*
 * Applies server acknowledgements about the guild's occupied solar systems to client state. Each
 * system record lives in m_solarSystemCtxList and is mirrored in the properties calculator and the
 * guild data container, so every add, removal or building change is pushed to them as well.
 * Removals also drop the entry from m_guildBuildingEffectDic. Version numbers from the server
 * decide whether basic or building data is rewritten, and the container's version info is
 * refreshed either way. PostInitlialize must run before any handler, because the handlers use the
 * calculator it caches.
 */
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    [Serializable]
    public class GuildCompSolarSystemCtxClient : GuildCompSolarSystemCtxBase, IGuildCompSolarSystemCtxClient, IGuildCompSolarSystemCtxBase, IGuildSolarSystemCtxClient, IGuildSolarSystemCtxBase
    {
        protected IGuildClientCompOwner m_owner;
        /// <summary>
        /// Null until PostInitlialize succeeds, and also null if the owner's calculator does not
        /// implement the client interface.
        /// </summary>
        private IGuildCompPropertiesCalculaterClient m_compPropertiesCalculater;

        public GuildCompSolarSystemCtxClient(IGuildClientCompOwner owner)
      : base(owner)
        {
            this.m_owner = owner;
        }

        public override bool PostInitlialize()
        {
            if (!base.PostInitlialize())
                return false;
            // Reached only after base initialisation succeeds; a false return from the base skips
            // it and passes the failure on.
            this.m_compPropertiesCalculater = this.m_owner.GetCompPropertiesCalculater() as IGuildCompPropertiesCalculaterClient;
            return true;
        }

        public void OnGuildOccupiedSolarSystemInfoAck(
          GuildOccupiedSolarSystemInfoAck ack)
        {
            // Pruning runs only when the ack lists fewer systems than are held locally. Example:
            // local {10, 20, 30} with ack {10, 30} removes system 20 from the list, the
            // calculator, the building-effect dictionary and the container.
            if (ack.BasicInfoAckList.Count < this.m_solarSystemCtxList.Count)
            {
                List<GuildSolarSystemInfo> recycleSolarSystemCtxInfo = new List<GuildSolarSystemInfo>();
                using (List<GuildSolarSystemInfo>.Enumerator enumerator = this.m_solarSystemCtxList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        GuildSolarSystemInfo item = enumerator.Current;
                        int solarSystemId = item.m_solarSystemId;
                        bool flag = false;
                        using (List<GuildSolarSystemBasicInfoAck>.Enumerator enumerator1 = ack.BasicInfoAckList.GetEnumerator())
                        {
                            while (enumerator1.MoveNext())
                            {
                                GuildSolarSystemBasicInfoAck current = enumerator1.Current;
                                if (solarSystemId == current.SolarSystemId)
                                {
                                    flag = true;
                                    break;
                                }
                            }
                        }
                        if (!flag)
                            recycleSolarSystemCtxInfo.Add(item);
                    }
                }

                // Removal happens after the scan because m_solarSystemCtxList is the collection
                // being enumerated above.
                foreach (GuildSolarSystemInfo guildSolarSystemInfo in recycleSolarSystemCtxInfo)
                {
                    this.m_solarSystemCtxList.Remove(guildSolarSystemInfo);
                    this.m_compPropertiesCalculater.RemoveSolarSystemPropertiesCalc(guildSolarSystemInfo.m_solarSystemId);
                    this.m_guildBuildingEffectDic.Remove(guildSolarSystemInfo.m_solarSystemId);
                    this.DC.RemoveOccupiedSolarSystem(guildSolarSystemInfo.m_solarSystemId);
                }
            }
            // Basic info is applied before building info because the building loop below skips
            // systems that are not yet in the list. This lets a system first reported in this ack
            // get its buildings in the same pass.
            foreach (GuildSolarSystemBasicInfoAck basicInfoAck in ack.BasicInfoAckList)
            {
                int solarSystemId = basicInfoAck.SolarSystemId;
                GuildSolarSystemInfo info = this.GetGuildSolarSystemInfo(solarSystemId);
                if (info == null)
                {
                    // Creating the client subtype lets the battle-info loop below attach battle
                    // data to newly added systems.
                    GuildSolarSystemInfoClient initInfo = new GuildSolarSystemInfoClient();
                    initInfo.m_solarSystemId = solarSystemId;
                    initInfo.m_flourishValue = basicInfoAck.FlourishValue;
                    initInfo.m_version = basicInfoAck.CurrDynamicDataVersion;
                    this.m_solarSystemCtxList.Add(initInfo);
                    this.m_compPropertiesCalculater.AddSolarSystemPropertiesCalc(solarSystemId);
                    this.DC.AddOccupiedSolarSystem(initInfo);
                }
                else
                {
                    // The flourish value is rewritten only on a version change, but the
                    // container's version info is refreshed every time with the system's current
                    // building version.
                    if (info.m_version != basicInfoAck.CurrDynamicDataVersion)
                    {
                        info.m_flourishValue = basicInfoAck.FlourishValue;
                        info.m_version = basicInfoAck.CurrDynamicDataVersion;
                    }
                    this.DC.UpdateGuildSolarSystemVersionInfo(solarSystemId, basicInfoAck.CurrDynamicDataVersion, info.m_buildingVersion);
                }
            }
            foreach (GuildSolarSystemBuildingInfoAck buildingInfoAck in ack.BuildingInfoAckList)
            {
                int solarSystemId = buildingInfoAck.SolarSystemId;
                GuildSolarSystemInfo info = this.GetGuildSolarSystemInfo(solarSystemId);
                if (info != null)
                {
                    // A differing building version replaces the whole building list from the ack
                    // and triggers a recalculation. A matching version leaves the buildings and
                    // the calculator untouched. Acks for unknown systems are ignored.
                    if (info.m_buildingVersion != buildingInfoAck.BuildingDataVersion)
                    {
                        info.m_buildingList.Clear();
                        foreach (ProGuildBuildingInfo buildingInfo in buildingInfoAck.BuildingList)
                            info.m_buildingList.Add(CommonLogicUtil.Convert2GuildBuildingInfo(buildingInfo));
                        info.m_buildingVersion = buildingInfoAck.BuildingDataVersion;
                        this.m_compPropertiesCalculater.UpdateSolarSystemPropertiesCalc(solarSystemId, info);
                    }
                    this.DC.UpdateGuildSolarSystemVersionInfo(solarSystemId, info.m_version, buildingInfoAck.BuildingDataVersion);
                }
            }
            foreach (GuildSolarSystemBattleInfoAck battleInfoAck in ack.BattleInfoAckList)
            {
                int solarSystemId = battleInfoAck.SolarSystemId;
                // Records that are not the client subtype get no battle data; the ack's list is
                // assigned as is, replacing any earlier one.
                GuildSolarSystemInfoClient info = this.GetGuildSolarSystemInfo(solarSystemId) as GuildSolarSystemInfoClient;
                if (info != null)
                    info.m_battleInfos = battleInfoAck.GuildBattleInfoList;
            }
        }

        public void OnGuildBuildingDeployUpgradeAck(
          GuildBuildingDeployUpgradeAck ack)
        {
            // Converts the acknowledged building and stores it in the container; the recycle
            // handler below does the same with its ack.
            this.DC.UpdateSolarSystemBuilding(CommonLogicUtil.Convert2GuildBuildingInfo(ack.Building));
        }

        public void OnGuildBuildingRecycleAck(GuildBuildingRecycleAck ack)
        {
            this.DC.UpdateSolarSystemBuilding(CommonLogicUtil.Convert2GuildBuildingInfo(ack.Building));
        }

        /// <summary>
        /// Ignores systems not held locally. Buildings held locally but absent from the incoming
        /// list are removed from the container, and then every incoming building is written to it.
        /// </summary>
        public void OnGuildSolarSystemInfoAck(GuildSolarSystemInfo info)
        {
            GuildSolarSystemInfo solarSystemInfo = this.GetGuildSolarSystemInfo(info.m_solarSystemId);
            if (solarSystemInfo == null)
                return;
            this.DC.UpdateSolarSystemFlourishValue(info.m_solarSystemId, info.m_flourishValue);
            // The removal scan runs only when the local record has more buildings than the
            // incoming one; it compares instance ids with a nested loop.
            if (solarSystemInfo.m_buildingList.Count > info.m_buildingList.Count)
            {
                List<ulong> buildingInstanceIdList = new List<ulong>();
                using (List<GuildBuildingInfo>.Enumerator enumerator = solarSystemInfo.m_buildingList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        GuildBuildingInfo item = enumerator.Current;
                        ulong instanceId = item.m_instanceId;
                        bool flag = false;
                        using (List<GuildBuildingInfo>.Enumerator enumerator1 = info.m_buildingList.GetEnumerator())
                        {
                            while (enumerator1.MoveNext())
                            {
                                GuildBuildingInfo current = enumerator1.Current;
                                if (instanceId == current.m_instanceId)
                                {
                                    flag = true;
                                    break;
                                }
                            }
                        }
                        if (!flag)
                            buildingInstanceIdList.Add(instanceId);
                    }
                }

                foreach (ulong buildingInstanceId in buildingInstanceIdList)
                    this.DC.RemoveSolarSystemBuilding(info.m_solarSystemId, buildingInstanceId);
            }
            using (List<GuildBuildingInfo>.Enumerator enumerator = info.m_buildingList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    GuildBuildingInfo item = enumerator.Current;
                    this.DC.UpdateSolarSystemBuilding(item);
                }
            }
            // The calculator is given the locally held record, not the incoming info, while the
            // container's version info takes both versions from the incoming info.
            this.m_compPropertiesCalculater.UpdateSolarSystemPropertiesCalc(info.m_solarSystemId, solarSystemInfo);
            this.DC.UpdateGuildSolarSystemVersionInfo(info.m_solarSystemId, info.m_version, info.m_buildingVersion);
        }

        /// <summary>
        /// Resolved through the owner on every access.
        /// </summary>
        protected IGuildDataContainerClient DC
        {
            get
            {
                return this.m_owner.GetGuildDataContainer();
            }
        }
    }
}
