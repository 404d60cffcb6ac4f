/*
 * Client-side guild flagship data: a hangar list holds one section per flagship hangar building,
 * each hangar holds per-slot ship sections, and each ship section exposes one
 * GuildStaticFlagShipInstanceInfo record through m_shipInfo. Hangars are found by building
 * instance id or solar system id, and ships inside a hangar by slot index or ship instance id,
 * each by a linear scan that returns the first match. The list and hangar classes share the guild
 * item store container passed to Initialize, which must run before any lookup or ship change
 * because it creates the backing lists. The file also keeps a size-capped list of flagship
 * operation logs and an indexed fleet list. Every method first reads its static DelegateBridge
 * field and, when that field is set, passes the whole call to the bridge instead of running the
 * local body.
 */
using System;
using UnityEngine;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.Common;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase
                                            , ILBPlayerContextClient
    {
        #region DataSection Sub Location


        public partial class DataSectionGuildStaticFlagShipInfo : IStaticFlagShipDataContainerClient
        {
            /// <summary>
            /// One bridge field per method below; an overloaded method gets one field per overload,
            /// which is why the two UpdateCurrShipFuel overloads use the _0 and _1 fields.
            /// </summary>
            private static IL.DelegateBridge __Hotfix_GetConfRelativeData;
            private static IL.DelegateBridge __Hotfix_GetCurrShipFuel;
            private static IL.DelegateBridge __Hotfix_GetFlagShipCaptainInfo;
            private static IL.DelegateBridge __Hotfix_GetReadOnlyShipInstanceInfo;
            private static IL.DelegateBridge __Hotfix_GetShipHangarIndex;
            private static IL.DelegateBridge __Hotfix_GetSolarSystemId;
            private static IL.DelegateBridge __Hotfix_GetUnpackTime;
            private static IL.DelegateBridge __Hotfix_IsDeleted;
            private static IL.DelegateBridge __Hotfix_IsFlagShipDestroyed;
            private static IL.DelegateBridge __Hotfix_RegisterFlagShipCaptain;
            private static IL.DelegateBridge __Hotfix_SetSolarSystemId;
            private static IL.DelegateBridge __Hotfix_UnregisterFlagShipCaptain;
            private static IL.DelegateBridge __Hotfix_UpdateCurrShipFuel_0;
            private static IL.DelegateBridge __Hotfix_UpdateCurrShipFuel_1;
            private static IL.DelegateBridge __Hotfix_UpdateFlagShipDestroyed;
            private static IL.DelegateBridge __Hotfix_UpdateFlagShipDestroyedTime;
            private static IL.DelegateBridge __Hotfix_UpdateFlagShipInstanceInfo;
            private static IL.DelegateBridge __Hotfix_UpdateShipDestroyState;
            /// <summary>
            /// Returns the time stamped by SetShip when the ship was placed in its slot; UnsetShip
            /// resets it to DateTime.MinValue.
            /// </summary>
            public DateTime GetUnpackTime()
            {
                IL.DelegateBridge bridge = __Hotfix_GetUnpackTime;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp95(this);
                }
                return m_shipInfo.m_unpackTime;
            }

            public void UpdateShipDestroyState(ShipDestroyState state)
            {
                IL.DelegateBridge bridge = __Hotfix_UpdateShipDestroyState;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp2613(this, state);
                    return;
                }
            }

            public bool IsFlagShipDestroyed()
            {
                IL.DelegateBridge bridge = __Hotfix_IsFlagShipDestroyed;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp9(this);
                }
                return m_shipInfo.m_isDestroyed;
            }

            public void UpdateFlagShipDestroyed(bool isDestroyed)
            {
                IL.DelegateBridge bridge = __Hotfix_UpdateFlagShipDestroyed;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp18(this, isDestroyed);
                    return;
                }
                // Only flips the flag on the record; no destroyed time is recorded here, which
                // UpdateFlagShipDestroyedTime does separately.
                m_shipInfo.m_isDestroyed = isDestroyed;
            }

            /// <summary>
            /// The float overload writes the same m_currFuel as the double overload further down;
            /// the float is widened to double on assignment.
            /// </summary>
            public void UpdateCurrShipFuel(float fuel)
            {
                IL.DelegateBridge bridge = __Hotfix_UpdateCurrShipFuel_1;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp29(this, fuel);
                    return;
                }
                m_shipInfo.m_currFuel = fuel;
            }

            public double GetCurrShipFuel()
            {
                IL.DelegateBridge bridge = __Hotfix_GetCurrShipFuel;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp217(this);
                }
                return m_shipInfo.m_currFuel;
            }

            /// <summary>
            /// Resolves in two steps: the ship config row is found from m_shipConfId, then that
            /// row's RelativeFlagShipDataId selects the flagship-specific config row. SetShip
            /// asserts that this id is non-zero for any ship it places.
            /// </summary>
            public ConfigDataFlagShipRelativeData GetConfRelativeData()
            {
                IL.DelegateBridge bridge = __Hotfix_GetConfRelativeData;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp2610(this);
                }
                ConfigDataSpaceShipInfo shipInfo =
                    ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(
                        m_shipInfo.m_shipConfId);
                return
                    ConfigDataHelper.ConfigDataLoader.GetConfigDataFlagShipRelativeData(
                        shipInfo.RelativeFlagShipDataId);
            }

            public int GetSolarSystemId()
            {
                IL.DelegateBridge bridge = __Hotfix_GetSolarSystemId;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp69(this);
                }
                return m_shipInfo.m_solarSystemId;
            }

            public void SetSolarSystemId(int solarSystemId)
            {
                IL.DelegateBridge bridge = __Hotfix_SetSolarSystemId;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp31(this, solarSystemId);
                    return;
                }
                m_shipInfo.m_solarSystemId = solarSystemId;
            }

            /// <summary>
            /// Stores the reference passed in as the captain; UnregisterFlagShipCaptain sets it
            /// back to null, so GetFlagShipCaptainInfo returns null when no captain is registered.
            /// </summary>
            public void RegisterFlagShipCaptain(PlayerSimplestInfo captainInfo)
            {
                IL.DelegateBridge bridge = __Hotfix_RegisterFlagShipCaptain;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, captainInfo);
                    return;
                }
                m_shipInfo.m_captainInfo = captainInfo;
            }

            public void UnregisterFlagShipCaptain()
            {
                IL.DelegateBridge bridge = __Hotfix_UnregisterFlagShipCaptain;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp1(this);
                    return;
                }
                m_shipInfo.m_captainInfo = null;
            }

            public PlayerSimplestInfo GetFlagShipCaptainInfo()
            {
                IL.DelegateBridge bridge = __Hotfix_GetFlagShipCaptainInfo;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp1668(this);
                }
                return m_shipInfo.m_captainInfo;
            }

            /// <summary>
            /// Replaces the whole record, so every field the other accessors read (fuel, captain,
            /// deleted flag, hangar index, and so on) then comes from info.
            /// </summary>
            public void UpdateFlagShipInstanceInfo(GuildStaticFlagShipInstanceInfo info)
            {
                IL.DelegateBridge bridge = __Hotfix_UpdateFlagShipInstanceInfo;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, info);
                    return;
                }
                m_shipInfo = info;
            }

            public bool IsDeleted()
            {
                IL.DelegateBridge bridge = __Hotfix_IsDeleted;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp9(this);
                }
                return m_shipInfo.m_isDeleted;
            }

            public int GetShipHangarIndex()
            {
                IL.DelegateBridge bridge = __Hotfix_GetShipHangarIndex;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp69(this);
                }
                return m_shipInfo.m_shipHangarIndex;
            }

            /// <summary>
            /// Returns the record held by this section, not a new instance.
            /// </summary>
            public GuildStaticFlagShipInstanceInfo GetReadOnlyShipInstanceInfo()
            {
                IL.DelegateBridge bridge = __Hotfix_GetReadOnlyShipInstanceInfo;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp1701(this);
                }
                return m_shipInfo;
            }

            public void UpdateCurrShipFuel(double fuel)
            {
                IL.DelegateBridge bridge = __Hotfix_UpdateCurrShipFuel_0;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp209(this, fuel);
                    return;
                }
                m_shipInfo.m_currFuel = fuel;
            }

            public void UpdateFlagShipDestroyedTime(DateTime time)
            {
                IL.DelegateBridge bridge = __Hotfix_UpdateFlagShipDestroyedTime;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp94(this, time);
                    return;
                }
                m_shipInfo.m_shipDestroyedTime = time;
            }
        }

        /// <summary>
        /// One flagship hangar building: its basic info, two version numbers and the list of ship
        /// sections for its slots. A slot whose ship is removed keeps its section in the list with
        /// m_isDeleted set, so it can be reused later.
        /// </summary>
        [Serializable]
        public class DataSectionGuildFlagShipHangarInfo : IGuildFlagShipHangarDataContainerClient
        {
            /// <summary>
            /// Ship sections for this hangar; more than one may carry the same hangar index, and
            /// lookups take the first that fits. Created only by Initialize.
            /// </summary>
            List<DataSectionGuildStaticFlagShipInfo> m_shipDataList;

            GuildFlagShipHangarBasicInfo m_shipHangarBasicInfo;

            /// <summary>
            /// Set only through SetBasicInfoVersion and SetShipListVersion; nothing in this class
            /// changes them, so a hangar added without versions keeps 0 for both.
            /// </summary>
            int m_basicInfoVersion;

            int m_shipHangarSlotListVersion;

            /// <summary>
            /// Used by SetShip to look up the store item for a ship, and passed on to every ship
            /// section's Initialize.
            /// </summary>
            IGuildItemStoreDataContainer m_itemStoreDC;

            private static IL.DelegateBridge _c__Hotfix_ctor;
            private static IL.DelegateBridge __Hotfix_Initialize;
            private static IL.DelegateBridge __Hotfix_GetShipDataContainer_0;
            private static IL.DelegateBridge __Hotfix_GetShipDataContainer_1;
            private static IL.DelegateBridge __Hotfix_SetShip;
            private static IL.DelegateBridge __Hotfix_UnsetShip;
            private static IL.DelegateBridge __Hotfix_SetShipHangarDestroyed;
            private static IL.DelegateBridge __Hotfix_SetShipHangarRecycled;
            private static IL.DelegateBridge __Hotfix_UpdateShipHangarBuildingLevel;
            private static IL.DelegateBridge __Hotfix_UpdateShipHangarInstanceId;
            private static IL.DelegateBridge __Hotfix_UpdateShipHangarDeployedTime;
            private static IL.DelegateBridge __Hotfix_GetReadOnlyBasicInfo;
            private static IL.DelegateBridge __Hotfix_GetBasicInfoVersion;
            private static IL.DelegateBridge __Hotfix_GetShipHangarSlotListVersion;
            private static IL.DelegateBridge __Hotfix_GetFlagShipDCList;
            private static IL.DelegateBridge __Hotfix_UpdateGuildFlagShipHangarBasicInfo;
            private static IL.DelegateBridge __Hotfix_UpdateGuildFlagShipHangarShipList;
            private static IL.DelegateBridge __Hotfix_SetBasicInfoVersion;
            private static IL.DelegateBridge __Hotfix_SetShipListVersion;

            /// <summary>
            /// Leaves m_shipDataList null; Initialize must be called before any method that reads
            /// the ship list.
            /// </summary>
            public DataSectionGuildFlagShipHangarInfo()
            {
                IL.DelegateBridge bridge = _c__Hotfix_ctor;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp1(this);
                }
            }

            /// <summary>
            /// Always returns true; the bool lets callers such as the hangar list stop when a
            /// bridge reports failure. Calling it again discards all ship sections.
            /// </summary>
            public bool Initialize(IGuildItemStoreDataContainer itemStoreDC)
            {
                IL.DelegateBridge bridge = __Hotfix_Initialize;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp16(this, itemStoreDC);
                }
                m_itemStoreDC = itemStoreDC;
                m_shipDataList = new List<DataSectionGuildStaticFlagShipInfo>();
                return true;
            }

            /// <summary>
            /// Skips null entries. With includeDeleted false, a deleted entry in the slot does not
            /// end the scan: if entries A (slot 2, deleted) and B (slot 2, live) are in that order,
            /// looking up slot 2 returns B, and with includeDeleted true it returns A.
            /// </summary>
            public IStaticFlagShipDataContainer GetShipDataContainer(int index, bool includeDeleted = false)
            {
                IL.DelegateBridge bridge = __Hotfix_GetShipDataContainer_0;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp3511(this, index, includeDeleted);
                }
                foreach (var item in m_shipDataList)
                {
                    if (item == null)
                        continue;
                    if (item.GetShipHangarIndex() == index)
                    {
                        if (includeDeleted || !item.IsDeleted())
                        {
                            return item;
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// Same rules as the slot lookup, matched on the ship's instance id instead; returns
            /// null when nothing fits.
            /// </summary>
            public IStaticFlagShipDataContainer GetShipDataContainer(ulong shipInstanceId, bool includeDeleted = false)
            {
                IL.DelegateBridge bridge = __Hotfix_GetShipDataContainer_1;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp3512(this, shipInstanceId, includeDeleted);
                }
                foreach (var item in m_shipDataList)
                {
                    if (item == null)
                        continue;
                    if (item.m_shipInfo.m_instanceId == shipInstanceId)
                    {
                        if (includeDeleted || !item.IsDeleted())
                        {
                            return item;
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// Places a ship from the guild store into hangar slot hangarIndex and returns its
            /// section. An entry already holding that slot is reused, otherwise a new one is
            /// appended; in both cases the section gets a freshly built record.
            /// </summary>
            public IStaticFlagShipDataContainer SetShip(int storeItemIndex, ConfigDataSpaceShipInfo confInfo, 
                int hangarIndex, DateTime currTime)
            {
                IL.DelegateBridge bridge = __Hotfix_SetShip;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp3513(this, storeItemIndex, confInfo, hangarIndex, currTime);
                }
                // UnityEngine.Debug.Assert only reports a failed condition; execution continues,
                // so a null itemInfo fails at the instance id read further down.
                Debug.Assert(confInfo.RelativeFlagShipDataId != 0);
                GuildStoreItemInfo itemInfo = m_itemStoreDC.GetGuildStoreItemInfoByIndex(storeItemIndex);
                Debug.Assert(itemInfo != null);

                // Takes the first entry with this slot index, deleted or not; unlike the lookups,
                // this loop does not skip null entries.
                DataSectionGuildStaticFlagShipInfo flagShipDS = null;
                foreach (var item in m_shipDataList)
                {
                    if(item.GetShipHangarIndex()==hangarIndex)
                    {
                        flagShipDS = item;
                        break;
  
                    }
                }

                // Reusing an entry keeps one section per slot across repeated place and remove
                // cycles; the assert expects UnsetShip to have marked the old ship deleted first.
                if(flagShipDS==null)
                {
                    flagShipDS = new DataSectionGuildStaticFlagShipInfo();
                    m_shipDataList.Add(flagShipDS);

                }
                else
                {
                    Debug.Assert(flagShipDS.IsDeleted());
                }

                // The new ship starts at full armor and shield from config, with zero fuel, in the
                // hangar state, not destroyed, with an empty name, and in the hangar's own solar
                // system.
                GuildStaticFlagShipInstanceInfo shipInfo = new GuildStaticFlagShipInstanceInfo();
                shipInfo.m_storeItemIndex = storeItemIndex;
                shipInfo.m_isDeleted = false;
                shipInfo.m_unpackTime =currTime;
                shipInfo.m_instanceId = itemInfo.m_itemInfo.m_instanceId;
                shipInfo.m_shipConfId = confInfo.ID;
                shipInfo.m_armorCurr = (uint)confInfo.ArmorMax;
                shipInfo.m_shieldCurr = (uint)confInfo.ShieldMax;
                shipInfo.m_currFuel = 0;
                shipInfo.m_isDestroyed = false;
                shipInfo.m_shipState = ShipState.InHangar;
                shipInfo.m_solarSystemId = m_shipHangarBasicInfo.m_solarSystemId;
                shipInfo.m_shipHangarIndex = hangarIndex;
                shipInfo.m_shipName = string.Empty;

                // One slot entry per low slot in the config, each -1; for a LowSlotCount of 3 the
                // list gains -1, -1, -1.
                for (int i = 0; i < confInfo.LowSlotCount; i++)
                {
                    shipInfo.m_moduleSlotList.Add(-1);
                }

                // The record is attached through the ship section's Initialize together with the
                // store container; the same section object is returned.
                flagShipDS.Initialize(shipInfo, m_itemStoreDC);

                return flagShipDS;
            }

            /// <summary>
            /// Removes the live ship from the slot without deleting its entry from the list: the
            /// entry is marked deleted, its store index becomes -1 and its unpack time
            /// DateTime.MinValue. Deleted entries are passed over, and only the first live match is
            /// changed.
            /// </summary>
            public void UnsetShip(int hangarIndex)
            {
                IL.DelegateBridge bridge = __Hotfix_UnsetShip;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp31(this, hangarIndex);
                    return;
                }
                foreach (var item in m_shipDataList)
                {
                    if(item==null)
                        continue;
                    if( item.GetShipHangarIndex()==hangarIndex)
                    {
                        if(!item.IsDeleted())
                        {
                            item.m_shipInfo.m_isDeleted = true;
                            item.m_shipInfo.m_storeItemIndex = -1;
                            item.m_shipInfo.m_unpackTime = DateTime.MinValue;
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// This setter and the four after it each write one field of the basic info record held
            /// in m_shipHangarBasicInfo, which must already be set through
            /// UpdateGuildFlagShipHangarBasicInfo.
            /// </summary>
            public void SetShipHangarDestroyed(bool isDestroyed)
            {
                IL.DelegateBridge bridge = __Hotfix_SetShipHangarDestroyed;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp18(this, isDestroyed);
                    return;
                }
                m_shipHangarBasicInfo.m_isDestroyed = isDestroyed;
            }

            public void SetShipHangarRecycled(bool isRecycled)
            {
                IL.DelegateBridge bridge = __Hotfix_SetShipHangarRecycled;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp18(this, isRecycled);
                    return;
                }
                m_shipHangarBasicInfo.m_isRecycled = isRecycled;
            }

            public void UpdateShipHangarBuildingLevel(int level)
            {
                IL.DelegateBridge bridge = __Hotfix_UpdateShipHangarBuildingLevel;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp31(this, level);
                    return;
                }
                m_shipHangarBasicInfo.m_buildingLevel = level;
            }

            public void UpdateShipHangarInstanceId(ulong instanceId)
            {
                IL.DelegateBridge bridge = __Hotfix_UpdateShipHangarInstanceId;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp311(this, instanceId);
                    return;
                }
                m_shipHangarBasicInfo.m_buildingInstanceId = instanceId;
            }

            public void UpdateShipHangarDeployedTime(DateTime time)
            {
                IL.DelegateBridge bridge = __Hotfix_UpdateShipHangarDeployedTime;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp94(this, time);
                    return;
                }
                m_shipHangarBasicInfo.m_deployedTime = time;
            }

            public GuildFlagShipHangarBasicInfo GetReadOnlyBasicInfo()
            {
                IL.DelegateBridge bridge = __Hotfix_GetReadOnlyBasicInfo;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp1699(this);
                }
                return m_shipHangarBasicInfo;
            }

            public int GetBasicInfoVersion()
            {
                IL.DelegateBridge bridge = __Hotfix_GetBasicInfoVersion;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp69(this);
                }
                return m_basicInfoVersion;
            }

            public int GetShipHangarSlotListVersion()
            {
                IL.DelegateBridge bridge = __Hotfix_GetShipHangarSlotListVersion;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp69(this);
                }
                return m_shipHangarSlotListVersion;
            }

            /// <summary>
            /// Builds a new list on each call, holding the same section objects, including deleted
            /// entries.
            /// </summary>
            public List<IStaticFlagShipDataContainer> GetFlagShipDCList()
            {
                IL.DelegateBridge bridge = __Hotfix_GetFlagShipDCList;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp3514(this);
                }
                List<IStaticFlagShipDataContainer> res = new List<IStaticFlagShipDataContainer>();
                foreach (var item in m_shipDataList)
                {
                    res.Add(item);
                }
                return res;
            }

            public void UpdateGuildFlagShipHangarBasicInfo(GuildFlagShipHangarBasicInfo basicInfo)
            {
                IL.DelegateBridge bridge = __Hotfix_UpdateGuildFlagShipHangarBasicInfo;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, basicInfo);
                    return;
                }
                m_shipHangarBasicInfo = basicInfo;
            }

            /// <summary>
            /// Discards all current ship sections and builds one new section per record, in the
            /// order given, so earlier section objects handed out by lookups are no longer in this
            /// hangar.
            /// </summary>
            public void UpdateGuildFlagShipHangarShipList(List<GuildStaticFlagShipInstanceInfo> shipListInfo)
            {
                IL.DelegateBridge bridge = __Hotfix_UpdateGuildFlagShipHangarShipList;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, shipListInfo);
                    return;
                }
                m_shipDataList.Clear();
                foreach (var info in shipListInfo)
                {
                    DataSectionGuildStaticFlagShipInfo shipDS = new DataSectionGuildStaticFlagShipInfo();
                    // Each record is passed both to Initialize and to UpdateFlagShipInstanceInfo;
                    // the second call sets m_shipInfo to info as the last step.
                    shipDS.Initialize(info, m_itemStoreDC);
                    shipDS.UpdateFlagShipInstanceInfo(info);
                    m_shipDataList.Add(shipDS);
                }
            }

            /// <summary>
            /// Versions are stored as given, with no comparison against the current value.
            /// </summary>
            public void SetBasicInfoVersion(int version)
            {
                IL.DelegateBridge bridge = __Hotfix_SetBasicInfoVersion;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp31(this, version);
                    return;
                }
                m_basicInfoVersion = version;
            }

            public void SetShipListVersion(int version)
            {
                IL.DelegateBridge bridge = __Hotfix_SetShipListVersion;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp31(this, version);
                    return;
                }
                m_shipHangarSlotListVersion = version;
            }
        }

        /// <summary>
        /// The guild's collection of flagship hangars, each a DataSectionGuildFlagShipHangarInfo
        /// that shares this object's item store container.
        /// </summary>
        [Serializable]
        public class DataSectionGuildFlagShipHangarListInfo : IGuildFlagShipHangarListDataContainerClient
        {
            /// <summary>
            /// Created only by Initialize; the constructor leaves it null.
            /// </summary>
            List<DataSectionGuildFlagShipHangarInfo> m_shipHangarList;

            IGuildItemStoreDataContainer m_itemStoreDC;

            private static IL.DelegateBridge _c__Hotfix_ctor;
            private static IL.DelegateBridge __Hotfix_Initialize;
            private static IL.DelegateBridge __Hotfix_AddNewFlagShipHangarInfo;
            private static IL.DelegateBridge __Hotfix_GetFlagShipHangarDSByInsId;
            private static IL.DelegateBridge __Hotfix_GetFlagShipHangarDSBySolarSystemId;
            private static IL.DelegateBridge __Hotfix_GetAllFlagShipHangarDS;
            private static IL.DelegateBridge __Hotfix_AddGuildFlagShipHangarInfo;

            public DataSectionGuildFlagShipHangarListInfo()
            {
                IL.DelegateBridge bridge = _c__Hotfix_ctor;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp1(this);
                }
            }

            public bool Initialize(IGuildItemStoreDataContainer itemStoreDC)
            {
                IL.DelegateBridge bridge = __Hotfix_Initialize;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp16(this, itemStoreDC);
                }
                m_itemStoreDC = itemStoreDC;
                m_shipHangarList = new List<DataSectionGuildFlagShipHangarInfo>();
                return true;
            }

            /// <summary>
            /// Adds a hangar with basic info only: it has no ships and both versions stay 0. No
            /// check is made for an existing hangar with the same building id, so a duplicate is
            /// appended and lookups keep returning the earlier one.
            /// </summary>
            public bool AddNewFlagShipHangarInfo(GuildFlagShipHangarBasicInfo basicInfo)
            {
                IL.DelegateBridge bridge = __Hotfix_AddNewFlagShipHangarInfo;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp16(this, basicInfo);
                }
                DataSectionGuildFlagShipHangarInfo flagShipHangarDS 
                    = new DataSectionGuildFlagShipHangarInfo();

                // Initialize returns false only through its bridge; on false nothing is added to
                // the list.
                if (!flagShipHangarDS.Initialize(m_itemStoreDC))
                {
                    return false;
                }
                flagShipHangarDS.UpdateGuildFlagShipHangarBasicInfo(basicInfo);
                m_shipHangarList.Add(flagShipHangarDS);
                return true;
            }

            /// <summary>
            /// Returns the first hangar whose basic info has this building instance id, or null;
            /// every hangar must have basic info set, since it is read without a null check.
            /// </summary>
            public IGuildFlagShipHangarDataContainer GetFlagShipHangarDSByInsId(ulong instanceId)
            {
                IL.DelegateBridge bridge = __Hotfix_GetFlagShipHangarDSByInsId;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp2305(this, instanceId);
                }
                foreach (var item in m_shipHangarList)
                {
                    if(item.GetReadOnlyBasicInfo().m_buildingInstanceId==instanceId)
                    {
                        return item;
                    }
                }
                return null;
            }

            /// <summary>
            /// Returns the first hangar in this solar system, or null when there is none.
            /// </summary>
            public IGuildFlagShipHangarDataContainer GetFlagShipHangarDSBySolarSystemId(int solarSystemId)
            {
                IL.DelegateBridge bridge = __Hotfix_GetFlagShipHangarDSBySolarSystemId;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp2306(this, solarSystemId);
                }
                foreach (var item in m_shipHangarList)
                {
                    if (item.GetReadOnlyBasicInfo().m_solarSystemId == solarSystemId)
                    {
                        return item;
                    }
                }
                return null;
            }

            /// <summary>
            /// Returns a new list of the same hangar objects in stored order.
            /// </summary>
            public List<IGuildFlagShipHangarDataContainer> GetAllFlagShipHangarDS()
            {
                IL.DelegateBridge bridge = __Hotfix_GetAllFlagShipHangarDS;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp2307(this);
                }
                return m_shipHangarList.ConvertAll(elem => elem as IGuildFlagShipHangarDataContainer);
            }

            /// <summary>
            /// Unlike AddNewFlagShipHangarInfo, this fills a hangar from full detail: basic info,
            /// then the ship list, then both version numbers, and only then appends it.
            /// </summary>
            public bool AddGuildFlagShipHangarInfo(GuildFlagShipHangarDetailInfo info)
            {
                IL.DelegateBridge bridge = __Hotfix_AddGuildFlagShipHangarInfo;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp16(this, info);
                }

                var flagShipHangarDS = new DataSectionGuildFlagShipHangarInfo();
                if (!flagShipHangarDS.Initialize(m_itemStoreDC))
                {
                    return false;
                }
                flagShipHangarDS.UpdateGuildFlagShipHangarBasicInfo(info.m_basicInfo);
                flagShipHangarDS.UpdateGuildFlagShipHangarShipList(info.m_shipList);
                flagShipHangarDS.SetBasicInfoVersion(info.m_basicInfoVersion);
                flagShipHangarDS.SetShipListVersion(info.m_shipListVersion);
                m_shipHangarList.Add(flagShipHangarDS);
                return true;
            }
        }

        /// <summary>
        /// Holds the guild's flagship operation log, with new entries placed before older ones and
        /// the total capped by a config constant.
        /// </summary>
        [Serializable]
        public class GuildFlagShipOptLogDataSection : DataSection, IGuildFlagShipOptLogDataContainerClient
        {
            public List<GuildFlagShipOptLogInfo> m_guildFlagShipOptLogInfos;

            private static IL.DelegateBridge _c__Hotfix_ctor;
            private static IL.DelegateBridge __Hotfix_GetFlagShipOptLogInfoList;
            private static IL.DelegateBridge __Hotfix_UpdateGuildFlagShipOptLogInfoList;

            /// <summary>
            /// The list is created before the bridge check, so it exists even when the constructor
            /// call is passed to the bridge.
            /// </summary>
            public GuildFlagShipOptLogDataSection()
            {
                m_guildFlagShipOptLogInfos = new List<GuildFlagShipOptLogInfo>();
                IL.DelegateBridge bridge = _c__Hotfix_ctor;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp1(this);
                }
            }

            /// <summary>
            /// Returns the stored list itself, so changes by the caller alter this section's log.
            /// </summary>
            public List<GuildFlagShipOptLogInfo> GetFlagShipOptLogInfoList()
            {
                IL.DelegateBridge bridge = __Hotfix_GetFlagShipOptLogInfoList;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp2327(this);
                }
                return m_guildFlagShipOptLogInfos;
            }

            /// <summary>
            /// The logInfos list passed in is modified in place and its entries become the new
            /// contents.
            /// </summary>
            public void UpdateGuildFlagShipOptLogInfoList(List<GuildFlagShipOptLogInfo> logInfos)
            {
                IL.DelegateBridge bridge = __Hotfix_UpdateGuildFlagShipOptLogInfoList;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, logInfos);
                    return;
                }
                // The cap comes from the configurable constant for the flagship operation log list
                // size.
                var maxViewCount = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_GuildFlagShipOptLogListMaxCount).Value;
                // Incoming entries come first and the previously stored ones follow them.
                logInfos.AddRange(m_guildFlagShipOptLogInfos);
                // Trims from the end, so stored entries go first. With a cap of 50, 10 incoming
                // and 45 stored, the merged 55 lose the last 5 stored entries.
                if (logInfos.Count > maxViewCount)
                {
                    logInfos.RemoveRange(maxViewCount, logInfos.Count - maxViewCount);
                }
                // Cleared before copying back, so the stored list holds exactly the merged,
                // trimmed entries.
                m_guildFlagShipOptLogInfos.Clear();
                m_guildFlagShipOptLogInfos.AddRange(logInfos);
            }
        }

        #endregion


        #region FleetInfo

        [Serializable]
        public partial class DataSectionFleetListInfo : DataSection,IFleetListDataContainer
        {
            /// <summary>
            /// A fleet's identity is its position in this list; deleting one shifts the index of
            /// every fleet after it.
            /// </summary>
            protected List<FleetInfo> m_fleetList;

            private static IL.DelegateBridge _c__Hotfix_ctor;
            private static IL.DelegateBridge __Hotfix_GetFleetList;
            private static IL.DelegateBridge __Hotfix_GetFleetByIndex;
            private static IL.DelegateBridge __Hotfix_CreateFleet;
            private static IL.DelegateBridge __Hotfix_DeleteFleet;
            private static IL.DelegateBridge __Hotfix_ModifyFleet;

            /// <summary>
            /// As with the log section, the list is created before the bridge check.
            /// </summary>
            public DataSectionFleetListInfo()
            {
                m_fleetList = new List<FleetInfo>();
                IL.DelegateBridge bridge = _c__Hotfix_ctor;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp1(this);
                }
            }

            /// <summary>
            /// Returns the list itself; changes through it change the stored fleets.
            /// </summary>
            public List<FleetInfo> GetFleetList()
            {
                IL.DelegateBridge bridge = __Hotfix_GetFleetList;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp3516(this);
                }
                return this.m_fleetList;
            }

            /// <summary>
            /// Any index outside 0 to Count - 1, including a negative one, returns null instead of
            /// throwing.
            /// </summary>
            public FleetInfo GetFleetByIndex(int fleetIndex)
            {
                IL.DelegateBridge bridge = __Hotfix_GetFleetByIndex;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp3517(this, fleetIndex);
                }
                if (fleetIndex < m_fleetList.Count && fleetIndex >= 0)
                {
                    return m_fleetList[fleetIndex];
                }
                return null;
            }

            /// <summary>
            /// Appends a fleet with only its name set; its index is the list count before the call.
            /// Duplicate names are accepted.
            /// </summary>
            public void CreateFleet(string name)
            {
                IL.DelegateBridge bridge = __Hotfix_CreateFleet;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, name);
                    return;
                }
                this.m_fleetList.Add(new FleetInfo { m_name = name });
            }

            /// <summary>
            /// Indexes outside the list are ignored without error.
            /// </summary>
            public void DeleteFleet(int fleetIndex)
            {
                IL.DelegateBridge bridge = __Hotfix_DeleteFleet;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp31(this, fleetIndex);
                    return;
                }
                // RemoveAt moves later fleets down one place: deleting index 1 of three fleets
                // makes the former index 2 become index 1.
                if (fleetIndex < m_fleetList.Count && fleetIndex >= 0)
                {
                    this.m_fleetList.RemoveAt(fleetIndex);
                }
            }
        }

        #endregion
    }
}
