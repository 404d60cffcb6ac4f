/*
 * Keeps a player's signals and scan probes as runtime objects that mirror the records held by the
 * signal data container, and answers the checks, lookups and removals asked of them. Signals live
 * in four kind-specific lists (delegate, manual, PVP, emergency) plus m_allSignalDict, which
 * indexes all of them by instance id. Each add or remove here updates the data container, the
 * matching list and the dictionary together. Initialize must run first to capture the player
 * context services, then PostInitialize builds the lists and probes from the container's stored
 * records. Tick then expires invalid signals and recharges probes, while two events tell
 * subscribers when emergency signals are added or removed.
 */
namespace EllaLio.ProjectX.Common
{
    using EllaLio.ConfigData;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Members are protected, so derived logic blocks reach the lists and context directly; such
    /// code must keep each list and m_allSignalDict in step the way the Add and Remove methods here
    /// do.
    /// </summary>
    [Serializable]
    public class LogicBlockSignalBase
    {
        /// <summary>
        /// Optional id source handed to Initialize; it stays null when the caller passes none.
        /// </summary>
        protected Func<ulong> m_instanceIdAllocator;
        protected LogicBlockShipHangarsBase m_lbShipHangars;
        protected LogicBlockCharacterBase m_lbCharacter;
        /// <summary>
        /// Player context set by Initialize; the services below are taken from it at that moment,
        /// and it is asked again later for server time, hired captains, tech and character data.
        /// </summary>
        protected ILBPlayerContext m_playerCtx;
        /// <summary>
        /// Store of the signal and probe records; the runtime lists are built from it in
        /// PostInitialize, and each add or remove here is written back to it.
        /// </summary>
        protected ISignalDataContainer m_signalDC;
        protected List<LBSignalDelegateBase> m_delegateSignalList;
        protected List<LBSignalManualBase> m_manualSignalList;
        protected List<LBPVPSignal> m_pvpSignalList;
        protected List<LBSignalManualBase> m_emergencySignalList;
        /// <summary>
        /// Index of every signal in the four lists, keyed by instance id. Instance ids must be
        /// unique across all kinds, because entries go in with Dictionary.Add, which throws on a
        /// repeated key.
        /// </summary>
        protected Dictionary<ulong, LBSignalBase> m_allSignalDict;
        /// <summary>
        /// One runtime probe per stored ScanProbeInfo record; lookups by type return the first
        /// match.
        /// </summary>
        protected List<LBScanProbe> m_scanProbeList;
        protected System.Random m_rand;

        /// <summary>
        /// Only the collections are created here; the context fields stay null until Initialize, so
        /// other methods must not run before it.
        /// </summary>
        public LogicBlockSignalBase()
        {
            this.m_delegateSignalList = new List<LBSignalDelegateBase>();
            this.m_manualSignalList = new List<LBSignalManualBase>();
            this.m_pvpSignalList = new List<LBPVPSignal>();
            this.m_emergencySignalList = new List<LBSignalManualBase>();
            this.m_allSignalDict = new Dictionary<ulong, LBSignalBase>();
            this.m_scanProbeList = new List<LBScanProbe>();
        }

        /// <summary>
        /// Succeeds only when the id names a manual or emergency signal whose runtime type is
        /// LBSignalManualQuest. A missing id and a signal of another type both give a null quest
        /// and -0x333. No expiry check is made, so an expired signal not yet removed by Tick still
        /// passes.
        /// </summary>
        public bool CheckAcceptQuest4ManualQuestSignal(ulong signalIntstanceId, out LBSignalManualQuest manualQuest, out int errCode)
        {
            errCode = 0;
            manualQuest = this.GetManualSignalByInstanceId(signalIntstanceId) as LBSignalManualQuest;
            if (manualQuest == null)
            {
                errCode = -0x333;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validates sending hired captains on a delegate mission. Checks run in a fixed order, and
        /// the first failure sets errCode and returns false: ids resolve to captains, at least one
        /// captain, the signal exists, the signal is a delegate kind, each captain is free with a
        /// usable ship of an allowed type, and the count fits both limits. On success captainList
        /// holds the captains in input order and signal holds the target.
        /// </summary>
        public bool CheckDelegateMissionStart(ulong signalIntstanceId, List<ulong> captainInstanceId, out List<LBStaticHiredCaptain> captainList, out LBSignalBase signal, out int errCode)
        {
            captainList = new List<LBStaticHiredCaptain>();
            signal = null;
            errCode = 0;
            using (List<ulong>.Enumerator enumerator = captainInstanceId.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    LBStaticHiredCaptain captainByInstanceId;
                    ulong current = enumerator.Current;
                    // An id of zero is skipped rather than rejected, so an input of [0, 12, 0]
                    // yields one captain. A repeated non-zero id adds the same captain twice and
                    // counts twice against the limits.
                    if (current != 0L)
                    {
                        captainByInstanceId = this.m_playerCtx.GetLBHiredCaptainManagement().GetCaptainByInstanceId(current);
                        if (captainByInstanceId == null)
                        {
                            errCode = -0x385;
                            return false;
                        }
                    }
                    else
                    {
                        continue;
                    }
                    captainList.Add(captainByInstanceId);
                }
            }
            // Reached when the input is empty or holds only zeros.
            if (captainList.Count == 0)
            {
                errCode = -0x385;
                return false;
            }
            // GetSignalByInstanceId returns null for a signal that is not valid at the current
            // server time, so an expired id also ends here with -0x385.
            signal = this.GetSignalByInstanceId(signalIntstanceId);
            if (signal == null)
            {
                errCode = -0x385;
                return false;
            }
            if (!signal.IsValid(this.m_playerCtx.GetCurrServerTime()))
            {
                errCode = -0x38f;
                return false;
            }
            SignalType signalType = signal.GetSignalType();
            // Manual, PVP and emergency signals cannot take a delegate mission.
            if (((signalType != SignalType.SignalType_DelegateFight) && (signalType != SignalType.SignalType_DelegateMineral)) && (signalType != SignalType.SignalType_DelegateTransport))
            {
                errCode = -0x388;
                return false;
            }
            LogicBlockHiredCaptainManagementBase lBHiredCaptainManagement = this.m_playerCtx.GetLBHiredCaptainManagement();
            ConfigDataSignalInfo confInfo = signal.GetConfInfo();
            using (List<LBStaticHiredCaptain>.Enumerator enumerator2 = captainList.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    LBStaticHiredCaptain current = enumerator2.Current;
                    // A captain already on a delegate mission or serving as a wingman fails the
                    // whole request rather than being dropped from it.
                    if (current.IsInDelegateMission() || lBHiredCaptainManagement.IsCaptainWingMan(current))
                    {
                        errCode = -0x389;
                        return false;
                    }
                    LBStaticHiredCaptain.ShipInfo currShip = current.GetCurrShip();
                    // The ship must exist, be available, need no repair and carry an NPC captain
                    // ship config; any one of these missing gives -0x38a.
                    if (((currShip == null) || !currShip.m_isAvailable) || (currShip.m_needRepair || (currShip.m_npcCaptainShipConf == null)))
                    {
                        errCode = -0x38a;
                        return false;
                    }
                    ShipType currShipType = current.GetCurrShipType();
                    if (!CommonLogicUtil.IsMatchShipTypeLimitForHiredCaptainShip(confInfo.ShipTypeLimit, currShipType))
                    {
                        errCode = -0x387;
                        return false;
                    }
                }
            }
            // Two limits apply: the player's overall maximum from CalcDelegateMissionShipCountMax
            // and the signal's own ShipCountLimit, where 0 means no per-signal limit. With a
            // per-signal limit of 3, four captains fail with -0x386 even when the overall maximum
            // is 5.
            if (captainList.Count > this.CalcDelegateMissionShipCountMax())
            {
                errCode = -0x386;
                return false;
            }
            if ((confInfo.ShipCountLimit != 0) && (captainList.Count > confInfo.ShipCountLimit))
            {
                errCode = -0x386;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Derives how many ships one delegate mission may take from a configured base and the
        /// player's tech.
        /// </summary>
        public int CalcDelegateMissionShipCountMax()
        {
            int baseShipCountMax = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_DelegateMissionShipCountInit).Value;
            int shipCountCap = 5;
            LogicBlockTechBase lBTech = this.m_playerCtx.GetLBTech();
            // The temporary calculator is borrowed from the tech block and handed back with
            // FreeTempPropertiesCalc4InStation right after the single read, so the two calls stay
            // paired.
            PropertiesCalculaterTiny tiny = lBTech.AllocTempPropertiesCalc4InStation(false);
            int techBonus = (int) tiny.CalcPropertiesById(0x64a, null);
            lBTech.FreeTempPropertiesCalc4InStation();
            // The configured base is raised by the tech property, then capped at shipCountCap. For
            // example, a base of 3 plus a bonus of 4 gives 7, which is capped to 5.
            int shipCountMax = baseShipCountMax + techBonus;
            if (shipCountMax > shipCountCap)
            {
                shipCountMax = shipCountCap;
            }
            return shipCountMax;
        }

        /// <summary>
        /// This method and the next two read a configurable constant on every call; nothing is
        /// cached here.
        /// </summary>
        protected int CalcDelegateSignalCountMax()
        {
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_DelegateSignalScanCountMax).Value;
        }

        public int CalcPVPSignalScanCount()
        {
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_PVPSignalScanCountMax).Value;
        }

        public int CalcPVPSignalScanJumpStep()
        {
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_PVPSignalScanJumpStep).Value;
        }

        /// <summary>
        /// Delegate scans need the character to be with the mother ship (-0x323) and an available
        /// delegate probe (-0x322). The location check runs first, so its code is the one reported
        /// when both fail.
        /// </summary>
        public bool CheckScanDelegateSignal(out int errorCode)
        {
            errorCode = 0;
            if (!this.m_lbCharacter.IsStayWithMotherShip())
            {
                errorCode = -0x323;
                return false;
            }
            if (!this.IsScanProbeAvailable(ScanProbeType.DelegateScanProbe))
            {
                errorCode = -0x322;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Manual scans need only an available manual probe; the character's location is not
        /// checked.
        /// </summary>
        public bool CheckScanManualSignal(out int errorCode)
        {
            errorCode = 0;
            if (!this.IsScanProbeAvailable(ScanProbeType.ManualScanProbe))
            {
                errorCode = -0x324;
                return false;
            }
            return true;
        }

        /// <summary>
        /// PVP scans report the same -0x322 code as the delegate probe check.
        /// </summary>
        public bool CheckScanPVPSignal(out int errorCode)
        {
            errorCode = 0;
            if (!this.IsScanProbeAvailable(ScanProbeType.PVPScanProbe))
            {
                errorCode = -0x322;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Linear search of the emergency list only; returns the first signal with the id, or null,
        /// without an expiry check.
        /// </summary>
        public LBSignalManualBase GetEmergencySignalByInstanceId(ulong insId)
        {
            using (List<LBSignalManualBase>.Enumerator enumerator = this.m_emergencySignalList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    LBSignalManualBase current = enumerator.Current;
                    if (current.GetInstanceId() == insId)
                    {
                        return current;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Compares questId with each emergency signal's config id and returns the first match, or
        /// null.
        /// </summary>
        public LBSignalManualBase GetEmergencySignalByQuestId(int questId)
        {
            using (List<LBSignalManualBase>.Enumerator enumerator = this.m_emergencySignalList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    LBSignalManualBase current = enumerator.Current;
                    if (current.GetConfId() == questId)
                    {
                        return current;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the live list, not a copy; adding or removing through it bypasses
        /// m_allSignalDict and the data container.
        /// </summary>
        public List<LBSignalManualBase> GetEmergencySignalList()
        {
            return this.m_emergencySignalList;
        }

        public List<LBSignalDelegateBase> GetDelegateSignalList()
        {
            return this.m_delegateSignalList;
        }

        /// <summary>
        /// Searches manual signals first, then emergency ones, so both kinds are found by one id.
        /// Unlike GetSignalByInstanceId, it also returns expired signals that Tick has not yet
        /// removed.
        /// </summary>
        public LBSignalManualBase GetManualSignalByInstanceId(ulong insId)
        {
            using (List<LBSignalManualBase>.Enumerator enumerator = this.m_manualSignalList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    LBSignalManualBase current = enumerator.Current;
                    if (current.GetInstanceId() == insId)
                    {
                        return current;
                    }
                }
            }
            using (List<LBSignalManualBase>.Enumerator enumerator2 = this.m_emergencySignalList.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    LBSignalManualBase current = enumerator2.Current;
                    if (current.GetInstanceId() == insId)
                    {
                        return current;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Looks only in the manual list; emergency signals need GetEmergencySignalByQuestId.
        /// </summary>
        public LBSignalManualBase GetManualSignalByQuestId(int questId)
        {
            using (List<LBSignalManualBase>.Enumerator enumerator = this.m_manualSignalList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    LBSignalManualBase current = enumerator.Current;
                    if (current.GetConfId() == questId)
                    {
                        return current;
                    }
                }
            }
            return null;
        }

        public List<LBSignalManualBase> GetManualSignalList()
        {
            return this.m_manualSignalList;
        }

        public List<LBPVPSignal> GetPVPSignalList()
        {
            return this.m_pvpSignalList;
        }

        /// <summary>
        /// Returns the first probe of the given type, or null when the container held no record for
        /// that type.
        /// </summary>
        public LBScanProbe GetScanProbeByType(ScanProbeType probeType)
        {
            using (List<LBScanProbe>.Enumerator enumerator = this.m_scanProbeList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    LBScanProbe current = enumerator.Current;
                    if (current.GetScanProbeType() == probeType)
                    {
                        return current;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Scans the whole dictionary and returns the first config id match. If several signals
        /// share a config id, which one comes back depends on dictionary enumeration order, which
        /// is not defined. Expiry is not checked.
        /// </summary>
        public LBSignalBase GetSignalByConfigId(int id)
        {
            foreach (KeyValuePair<ulong, LBSignalBase> pair in this.m_allSignalDict)
            {
                LBSignalBase signal = pair.Value;
                if (signal.GetConfId() == id)
                {
                    return signal;
                }
            }
            return null;
        }

        /// <summary>
        /// The only lookup here that filters by time: a stored signal whose IsValid fails at the
        /// current server time is treated as missing, and null is returned.
        /// </summary>
        public LBSignalBase GetSignalByInstanceId(ulong insId)
        {
            DateTime currTime = this.m_playerCtx.GetCurrServerTime();
            LBSignalBase item = null;
            if (this.m_allSignalDict.TryGetValue(insId, out item) && item.IsValid(currTime))
            {
                return item;
            }
            return null;
        }

        public Dictionary<ulong, LBSignalBase> GetSignalDict()
        {
            return this.m_allSignalDict;
        }

        /// <summary>
        /// Searches only the PVP list and does not check expiry.
        /// </summary>
        public LBPVPSignal GetPVPSignalByInstanceId(ulong insId)
        {
            using (List<LBPVPSignal>.Enumerator enumerator = this.m_pvpSignalList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    LBPVPSignal current = enumerator.Current;
                    if (current.GetInstanceId() == insId)
                    {
                        return current;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Captures the player context and the services taken from it, but builds no signals. It
        /// must precede PostInitialize, and instanceIdAllocator may be left null.
        /// </summary>
        public bool Initialize(ILBPlayerContext lbPlayerCtx, Func<ulong> instanceIdAllocator = null)
        {
            this.m_playerCtx = lbPlayerCtx;
            this.m_signalDC = lbPlayerCtx.GetSignalDC();
            this.m_lbShipHangars = lbPlayerCtx.GetLBShipHangars();
            this.m_lbCharacter = lbPlayerCtx.GetLBCharacter();
            this.m_rand = lbPlayerCtx.GetRandom();
            this.m_instanceIdAllocator = instanceIdAllocator;
            return true;
        }

        /// <summary>
        /// The probe list is not cleared first, so each call appends one more probe per stored
        /// record.
        /// </summary>
        protected void InitScanProbe()
        {
            List<ScanProbeInfo> scanProbeInfoList = this.m_signalDC.GetScanProbeInfoList();
            foreach (ScanProbeInfo info in scanProbeInfoList)
            {
                this.m_scanProbeList.Add(new LBScanProbe(info, this.m_signalDC));
            }
        }

        /// <summary>
        /// Builds runtime signals from each of the container's four record lists, putting each into
        /// its kind list and into m_allSignalDict. Factory results are cast to the list's element
        /// type, so a record whose created type does not fit throws InvalidCastException. PVP
        /// records are wrapped directly instead of going through the factory.
        /// </summary>
        protected void InitSignals()
        {
            using (List<SignalInfo>.Enumerator enumerator = this.m_signalDC.GetDelegateSignalInfoList().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    LBSignalDelegateBase item = (LBSignalDelegateBase) LBSignalFactory.CreateLBSignal(enumerator.Current);
                    this.m_delegateSignalList.Add(item);
                    this.m_allSignalDict.Add(item.GetInstanceId(), item);
                }
            }
            using (List<SignalInfo>.Enumerator enumerator2 = this.m_signalDC.GetManualSignalInfoList().GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    LBSignalManualBase manualSignal = (LBSignalManualBase) LBSignalFactory.CreateLBSignal(enumerator2.Current);
                    this.m_manualSignalList.Add(manualSignal);
                    this.m_allSignalDict.Add(manualSignal.GetInstanceId(), manualSignal);
                }
            }
            using (List<PVPSignalInfo>.Enumerator enumerator3 = this.m_signalDC.GetPVPSignalInfoList().GetEnumerator())
            {
                while (enumerator3.MoveNext())
                {
                    LBPVPSignal item = new LBPVPSignal(enumerator3.Current);
                    this.m_pvpSignalList.Add(item);
                    this.m_allSignalDict.Add(item.GetInstanceId(), item);
                }
            }
            using (List<SignalInfo>.Enumerator enumerator4 = this.m_signalDC.GetEmergencySignalInfoList().GetEnumerator())
            {
                while (enumerator4.MoveNext())
                {
                    SignalInfo current = enumerator4.Current;
                    LBSignalManualBase emergencySignal = (LBSignalManualBase) LBSignalFactory.CreateLBSignal(current);
                    this.m_emergencySignalList.Add(emergencySignal);
                    this.m_allSignalDict.Add(emergencySignal.GetInstanceId(), emergencySignal);
                    // Loaded emergency signals raise EventOnAddEmergencySignal with the record's
                    // instance id. A handler attached before PostInitialize sees them as
                    // additions; one attached later does not.
                    if (this.EventOnAddEmergencySignal != null)
                    {
                        this.EventOnAddEmergencySignal(current.m_instanceId);
                    }
                }
            }
        }

        /// <summary>
        /// False both when no probe of the type exists and when the probe reports it is
        /// unavailable.
        /// </summary>
        public bool IsScanProbeAvailable(ScanProbeType probeType)
        {
            LBScanProbe scanProbeByType = this.GetScanProbeByType(probeType);
            return ((scanProbeByType != null) && scanProbeByType.IsAvailable());
        }

        /// <summary>
        /// Consumes from the first probe of the type, and does nothing when there is none. It does
        /// not check availability itself, so callers use IsScanProbeAvailable or the CheckScan
        /// methods first.
        /// </summary>
        public void OnScanProbeUsed(ScanProbeType probeType, DateTime currTime)
        {
            using (List<LBScanProbe>.Enumerator enumerator = this.m_scanProbeList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    LBScanProbe current = enumerator.Current;
                    if (current.GetScanProbeType() == probeType)
                    {
                        current.DecreaseScanProbe(currTime);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Runs after Initialize: signals are built first, then probes. Casting failures in
        /// InitSignals propagate as exceptions rather than a false result.
        /// </summary>
        public virtual bool PostInitialize()
        {
            this.InitSignals();
            this.InitScanProbe();
            return true;
        }

        /// <summary>
        /// Searches both the manual and the emergency lists, since a manual-quest signal may sit in
        /// either. A match is removed from the container, its list and the dictionary. The break
        /// right after List.Remove is required, because changing a List during enumeration makes
        /// the next MoveNext throw.
        /// </summary>
        protected void RemoveManualSignalByInstanceId(ulong insId)
        {
            using (List<LBSignalManualBase>.Enumerator enumerator = this.m_manualSignalList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    LBSignalManualBase current = enumerator.Current;
                    if (current.GetInstanceId() == insId)
                    {
                        this.m_signalDC.RemoveManualSignal(insId);
                        this.m_manualSignalList.Remove(current);
                        this.m_allSignalDict.Remove(insId);
                        break;
                    }
                }
            }
            using (List<LBSignalManualBase>.Enumerator enumerator2 = this.m_emergencySignalList.GetEnumerator())
            {
                // The continue goes back to read the next item; the closing break runs once the
                // list is exhausted or right after a match was removed. Only this emergency branch
                // raises EventOnRemoveEmergencySignal.
                while (true)
                {
                    if (enumerator2.MoveNext())
                    {
                        LBSignalManualBase current = enumerator2.Current;
                        if (current.GetInstanceId() != insId)
                        {
                            continue;
                        }
                        this.m_signalDC.RemoveEmergencySignal(insId);
                        this.m_emergencySignalList.Remove(current);
                        this.m_allSignalDict.Remove(insId);
                        if (this.EventOnRemoveEmergencySignal != null)
                        {
                            this.EventOnRemoveEmergencySignal();
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Dispatches on the stored signal's kind. Unknown ids and kinds outside these cases are
        /// ignored, and expired signals still in the dictionary are removed like any other.
        /// </summary>
        public void RemoveSignalByInstanceId(ulong insId)
        {
            LBSignalBase foundSignal;
            if (this.m_allSignalDict.TryGetValue(insId, out foundSignal))
            {
                switch (foundSignal.GetSignalType())
                {
                    case SignalType.SignalType_ManualQuest:
                        // The manual remover also checks the emergency list, so emergency signals
                        // of this kind are reached through it.
                        this.RemoveManualSignalByInstanceId(insId);
                        break;

                    case SignalType.SignalType_DelegateFight:
                    case SignalType.SignalType_DelegateMineral:
                    case SignalType.SignalType_DelegateTransport:
                        this.RemoveDelegateSignalByInstanceId(insId);
                        break;

                    case SignalType.SignalType_PVP2DelegateFight:
                    case SignalType.SignalType_PVP2DelegateMineral:
                    case SignalType.SignalType_PVP2DelegateTransport:
                    case SignalType.SignalType_PVP2ManualScene:
                        this.RemovePVPSignalByInstanceId(insId);
                        break;
                }
            }
        }

        /// <summary>
        /// Removes the first delegate signal with the id from the container, the list and the
        /// dictionary, then stops, since the list changed under the enumerator.
        /// </summary>
        protected void RemoveDelegateSignalByInstanceId(ulong insId)
        {
            using (List<LBSignalDelegateBase>.Enumerator enumerator = this.m_delegateSignalList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    LBSignalDelegateBase current = enumerator.Current;
                    if (current.GetInstanceId() == insId)
                    {
                        this.m_signalDC.RemoveDelegateSignal(insId);
                        this.m_delegateSignalList.Remove(current);
                        this.m_allSignalDict.Remove(insId);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as the delegate remover, applied to PVP signals.
        /// </summary>
        protected void RemovePVPSignalByInstanceId(ulong insId)
        {
            using (List<LBPVPSignal>.Enumerator enumerator = this.m_pvpSignalList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    LBPVPSignal current = enumerator.Current;
                    if (current.GetInstanceId() == insId)
                    {
                        this.m_signalDC.RemovePVPSignal(insId);
                        this.m_pvpSignalList.Remove(current);
                        this.m_allSignalDict.Remove(insId);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Probes recharge before any signals expire; each signal list is then checked in its own
        /// pass with the same currTime.
        /// </summary>
        public void Tick(DateTime currTime)
        {
            this.TickScanProbe(currTime);
            this.TickDelegateSignal(currTime);
            this.TickManualSignal(currTime);
            this.TickPVPSignal(currTime);
            this.TickEmergencySignal(currTime);
        }

        /// <summary>
        /// Removes at most one expired signal per call. After a removal the enumerator is abandoned
        /// because the list changed. For example, three expired delegate signals take three Tick
        /// calls to clear, and GetSignalByInstanceId hides them meanwhile.
        /// </summary>
        protected void TickDelegateSignal(DateTime currTime)
        {
            using (List<LBSignalDelegateBase>.Enumerator enumerator = this.m_delegateSignalList.GetEnumerator())
            {
                while (true)
                {
                    if (enumerator.MoveNext())
                    {
                        LBSignalDelegateBase current = enumerator.Current;
                        if (current.IsValid(currTime))
                        {
                            continue;
                        }
                        this.m_signalDC.RemoveDelegateSignal(current.GetInstanceId());
                        this.m_delegateSignalList.Remove(current);
                        this.m_allSignalDict.Remove(current.GetInstanceId());
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Same one-removal-per-call rule as TickDelegateSignal, and EventOnRemoveEmergencySignal
        /// is raised after the signal leaves the dictionary.
        /// </summary>
        protected void TickEmergencySignal(DateTime currTime)
        {
            using (List<LBSignalManualBase>.Enumerator enumerator = this.m_emergencySignalList.GetEnumerator())
            {
                while (true)
                {
                    if (enumerator.MoveNext())
                    {
                        LBSignalManualBase current = enumerator.Current;
                        if (current.IsValid(currTime))
                        {
                            continue;
                        }
                        this.m_signalDC.RemoveEmergencySignal(current.GetInstanceId());
                        this.m_emergencySignalList.Remove(current);
                        this.m_allSignalDict.Remove(current.GetInstanceId());
                        if (this.EventOnRemoveEmergencySignal != null)
                        {
                            this.EventOnRemoveEmergencySignal();
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Same one-removal-per-call rule as TickDelegateSignal, applied to manual signals.
        /// </summary>
        protected void TickManualSignal(DateTime currTime)
        {
            using (List<LBSignalManualBase>.Enumerator enumerator = this.m_manualSignalList.GetEnumerator())
            {
                while (true)
                {
                    if (enumerator.MoveNext())
                    {
                        LBSignalManualBase current = enumerator.Current;
                        if (current.IsValid(currTime))
                        {
                            continue;
                        }
                        this.m_signalDC.RemoveManualSignal(current.GetInstanceId());
                        this.m_manualSignalList.Remove(current);
                        this.m_allSignalDict.Remove(current.GetInstanceId());
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Same one-removal-per-call rule as TickDelegateSignal, applied to PVP signals.
        /// </summary>
        protected void TickPVPSignal(DateTime currTime)
        {
            using (List<LBPVPSignal>.Enumerator enumerator = this.m_pvpSignalList.GetEnumerator())
            {
                while (true)
                {
                    if (enumerator.MoveNext())
                    {
                        LBPVPSignal current = enumerator.Current;
                        if (current.IsValid(currTime))
                        {
                            continue;
                        }
                        this.m_signalDC.RemovePVPSignal(current.GetInstanceId());
                        this.m_pvpSignalList.Remove(current);
                        this.m_allSignalDict.Remove(current.GetInstanceId());
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Full probes are skipped. For the others, charges are added one at a time while the probe
        /// is not full and its recharge cooldown has ended at currTime. More than one charge can be
        /// added in one call, and the inner loop ends only once IncreaseScanProbeCount leaves the
        /// probe full or its cooldown not yet ended.
        /// </summary>
        protected void TickScanProbe(DateTime currTime)
        {
            using (List<LBScanProbe>.Enumerator enumerator = this.m_scanProbeList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    LBScanProbe current = enumerator.Current;
                    if (current.IsFull())
                    {
                        continue;
                    }
                    while (!current.IsFull() && current.IsRechargeCDEnd(currTime))
                    {
                        current.IncreaseScanProbeCount(1, false);
                        // Logs each added charge with the player's user id and the tick time.
                        CommonLogHelper.LogImp.DebugLog(true, "LogicBlockSignalBase::TickScanProbe gameUserId={0} currTime={1}", new object[] { this.m_playerCtx.GetLBCharacter().GetPlayerUserId(), currTime });
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the whole PVP set: every current PVP signal leaves the container and the
        /// dictionary before each incoming record is added. An empty input therefore clears all PVP
        /// signals.
        /// </summary>
        public void UpdatePVPSignalList(List<PVPSignalInfo> pvpSignalList)
        {
            this.RemoveAllPVPSignal();
            foreach (PVPSignalInfo info in pvpSignalList)
            {
                this.AddPVPSignal(info);
            }
        }

        /// <summary>
        /// Writes the record to the container first, then builds the runtime signal. The factory
        /// result must be a delegate signal, or the cast throws.
        /// </summary>
        public void AddDelegateSignal(SignalInfo info)
        {
            this.m_signalDC.AddDelegateSignal(info);
            LBSignalDelegateBase item = (LBSignalDelegateBase) LBSignalFactory.CreateLBSignal(info);
            this.m_delegateSignalList.Add(item);
            this.m_allSignalDict.Add(item.GetInstanceId(), item);
        }

        /// <summary>
        /// Clears the container's delegate records, then removes each listed id from the dictionary
        /// before emptying the list, so signals of other kinds stay indexed.
        /// </summary>
        public void RemoveAllDelegateSignal()
        {
            this.m_signalDC.RemoveAllDelegateSignal();
            foreach (LBSignalDelegateBase delegateSignal in this.m_delegateSignalList)
            {
                this.m_allSignalDict.Remove(delegateSignal.GetInstanceId());
            }
            this.m_delegateSignalList.Clear();
        }

        /// <summary>
        /// Manual counterpart of AddDelegateSignal. The record is stored first and the factory
        /// result must be a manual signal.
        /// </summary>
        public void AddManualSignal(SignalInfo info)
        {
            this.m_signalDC.AddManualSignal(info);
            LBSignalManualBase item = (LBSignalManualBase) LBSignalFactory.CreateLBSignal(info);
            this.m_manualSignalList.Add(item);
            this.m_allSignalDict.Add(item.GetInstanceId(), item);
        }

        /// <summary>
        /// Clears only manual signals; emergency signals are left in place.
        /// </summary>
        public void RemoveAllManualSignal()
        {
            this.m_signalDC.RemoveAllManualSignal();
            foreach (LBSignalManualBase manualSignal in this.m_manualSignalList)
            {
                this.m_allSignalDict.Remove(manualSignal.GetInstanceId());
            }
            this.m_manualSignalList.Clear();
        }

        /// <summary>
        /// PVP signals are built directly from their record, not through the factory.
        /// </summary>
        protected void AddPVPSignal(PVPSignalInfo info)
        {
            this.m_signalDC.AddPVPSignal(info);
            LBPVPSignal item = new LBPVPSignal(info);
            this.m_pvpSignalList.Add(item);
            this.m_allSignalDict.Add(item.GetInstanceId(), item);
        }

        protected void RemoveAllPVPSignal()
        {
            this.m_signalDC.RemoveAllPVPSignal();
            foreach (LBPVPSignal signal in this.m_pvpSignalList)
            {
                this.m_allSignalDict.Remove(signal.GetInstanceId());
            }
            this.m_pvpSignalList.Clear();
        }

        /// <summary>
        /// Raises EventOnAddEmergencySignal with the record's instance id after the signal is
        /// indexed, so a handler can already look it up by that id.
        /// </summary>
        protected void AddEmergencySignal(SignalInfo info)
        {
            this.m_signalDC.AddEmergencySignal(info);
            LBSignalManualBase item = (LBSignalManualBase) LBSignalFactory.CreateLBSignal(info);
            this.m_emergencySignalList.Add(item);
            this.m_allSignalDict.Add(item.GetInstanceId(), item);
            if (this.EventOnAddEmergencySignal != null)
            {
                this.EventOnAddEmergencySignal(info.m_instanceId);
            }
        }

        /// <summary>
        /// Raised with the instance id for each emergency signal loaded in PostInitialize or added
        /// later.
        /// </summary>
        public event Action<ulong> EventOnAddEmergencySignal;

        /// <summary>
        /// Raised without arguments after an emergency signal is removed, either by expiry in Tick
        /// or explicitly; handlers are not told which id left.
        /// </summary>
        public event Action EventOnRemoveEmergencySignal;
    }
}
