/*
 * Keeps client-side copies of a player's data sections: the ship hangar slots, four kinds of
 * signal lists plus scan probe state, space signals grouped by solar system and signal type, and
 * two guild occupation lists. The signal and space signal sections are filled by their Init method
 * from a server notify message, which sets the section version and replaces all contents; the Add,
 * Remove and Update methods then edit those same collections in place. Hangar slots are
 * soft-deleted, so a slot entry stays in the list and is reused when a ship is placed at that
 * index again. Every method and constructor with a static DelegateBridge field first checks it,
 * and when it is set the call goes to the bridge and the local body is skipped.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using ProtoBuf;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext :
        PlayerContextBase,
        ILBPlayerContext,
        ILBPlayerContextClient,
        IPlayerInfoProvider,
        ILBClientCustomDataDCProvider,
        ILBPlayerContextDCProvider,
        ILBPlayerContextLBProvider,
        ILBPlayerContextLBProviderClient,
        ILBPlayerContextDCProviderClient
    {
        #region ShipHangarListDataContainer
        public partial class ShipHangarListDataContainerDefault : IShipHangarListDataContainer
        {
            /// <summary>
            /// Each bridge field, when set, takes over the matching method; the _0 and _1 suffixes
            /// match the int and ulong overloads of GetShipDataContainer.
            /// </summary>
            private static IL.DelegateBridge __Hotfix_GetShipDataContainer_0;
            private static IL.DelegateBridge __Hotfix_GetShipDataContainer_1;
            private static IL.DelegateBridge __Hotfix_GetShipHangarCount;
            private static IL.DelegateBridge __Hotfix_SetShip;
            private static IL.DelegateBridge __Hotfix_UnsetShip;
            /// <summary>
            /// Counts every slot entry in the list, including entries soft-deleted by UnsetShip, so
            /// the result can be higher than the number of ships actually present.
            /// </summary>
            public int GetShipHangarCount()
            {
                if (__Hotfix_GetShipHangarCount != null)
                    return __Hotfix_GetShipHangarCount.__Gen_Delegate_Imp69(this);

                return m_shipDataContainerList.Count;
            }

            public IStaticPlayerShipDataContainer GetShipDataContainer(int index)
            {
                if (__Hotfix_GetShipDataContainer_0 != null)
                    return __Hotfix_GetShipDataContainer_0.__Gen_Delegate_Imp3581(this, index);

                // Searches by hangar slot index, not by list position; a slot whose entry is
                // marked deleted counts as empty and gives null.
                var shipInfo = m_shipDataContainerList.Find(c => c.m_index == index);
                if (shipInfo != null
                    && !shipInfo.m_deleted)
                {
                    return shipInfo;
                }
                return null;
            }

            public IStaticPlayerShipDataContainer GetShipDataContainer(ulong shipInstanceId)
            {
                if (__Hotfix_GetShipDataContainer_1 != null)
                    return __Hotfix_GetShipDataContainer_1.__Gen_Delegate_Imp2451(this, shipInstanceId);

                // The deleted filter sits inside the predicate, so a deleted entry that still
                // holds an old instance id is skipped and a live entry with the same id further on
                // can still be found.
                var shipInfo = m_shipDataContainerList.Find(c => !c.m_deleted && c.m_shipInfo.m_instanceId == shipInstanceId);
                if (shipInfo != null
                    && !shipInfo.m_deleted)
                {
                    return shipInfo;
                }
                return null;
            }

            public IStaticPlayerShipDataContainer SetShip(
                int storeItemIndex,
                ConfigDataSpaceShipInfo confInfo,
                int hangarIndex)
            {
                if (__Hotfix_SetShip != null)
                    return __Hotfix_SetShip.__Gen_Delegate_Imp3582(this, storeItemIndex, confInfo, hangarIndex);

                // The store item at storeItemIndex supplies the ship's instance id below.
                var itemStoreDc = m_playerContextDCProvider.GetItemStoreDC();
                var item = itemStoreDc.GetStoreItemInfoByIndex(storeItemIndex);
                // UnityEngine's Debug.Assert only reports; when the item is null the read of
                // item.m_itemInfo further down throws a NullReferenceException.
                Debug.Assert(item != null);

                // An existing entry for this slot is reused rather than a second one added, which
                // keeps at most one entry per hangar index in the list.
                var shipInfo = m_shipDataContainerList.Find(c => c.m_index == hangarIndex);
                if (shipInfo == null)
                {
                    shipInfo = new DataSectionShipHangarInfo();
                    shipInfo.m_index = hangarIndex;
                    m_shipDataContainerList.Add(shipInfo);
                }
                else
                {
                    // A reused entry is expected to be soft-deleted; whatever the assert reports,
                    // the entry's ship data is replaced with a fresh PlayerShipInstanceInfo so no
                    // slot contents or name from the previous ship remain.
                    Debug.Assert(shipInfo.m_deleted);
                    shipInfo.m_shipInfo = new PlayerShipInstanceInfo();
                }
                shipInfo.m_storeItemIndex = storeItemIndex;
                shipInfo.m_deleted = false;
                // Local wall-clock time; UnsetShip resets this to DateTime.MinValue.
                shipInfo.m_unpackTime = DateTime.Now;

                // The ship shares the instance id of the store item it was unpacked from, which is
                // what GetShipDataContainer(ulong) matches on.
                shipInfo.m_shipInfo.m_instanceId = item.m_itemInfo.m_instanceId;
                shipInfo.m_shipInfo.m_shipConfId = confInfo.ID;
                shipInfo.m_shipInfo.m_shipName = string.Empty;
                shipInfo.m_shipInfo.m_state = ShipState.InHangar;
                // Each equipment slot starts as -1; for example a config with MiddleSlotCount 3
                // and LowSlotCount 2 yields [-1,-1,-1] and [-1,-1].
                for (int i = 0; i < confInfo.MiddleSlotCount; ++i)
                {
                    shipInfo.m_shipInfo.m_middleSlotList.Add(-1);
                }
                for (int i = 0; i < confInfo.LowSlotCount; ++i)
                {
                    shipInfo.m_shipInfo.m_lowSlotList.Add(-1);
                }

                // Called after all fields are filled, so the data container is attached to the
                // player context provider with its final contents.
                shipInfo.InitializeDC(m_playerContextDCProvider);
                return shipInfo;
            }

            public void UnsetShip(int hangarIndex)
            {
                if (__Hotfix_UnsetShip != null)
                {
                    __Hotfix_UnsetShip.__Gen_Delegate_Imp31(this, hangarIndex);
                    return;
                }

                // Unsetting is a soft delete: the entry stays in the list so SetShip can reuse it
                // for the same hangar index.
                var shipInfo = m_shipDataContainerList.Find(c => c.m_index == hangarIndex);
                if (shipInfo != null
                    && !shipInfo.m_deleted)
                {
                    // The store item link is cleared to -1, and the unpack time goes to
                    // DateTime.MinValue.
                    shipInfo.m_deleted = true;
                    shipInfo.m_storeItemIndex = -1;
                    shipInfo.m_unpackTime = DateTime.MinValue;
                }
                else
                {
                    // A missing or already-deleted slot is only reported; nothing in the list
                    // changes.
                    Debug.Assert(false, "hangarIndex can't find in m_shipDataContainerList");
                }
            }
        }
        #endregion ShipHangarListDataContainer

        #region SignalListDataContainer
        [Serializable]
        public partial class DataSectionSignalListInfo : DataSection, ISignalDataContainer
        {
            /// <summary>
            /// One list per signal kind plus the scan probe states; InitSignal replaces all five,
            /// and the getters hand out these list objects themselves, so edits by a caller change
            /// this section directly.
            /// </summary>
            protected List<SignalInfo> m_delegateSignalList;
            protected List<PVPSignalInfo> m_pvpSignalList;
            protected List<SignalInfo> m_manualSignalList;
            protected List<SignalInfo> m_emergencySignalList;
            protected List<ScanProbeInfo> m_scanProbeList;

            #region Hotfix
            /// <summary>
            /// The ctor bridge is checked only after the lists are created, so the lists exist even
            /// when the bridge takes over construction.
            /// </summary>
            static IL.DelegateBridge _c__Hotfix_ctor;
            static IL.DelegateBridge __Hotfix_InitSignal;
            static IL.DelegateBridge __Hotfix_GetDelegateSignalInfoList;
            static IL.DelegateBridge __Hotfix_GetDelegateSignalByInstanceId;
            static IL.DelegateBridge __Hotfix_AddDelegateSignal;
            static IL.DelegateBridge __Hotfix_RemoveDelegateSignal;
            static IL.DelegateBridge __Hotfix_RemoveAllDelegateSignal;
            static IL.DelegateBridge __Hotfix_GetManualSignalInfoList;
            static IL.DelegateBridge __Hotfix_GetManualSignalByInstanceId;
            static IL.DelegateBridge __Hotfix_AddManualSignal;
            static IL.DelegateBridge __Hotfix_RemoveManualSignal;
            static IL.DelegateBridge __Hotfix_RemoveAllManualSignal;
            static IL.DelegateBridge __Hotfix_GetEmergencySignalInfoList;
            static IL.DelegateBridge __Hotfix_GetEmergencySignalByInstanceId;
            static IL.DelegateBridge __Hotfix_AddEmergencySignal;
            static IL.DelegateBridge __Hotfix_RemoveEmergencySignal;
            static IL.DelegateBridge __Hotfix_GetPVPSignalInfoList;
            static IL.DelegateBridge __Hotfix_GetPVPSignalByInstanceId;
            static IL.DelegateBridge __Hotfix_AddPVPSignal;
            static IL.DelegateBridge __Hotfix_RemovePVPSignal;
            static IL.DelegateBridge __Hotfix_RemoveAllPVPSignal;
            static IL.DelegateBridge __Hotfix_GetScanProbeInfoList;
            static IL.DelegateBridge __Hotfix_UpdateScanProbeInfo;
            static IL.DelegateBridge __Hotfix_OnDeserialized;
            #endregion

            public DataSectionSignalListInfo()
            {
                m_delegateSignalList = new List<SignalInfo>();
                m_pvpSignalList = new List<PVPSignalInfo>();
                m_manualSignalList = new List<SignalInfo>();
                m_emergencySignalList = new List<SignalInfo>();
                m_scanProbeList = new List<ScanProbeInfo>();
                
                if (_c__Hotfix_ctor != null)
                {
                    _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
                    return;
                }
            }

            /// <summary>
            /// Must run before the other methods give meaningful data: it sets the section version
            /// from the message and discards every list's previous contents before refilling them.
            /// </summary>
            public void InitSignal(DSSignalInfoNtf msg)
            {
                if (__Hotfix_InitSignal != null)
                {
                    __Hotfix_InitSignal.__Gen_Delegate_Imp5(this, msg);
                    return;
                }

                // The message version is cast down to ushort, so only its low 16 bits are kept.
                SetVersion((ushort)msg.Version);

                m_delegateSignalList.Clear();
                m_pvpSignalList.Clear();
                m_manualSignalList.Clear();

                m_emergencySignalList.Clear();
                m_scanProbeList.Clear();

                // One probe state is created per message entry, in message order;
                // UpdateScanProbeInfo later edits these entries and never adds new ones.
                foreach (var probeInfo in msg.ScanProbeList)
                {
                    // CDStartTime is taken as a tick count and turned into a DateTime by the
                    // DateTime(long) constructor.
                    m_scanProbeList.Add(new ScanProbeInfo
                    {
                        m_type = (ScanProbeType)probeInfo.ScanProbeType,
                        m_currCount = probeInfo.CurrCount,
                        m_cdStartTime = new DateTime(probeInfo.CDStartTime)
                    });
                }

                // Delegate, manual and emergency signals all go through the same
                // Convert2SignalInfo conversion; PVP signals use their own converter below.
                foreach (var signalInfo in msg.DelegateSignalList)
                {
                    m_delegateSignalList.Add(CommonLogicUtil.Convert2SignalInfo(signalInfo));
                }

                foreach (var signalInfo in msg.ManualSignalList)
                {
                    m_manualSignalList.Add(CommonLogicUtil.Convert2SignalInfo(signalInfo));
                }

                foreach (var signalInfo in msg.EmergencySignalList)
                {
                    m_emergencySignalList.Add(CommonLogicUtil.Convert2SignalInfo(signalInfo));
                }

                foreach (var pvpSignal in msg.PVPSignalList)
                {
                    m_pvpSignalList.Add(CommonLogicUtil.Convert2PVPSignalInfo(pvpSignal));
                }
            }

            /// <summary>
            /// Returns the stored list itself, so adding to or removing from the result edits this
            /// section.
            /// </summary>
            public List<SignalInfo> GetDelegateSignalInfoList()
            {
                if (__Hotfix_GetDelegateSignalInfoList != null)
                    return __Hotfix_GetDelegateSignalInfoList.__Gen_Delegate_Imp3583(this);

                return m_delegateSignalList;
            }

            /// <summary>
            /// Linear scan returning the first signal whose instance id matches, or null when none
            /// does.
            /// </summary>
            public SignalInfo GetDelegateSignalByInstanceId(ulong insId)
            {
                if (__Hotfix_GetDelegateSignalByInstanceId != null)
                    return __Hotfix_GetDelegateSignalByInstanceId.__Gen_Delegate_Imp3584(this, insId);

                foreach (var signal in m_delegateSignalList)
                {
                    if (signal.m_instanceId == insId)
                    {
                        return signal;
                    }
                }

                return null;
            }

            /// <summary>
            /// No duplicate check: adding a signal whose instance id is already present leaves two
            /// entries, and lookups and removals by id then only reach the first one.
            /// </summary>
            public void AddDelegateSignal(SignalInfo signalInfo)
            {
                if (__Hotfix_AddDelegateSignal != null)
                {
                    __Hotfix_AddDelegateSignal.__Gen_Delegate_Imp5(this, signalInfo);
                    return;
                }

                m_delegateSignalList.Add(signalInfo);
            }

            /// <summary>
            /// Removes only the first matching signal; an unknown id leaves the list unchanged.
            /// </summary>
            public void RemoveDelegateSignal(ulong insId)
            {
                if (__Hotfix_RemoveDelegateSignal != null)
                {
                    __Hotfix_RemoveDelegateSignal.__Gen_Delegate_Imp311(this, insId);
                    return;
                }

                foreach (var signal in m_delegateSignalList)
                {
                    if (signal.m_instanceId == insId)
                    {
                        m_delegateSignalList.Remove(signal);
                        // Leaving the loop right after Remove keeps the foreach from advancing an
                        // enumerator over a list that has just changed, which would throw.
                        break;
                    }
                }
            }

            /// <summary>
            /// Empties the delegate list but keeps the same list object, so references obtained
            /// from GetDelegateSignalInfoList see it empty.
            /// </summary>
            public void RemoveAllDelegateSignal()
            {
                if (__Hotfix_RemoveAllDelegateSignal != null)
                {
                    __Hotfix_RemoveAllDelegateSignal.__Gen_Delegate_Imp1(this);
                    return;
                }

                if (m_delegateSignalList.Count != 0)
                {
                    m_delegateSignalList.Clear();
                }
            }

            /// <summary>
            /// Same live-list behaviour as the delegate getter, applied to manual signals.
            /// </summary>
            public List<SignalInfo> GetManualSignalInfoList()
            {
                if (__Hotfix_GetManualSignalInfoList != null)
                    return __Hotfix_GetManualSignalInfoList.__Gen_Delegate_Imp3583(this);

                return m_manualSignalList;
            }

            /// <summary>
            /// Returns the first manual signal with the given instance id, or null.
            /// </summary>
            public SignalInfo GetManualSignalByInstanceId(ulong insId)
            {
                if (__Hotfix_GetManualSignalByInstanceId != null)
                    return __Hotfix_GetManualSignalByInstanceId.__Gen_Delegate_Imp3584(this, insId);

                foreach (var signal in m_manualSignalList)
                {
                    if (signal.m_instanceId == insId)
                    {
                        return signal;
                    }
                }

                return null;
            }

            /// <summary>
            /// Appends without checking for an existing entry with the same instance id.
            /// </summary>
            public void AddManualSignal(SignalInfo signalInfo)
            {
                if (__Hotfix_AddManualSignal != null)
                {
                    __Hotfix_AddManualSignal.__Gen_Delegate_Imp5(this, signalInfo);
                    return;
                }

                m_manualSignalList.Add(signalInfo);
            }

            /// <summary>
            /// The break after Remove is required for the same reason as in RemoveDelegateSignal.
            /// </summary>
            public void RemoveManualSignal(ulong insId)
            {
                if (__Hotfix_RemoveManualSignal != null)
                {
                    __Hotfix_RemoveManualSignal.__Gen_Delegate_Imp311(this, insId);
                    return;
                }

                foreach (var signal in m_manualSignalList)
                {
                    if (signal.m_instanceId == insId)
                    {
                        m_manualSignalList.Remove(signal);
                        break;
                    }
                }
            }

            /// <summary>
            /// Empties the list object in place rather than replacing it.
            /// </summary>
            public void RemoveAllManualSignal()
            {
                if (__Hotfix_RemoveAllManualSignal != null)
                {
                    __Hotfix_RemoveAllManualSignal.__Gen_Delegate_Imp1(this);
                    return;
                }

                if (m_manualSignalList.Count != 0)
                {
                    m_manualSignalList.Clear();
                }
            }

            /// <summary>
            /// Emergency signals have add and remove-by-id methods but no remove-all method here;
            /// InitSignal is the only code in this section that clears them all.
            /// </summary>
            public List<SignalInfo> GetEmergencySignalInfoList()
            {
                if (__Hotfix_GetEmergencySignalInfoList != null)
                    return __Hotfix_GetEmergencySignalInfoList.__Gen_Delegate_Imp3583(this);

                return m_emergencySignalList;
            }

            /// <summary>
            /// Returns the first emergency signal matching the instance id, or null.
            /// </summary>
            public SignalInfo GetEmergencySignalByInstanceId(ulong insId)
            {
                if (__Hotfix_GetEmergencySignalByInstanceId != null)
                    return __Hotfix_GetEmergencySignalByInstanceId.__Gen_Delegate_Imp3584(this, insId);

                foreach (var signal in m_emergencySignalList)
                {
                    if (signal.m_instanceId == insId)
                    {
                        return signal;
                    }
                }

                return null;
            }

            public void AddEmergencySignal(SignalInfo signalInfo)
            {
                if (__Hotfix_AddEmergencySignal != null)
                {
                    __Hotfix_AddEmergencySignal.__Gen_Delegate_Imp5(this, signalInfo);
                    return;
                }

                m_emergencySignalList.Add(signalInfo);
            }

            /// <summary>
            /// Removes the first matching emergency signal only; the loop stops immediately after
            /// the list changes.
            /// </summary>
            public void RemoveEmergencySignal(ulong insId)
            {
                if (__Hotfix_RemoveEmergencySignal != null)
                {
                    __Hotfix_RemoveEmergencySignal.__Gen_Delegate_Imp311(this, insId);
                    return;
                }

                foreach (var signal in m_emergencySignalList)
                {
                    if (signal.m_instanceId == insId)
                    {
                        m_emergencySignalList.Remove(signal);
                        break;
                    }
                }
            }

            /// <summary>
            /// PVP signals are kept as PVPSignalInfo and are not part of the three SignalInfo
            /// lists.
            /// </summary>
            public List<PVPSignalInfo> GetPVPSignalInfoList()
            {
                if (__Hotfix_GetPVPSignalInfoList != null)
                    return __Hotfix_GetPVPSignalInfoList.__Gen_Delegate_Imp3586(this);

                return m_pvpSignalList;
            }

            /// <summary>
            /// Returns the first PVP signal with the given instance id, or null.
            /// </summary>
            public PVPSignalInfo GetPVPSignalByInstanceId(ulong insId)
            {
                if (__Hotfix_GetPVPSignalByInstanceId != null)
                    return __Hotfix_GetPVPSignalByInstanceId.__Gen_Delegate_Imp3587(this, insId);

                foreach (var signal in m_pvpSignalList)
                {
                    if (signal.m_instanceId == insId)
                    {
                        return signal;
                    }
                }

                return null;
            }

            /// <summary>
            /// No duplicate check on the instance id before appending.
            /// </summary>
            public void AddPVPSignal(PVPSignalInfo pvpSignal)
            {
                if (__Hotfix_AddPVPSignal != null)
                {
                    __Hotfix_AddPVPSignal.__Gen_Delegate_Imp5(this, pvpSignal);
                    return;
                }

                m_pvpSignalList.Add(pvpSignal);
            }

            /// <summary>
            /// Only the first PVP signal with this id is removed, and the break prevents further
            /// enumeration of the changed list.
            /// </summary>
            public void RemovePVPSignal(ulong insId)
            {
                if (__Hotfix_RemovePVPSignal != null)
                {
                    __Hotfix_RemovePVPSignal.__Gen_Delegate_Imp311(this, insId);
                    return;
                }

                foreach (var pvpSignal in m_pvpSignalList)
                {
                    if (pvpSignal.m_instanceId == insId)
                    {
                        m_pvpSignalList.Remove(pvpSignal);
                        break;
                    }
                }
            }

            /// <summary>
            /// Empties the PVP list object in place.
            /// </summary>
            public void RemoveAllPVPSignal()
            {
                if (__Hotfix_RemoveAllPVPSignal != null)
                {
                    __Hotfix_RemoveAllPVPSignal.__Gen_Delegate_Imp1(this);
                    return;
                }

                if (m_pvpSignalList.Count != 0)
                {
                    m_pvpSignalList.Clear();
                }
            }

            /// <summary>
            /// Returns the stored probe list itself, in the order InitSignal built it.
            /// </summary>
            public List<ScanProbeInfo> GetScanProbeInfoList()
            {
                if (__Hotfix_GetScanProbeInfoList != null)
                    return __Hotfix_GetScanProbeInfoList.__Gen_Delegate_Imp3588(this);

                return m_scanProbeList;
            }

            /// <summary>
            /// Overwrites count and cooldown start of the first probe of the given type; a type not
            /// loaded by InitSignal is ignored and no new entry is created.
            /// </summary>
            public void UpdateScanProbeInfo(ScanProbeType probeType, int currCount, DateTime cdStartTime)
            {
                if (__Hotfix_UpdateScanProbeInfo != null)
                {
                    __Hotfix_UpdateScanProbeInfo.__Gen_Delegate_Imp3589(this, probeType, currCount, cdStartTime);
                    return;
                }

                foreach (var info in m_scanProbeList)
                {
                    if (info.m_type == probeType)
                    {
                        info.m_currCount = currCount;
                        info.m_cdStartTime = cdStartTime;
                        break;
                    }
                }
            }

            /// <summary>
            /// Runs after the serializer has rebuilt the object; deserialized data that carries no
            /// emergency list would otherwise leave that field null and make the emergency methods
            /// throw.
            /// </summary>
            [OnDeserialized]
            private void OnDeserialized(StreamingContext context)
            {
                if (__Hotfix_OnDeserialized != null)
                {
                    __Hotfix_OnDeserialized.__Gen_Delegate_Imp104(this, context);
                    return;
                }

                if (m_emergencySignalList == null)
                {
                    m_emergencySignalList = new List<SignalInfo>();
                }
            }
        }
        #endregion SignalListDataContainer

        #region SpaceSignalDataContainer
        /// <summary>
        /// Space signals are kept per solar system, and within a system per signal type, each type
        /// holding an expiry time and a list of signals.
        /// </summary>
        [Serializable]
        public class DataSectionSpaceSignalInfo : DataSection, ISpaceSignalDataContainer
        {
            /// <summary>
            /// Key is the solar system id; each value also holds that id in m_solarSystemId, and
            /// InitSpaceSignal keeps the two equal.
            /// </summary>
            private Dictionary<int, SolarSystemSpaceSignalInfo> m_sdic;

            #region Hotfix
            /// <summary>
            /// The _0 and _1 bridges belong to the one-result and two-out-parameter overloads of
            /// GetSolarSystemSpaceSignalInfo.
            /// </summary>
            static IL.DelegateBridge _c__Hotfix_ctor;
            static IL.DelegateBridge __Hotfix_InitSpaceSignal;
            static IL.DelegateBridge __Hotfix_GetSolarSystemSpaceSignalInfo_0;
            static IL.DelegateBridge __Hotfix_GetSolarSystemSpaceSignalInfo_1;
            static IL.DelegateBridge __Hotfix_RemoveSolarSystemSpaceSignalResultInfo;
            static IL.DelegateBridge __Hotfix_AddNewSolarSystemSpaceSignalInfo;
            static IL.DelegateBridge __Hotfix_UpdateSignalPreciseness;
            static IL.DelegateBridge __Hotfix_TryClearExpiredSignalAndRecalculateTotalCount;
            static IL.DelegateBridge __Hotfix_RemoveSignalByInstanceId;
            static IL.DelegateBridge __Hotfix_SpaceSignalTotalCount;
            #endregion

            /// <summary>
            /// The dictionary is created before the bridge check, so it exists even when the bridge
            /// takes over construction.
            /// </summary>
            public DataSectionSpaceSignalInfo()
            {
                m_sdic = new Dictionary<int, SolarSystemSpaceSignalInfo>();

                #region Hotfix
                if (_c__Hotfix_ctor != null)
                {
                    _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
                    return;
                }
                #endregion Hotfix
            }

            /// <summary>
            /// The caller supplies now, so expiry during loading is judged against that time rather
            /// than the system clock read later by TryClearExpiredSignalAndRecalculateTotalCount.
            /// </summary>
            public void InitSpaceSignal(DSSpaceSignalInfoNtf msg, DateTime now)
            {
                if (__Hotfix_InitSpaceSignal != null)
                {
                    __Hotfix_InitSpaceSignal.__Gen_Delegate_Imp273(this, msg, now);
                    return;
                }

                SetVersion((ushort)msg.Version);

                // All earlier solar systems are dropped, including any added through
                // AddNewSolarSystemSpaceSignalInfo.
                m_sdic.Clear();

                // A solar system is added even when all of its results have expired, leaving it
                // present with an empty result map.
                foreach (var solarSystemSpaceSignal in msg.SolarSystemSpaceSignalInfoList)
                {
                    var ssssi = new SolarSystemSpaceSignalInfo();
                    ssssi.m_solarSystemId = solarSystemSpaceSignal.SolarSystemId;
                    foreach (var resultInfo in solarSystemSpaceSignal.SpaceSignalResultInfoList)
                    {
                        // ExpiryTime is read as ticks; a result exactly at now is kept, since only
                        // expiry strictly before now is skipped.
                        var expiryTime = new DateTime(resultInfo.ExpiryTime);
                        if (now > expiryTime)
                        {
                            continue;
                        }

                        var ssri = new SpaceSignalResultInfo();
                        ssri.m_type = (SignalType)resultInfo.SignalType;
                        ssri.m_expiryTime = expiryTime;
                        foreach (var signal in resultInfo.SignalInfoList)
                        {
                            ssri.m_infoList.Add(CommonLogicUtil.Convert2SignalInfo(signal));
                        }                    
                        // Dictionary.Add throws if the message repeats a signal type within one
                        // solar system.
                        ssssi.m_spaceSignalResultInfoMap.Add(ssri.m_type, ssri);
                    }

                    // Dictionary.Add throws if the message repeats a solar system id.
                    m_sdic.Add(ssssi.m_solarSystemId, ssssi);
                }
            }

            /// <summary>
            /// TryGetValue leaves the out value at its default when the key is missing, so an
            /// unknown solar system gives null.
            /// </summary>
            public SolarSystemSpaceSignalInfo GetSolarSystemSpaceSignalInfo(int solarSystemId)
            {
                if (__Hotfix_GetSolarSystemSpaceSignalInfo_0 != null)
                    return __Hotfix_GetSolarSystemSpaceSignalInfo_0.__Gen_Delegate_Imp3590(this, solarSystemId);

                SolarSystemSpaceSignalInfo ssssi;
                m_sdic.TryGetValue(solarSystemId, out ssssi);
                return ssssi;
            }

            /// <summary>
            /// Three outcomes: both outs null when the system is unknown, ssssi set and resultInfo
            /// null when the system lacks that signal type, and both set otherwise.
            /// </summary>
            public void GetSolarSystemSpaceSignalInfo(int solarSystemId, SignalType signalType, out SolarSystemSpaceSignalInfo ssssi, out SpaceSignalResultInfo resultInfo)
            {
                if (__Hotfix_GetSolarSystemSpaceSignalInfo_1 != null)
                {
                    __Hotfix_GetSolarSystemSpaceSignalInfo_1.__Gen_Delegate_Imp3591(this, solarSystemId, signalType, out ssssi, out resultInfo);
                    return;
                }

                if (m_sdic.TryGetValue(solarSystemId, out ssssi))
                {
                    ssssi.m_spaceSignalResultInfoMap.TryGetValue(signalType, out resultInfo);
                }
                else
                {
                    resultInfo = null;
                }
            }

            /// <summary>
            /// Acts on the object passed in, which the caller normally gets from
            /// GetSolarSystemSpaceSignalInfo; ssssi must not be null, and removing a type that is
            /// absent does nothing.
            /// </summary>
            public void RemoveSolarSystemSpaceSignalResultInfo(SolarSystemSpaceSignalInfo ssssi, SignalType signalType)
            {
                if (__Hotfix_RemoveSolarSystemSpaceSignalResultInfo != null)
                {
                    __Hotfix_RemoveSolarSystemSpaceSignalResultInfo.__Gen_Delegate_Imp3592(this, ssssi, signalType);
                    return;
                }

                ssssi.m_spaceSignalResultInfoMap.Remove(signalType);
            }

            /// <summary>
            /// The first entry stored for an id is kept and later calls for the same id are
            /// ignored; solarSystemId is used as the key without comparing it to
            /// ssssi.m_solarSystemId.
            /// </summary>
            public void AddNewSolarSystemSpaceSignalInfo(int solarSystemId, SolarSystemSpaceSignalInfo ssssi)
            {
                if (__Hotfix_AddNewSolarSystemSpaceSignalInfo != null)
                {
                    __Hotfix_AddNewSolarSystemSpaceSignalInfo.__Gen_Delegate_Imp99(this, solarSystemId, ssssi);
                    return;
                }

                if (!m_sdic.ContainsKey(solarSystemId))
                {
                    m_sdic.Add(solarSystemId, ssssi);
                }
            }

            /// <summary>
            /// Stops silently when the solar system, the signal type or the instance id is not
            /// found; only a successful write marks the section dirty.
            /// </summary>
            public void UpdateSignalPreciseness(int solarSystemId, SignalType signalType, ulong signalInstanceId, int preciseness)
            {
                if (__Hotfix_UpdateSignalPreciseness != null)
                {
                    __Hotfix_UpdateSignalPreciseness.__Gen_Delegate_Imp3593(this, solarSystemId, signalType, signalInstanceId, preciseness);
                    return;
                }

                SolarSystemSpaceSignalInfo ssssi;
                if (!m_sdic.TryGetValue(solarSystemId, out ssssi))
                {
                    return;
                }

                SpaceSignalResultInfo resultInfo;
                if (!ssssi.m_spaceSignalResultInfoMap.TryGetValue(signalType, out resultInfo))
                {
                    return;
                }

                for (int i = 0; i < resultInfo.m_infoList.Count; ++i)
                {
                    if (resultInfo.m_infoList[i].m_instanceId == signalInstanceId)
                    {
                        // The value is written into index 1 of the signal's m_params, so that list
                        // must already hold at least two entries.
                        resultInfo.m_infoList[i].m_params[1] = preciseness;
                        SetDirty();
                        return;
                    }
                }
            }

            /// <summary>
            /// Pruning runs only once the total signal count reaches 100: a total of 99 is returned
            /// unchanged, while a total of 120 drops every expired result entry and returns the
            /// recount, for example 80.
            /// </summary>
            public int TryClearExpiredSignalAndRecalculateTotalCount()
            {
                if (__Hotfix_TryClearExpiredSignalAndRecalculateTotalCount != null)
                    return __Hotfix_TryClearExpiredSignalAndRecalculateTotalCount.__Gen_Delegate_Imp69(this);

                int count = SpaceSignalTotalCount();
                if (count < 100)
                {
                    return count;
                }

                // Expired entries are collected first and removed after the inner loop, because
                // removing from a dictionary while enumerating it throws; the outer dictionary is
                // never changed, so its enumeration stays valid.
                foreach (var pair1 in m_sdic)
                {
                    List<SignalType> needRemove = new List<SignalType>();

                    foreach (var pair2 in pair1.Value.m_spaceSignalResultInfoMap)
                    {
                        // Expiry is checked per signal-type result, so a whole result with all its
                        // signals is dropped at once; a solar system left with no results stays in
                        // the dictionary.
                        if (pair2.Value.m_expiryTime < DateTime.Now)
                        {
                            needRemove.Add(pair2.Key);
                        }
                    }

                    foreach (var type in needRemove)
                    {
                        pair1.Value.m_spaceSignalResultInfoMap.Remove(type);
                    }
                }

                // Counted again so the return value reflects the removals.
                return SpaceSignalTotalCount();
            }

            /// <summary>
            /// Searches only the given solar system and removes the first signal with the instance
            /// id, whichever signal type holds it; an unknown system or id changes nothing.
            /// </summary>
            public void RemoveSignalByInstanceId(int solarSystemId, ulong insId)
            {
                if (__Hotfix_RemoveSignalByInstanceId != null)
                {
                    __Hotfix_RemoveSignalByInstanceId.__Gen_Delegate_Imp1412(this, solarSystemId, insId);
                    return;
                }

                var ssssi = GetSolarSystemSpaceSignalInfo(solarSystemId);
                if (ssssi == null)
                {
                    return;
                }

                foreach (var typeAndResult in ssssi.m_spaceSignalResultInfoMap)
                {
                    foreach (var signal in typeAndResult.Value.m_infoList)
                    {
                        if (signal.m_instanceId == insId)
                        {
                            typeAndResult.Value.m_infoList.Remove(signal);
                            // Returning straight after Remove ends both loops before the changed
                            // list's enumerator would be advanced, which would throw.
                            return;
                        }
                    }
                }
            }

            /// <summary>
            /// Sums signals across every solar system and signal type; for example two systems
            /// whose results hold 3 and 4 signals give 7, and results with empty lists add nothing.
            /// </summary>
            private int SpaceSignalTotalCount()
            {
                if (__Hotfix_SpaceSignalTotalCount != null)
                    return __Hotfix_SpaceSignalTotalCount.__Gen_Delegate_Imp69(this);

                int cnt = 0;
                foreach (var pair1 in m_sdic)
                {
                    foreach (var pair2 in pair1.Value.m_spaceSignalResultInfoMap)
                    {
                        cnt += pair2.Value.m_infoList.Count;
                    }
                }
                return cnt;
            }
        }
        #endregion SpaceSignalDataContainer

        #region GuildOccupy
        /// <summary>
        /// Holds guild occupation data for the star map as two plain lists with no methods of its
        /// own beyond the constructor.
        /// </summary>
        [Serializable]
        public class StarMapGuildOccupyDataSection : DataSection
        {
            /// <summary>
            /// Both lists are public fields and are read and written directly by other code.
            /// </summary>
            public List<StarMapGuildOccupyStaticInfo> m_guildOccupyStaticInfoList;
            public List<StarMapGuildOccupyDynamicInfo> m_guildOccupyDynamicInfoList;

            #region Hotfix
            static IL.DelegateBridge _c__Hotfix_ctor;
            #endregion
            /// <summary>
            /// Lists are created before the bridge check, so they are never null after
            /// construction, even when the bridge takes over.
            /// </summary>
            public StarMapGuildOccupyDataSection()
            {
                this.m_guildOccupyStaticInfoList = new List<StarMapGuildOccupyStaticInfo>();
                this.m_guildOccupyDynamicInfoList = new List<StarMapGuildOccupyDynamicInfo>();
                #region Hotfix
                if (_c__Hotfix_ctor != null)
                {
                    _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
                    return;
                }
                #endregion Hotfix
            }
        }
        #endregion GuildOccupy
    }
}
