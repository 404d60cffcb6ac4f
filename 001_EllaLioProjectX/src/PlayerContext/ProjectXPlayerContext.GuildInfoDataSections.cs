/*
 * Holds the client-side player state for fleets, function unlock flags and the player's guild
 * (basic info, dynamic info and member list) as separate data sections nested in the player
 * context. Every method first reads a static DelegateBridge slot and, when it is set, passes its
 * arguments there and skips its own body. Otherwise it edits the section's fields directly.
 * Initialisation methods replace whole objects, and later update methods change single fields. The
 * guild basic-info section also keeps two copies of a message version, and comparing them tells
 * the base DataSection flush logic whether that section still has to be written out.
 */
namespace EllaLio.ProjectX.PlayerContext
{
    using EllaLio.ZendaNex.Runtime.PlayerContext;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Common.Client;
    using EllaLio.ProjectX.Protocol;
    using EllaLio.ToolUtil;
    using IL;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        public partial class DataSectionFleetListInfo : DataSection, IFleetListDataContainer
        {
            /// <summary>
            /// Overwrites, position by position, the ship instance ids of one existing fleet with
            /// the given list. For index i the fleet's list must already have a slot, so the
            /// fleet's id list must be at least as long as the input, and any trailing slots beyond
            /// the input count keep their old ids. An index outside 0..Count-1 is ignored without
            /// an error: with 3 fleets, index 2 is copied but index 3 or -1 changes nothing.
            /// </summary>
            public void ModifyFleet(int fleetIndex, List<ulong> shipInstanceIdList)
            {
                // A non-null bridge takes over the whole call and the local body below is not run;
                // the same check opens every method in this file.
                DelegateBridge bridge = __Hotfix_ModifyFleet;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp99(this, fleetIndex, shipInstanceIdList);
                }
                else
                {
                    // Five ids is the expected upper bound per fleet, but the assertion only
                    // reports; execution carries on into the copy either way.
                    Debug.Assert(shipInstanceIdList.Count <= 5);
                    // Both bounds are checked before indexing so a stale or negative fleet index
                    // is silently dropped instead of reaching the list indexer.
                    if ((fleetIndex < this.m_fleetList.Count) && (fleetIndex >= 0))
                    {
                        for (int i = 0; i < shipInstanceIdList.Count; i++)
                        {
                            this.m_fleetList[fleetIndex].m_shipInstanceIdList[i] = shipInstanceIdList[i];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps two bit sets indexed by the integer value of SystemFuncType: one says whether a
        /// function is unlocked, the other holds the bit tied to that function's unlock animation.
        /// InitDataSectionFunctionOpenState must run before any query or setter, because the
        /// constructor leaves both bit sets unassigned and only that method creates them.
        /// </summary>
        [Serializable]
        public class DataSectionFunctionOpenState : DataSection, IFunctionOpenStateDataContainer
        {
            /// <summary>
            /// Unlock flags: bit n belongs to the SystemFuncType whose value is n, filled from the
            /// notification's OpenState.
            /// </summary>
            private BitArrayEx m_functionOpenState;
            /// <summary>
            /// Animation flags with the same indexing, filled from the notification's OpenAnimation
            /// and written by SetFunctionOpenAnimationEnd.
            /// </summary>
            private BitArrayEx m_functionOpenAnimation;
            /// <summary>
            /// Static bridge slots, one per method; each is read at the top of its method and, when
            /// non-null, replaces the method body.
            /// </summary>
            private static DelegateBridge _c__Hotfix_ctor;
            private static DelegateBridge __Hotfix_InitDataSectionFunctionOpenState;
            private static DelegateBridge __Hotfix_IsFunctionOpen;
            private static DelegateBridge __Hotfix_SetFunctionOpenState;
            private static DelegateBridge __Hotfix_IsFunctionOpenAnimationShow;
            private static DelegateBridge __Hotfix_SetFunctionOpenAnimationEnd;

            /// <summary>
            /// Only consults the constructor bridge; the bit sets stay unassigned until the
            /// notification arrives.
            /// </summary>
            public DataSectionFunctionOpenState()
            {
                DelegateBridge bridge = _c__Hotfix_ctor;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp1(this);
                }
            }

            /// <summary>
            /// Rebuilds both bit sets from the server notification and records its version,
            /// replacing any earlier state rather than merging with it.
            /// </summary>
            public void InitDataSectionFunctionOpenState(DSFunctionOpenStateNtf msg)
            {
                DelegateBridge bridge = __Hotfix_InitDataSectionFunctionOpenState;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, msg);
                }
                else
                {
                    // The version is narrowed to ushort, so only the low 16 bits are kept: a
                    // message version of 70000 is stored as 4464.
                    base.SetVersion((ushort) msg.Version);
                    // Each conversion produces a fresh bit set, so earlier local
                    // SetFunctionOpenState changes are discarded on re-initialisation.
                    this.m_functionOpenState = CommonLogicUtil.Convert2BitArrayEx(msg.OpenState);
                    this.m_functionOpenAnimation = CommonLogicUtil.Convert2BitArrayEx(msg.OpenAnimation);
                }
            }

            /// <summary>
            /// Looks up the bit at the function type's integer value; for a type whose value is 7
            /// this returns bit 7 of the unlock flags.
            /// </summary>
            public bool IsFunctionOpen(SystemFuncType systemFuncType)
            {
                DelegateBridge bridge = __Hotfix_IsFunctionOpen;
                return ((bridge == null) ? this.m_functionOpenState.GetValue((int) systemFuncType) : bridge.__Gen_Delegate_Imp2277(this, systemFuncType));
            }

            /// <summary>
            /// Writes one unlock bit and then logs the type, the new value and the whole bit set as
            /// text, so each local change leaves a warning-level trace of the full state.
            /// </summary>
            public void SetFunctionOpenState(SystemFuncType systemFuncType, bool isOpen)
            {
                DelegateBridge bridge = __Hotfix_SetFunctionOpenState;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp2278(this, systemFuncType, isOpen);
                }
                else
                {
                    this.m_functionOpenState.SetValue((int) systemFuncType, isOpen);
                    // The binary string is taken after SetValue, so the logged bit set already
                    // includes this change.
                    string[] args = new string[] { systemFuncType.ToString(), isOpen.ToString(), this.m_functionOpenState.GetBitArrayBinaryStrInfo() };
                    Debug.LogWarning(string.Format("SetFucntionOpenState type= {0} , openState = {1}!, currBitArr = {2}", args));
                }
            }

            /// <summary>
            /// Reads the animation bit for the function type from the same bit set that
            /// SetFunctionOpenAnimationEnd writes.
            /// </summary>
            public bool IsFunctionOpenAnimationShow(SystemFuncType systemFuncType)
            {
                DelegateBridge bridge = __Hotfix_IsFunctionOpenAnimationShow;
                return ((bridge == null) ? this.m_functionOpenAnimation.GetValue((int) systemFuncType) : bridge.__Gen_Delegate_Imp2277(this, systemFuncType));
            }

            /// <summary>
            /// Stores isEndAnimation directly into the animation bit for this type, so a later
            /// IsFunctionOpenAnimationShow for the same type returns exactly this value.
            /// </summary>
            public void SetFunctionOpenAnimationEnd(SystemFuncType systemFuncType, bool isEndAnimation)
            {
                DelegateBridge bridge = __Hotfix_SetFunctionOpenAnimationEnd;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp2278(this, systemFuncType, isEndAnimation);
                }
                else
                {
                    this.m_functionOpenAnimation.SetValue((int) systemFuncType, isEndAnimation);
                }
            }
        }

        /// <summary>
        /// Wraps a single GuildDynamicInfo object. The constructor guarantees a default instance,
        /// and both Init and SetGuildDynamicInfo swap it out wholesale without touching any version
        /// counter.
        /// </summary>
        [Serializable]
        public class GuildDynamicInfoDataSection : DataSection
        {
            /// <summary>
            /// Public and replaced as a whole by Init or SetGuildDynamicInfo; never null after
            /// construction unless a caller passes null.
            /// </summary>
            public GuildDynamicInfo m_dynamicInfo;
            private static DelegateBridge _c__Hotfix_ctor;
            private static DelegateBridge __Hotfix_Init;
            private static DelegateBridge __Hotfix_SetGuildDynamicInfo;

            public GuildDynamicInfoDataSection()
            {
                this.m_dynamicInfo = new GuildDynamicInfo();
                // The default object is created before the bridge is consulted, so a constructor
                // bridge already sees a non-null m_dynamicInfo.
                DelegateBridge bridge = _c__Hotfix_ctor;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp1(this);
                }
            }

            /// <summary>
            /// Replaces the held dynamic info with the one given; nothing is merged from the
            /// previous value.
            /// </summary>
            public void Init(GuildDynamicInfo dynamicInfo)
            {
                DelegateBridge bridge = __Hotfix_Init;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, dynamicInfo);
                }
                else
                {
                    this.m_dynamicInfo = dynamicInfo;
                }
            }

            /// <summary>
            /// Performs the same whole-object replacement as Init, through its own bridge slot.
            /// </summary>
            public void SetGuildDynamicInfo(GuildDynamicInfo dynamicInfo)
            {
                DelegateBridge bridge = __Hotfix_SetGuildDynamicInfo;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, dynamicInfo);
                }
                else
                {
                    this.m_dynamicInfo = dynamicInfo;
                }
            }
        }

        /// <summary>
        /// Holds the guild's basic info plus a guild message version that is tracked against a
        /// persisted copy. Almost every field setter also increments m_basicInfo.m_version, so
        /// readers can tell that the basic info changed. The flush overrides add the message
        /// version to the base class's dirty check, and together they form the cycle
        /// InitWithPersistentVersion, updates, NeedFlushPersistent, then OnFlushed.
        /// </summary>
        [Serializable]
        public class GuildBasicInfoDataSection : DataSection
        {
            /// <summary>
            /// Public basic-info object; the constructor and ClearGuildBasicInfoDataSection each
            /// install a fresh default instance.
            /// </summary>
            public GuildBasicInfo m_basicInfo;
            /// <summary>
            /// The working message version is excluded from serialization, so after loading it is
            /// restored from the persisted copy by InitWithPersistentVersion.
            /// </summary>
            [NonSerialized]
            public uint m_guildMessageVersion;
            /// <summary>
            /// Serialized copy of the message version as of the last flush, compared against
            /// m_guildMessageVersion to decide whether a flush is needed.
            /// </summary>
            public uint m_persistentGuildMessageVersion;
            private static DelegateBridge _c__Hotfix_ctor;
            private static DelegateBridge __Hotfix_InitWithPersistentVersion;
            private static DelegateBridge __Hotfix_NeedFlushPersistent;
            private static DelegateBridge __Hotfix_OnFlushed;
            private static DelegateBridge __Hotfix_ClearPersistentVersion;
            private static DelegateBridge __Hotfix_Init;
            private static DelegateBridge __Hotfix_ClearGuildBasicInfoDataSection;
            private static DelegateBridge __Hotfix_GetBasicInfo;
            private static DelegateBridge __Hotfix_GetGuildId;
            private static DelegateBridge __Hotfix_UpdatePlayerInfoGuildId;
            private static DelegateBridge __Hotfix_UpdateGuildBasicInfo_2;
            private static DelegateBridge __Hotfix_UpdateGuildBattleSetting;
            private static DelegateBridge __Hotfix_UpdateGuildBasicInfo_4;
            private static DelegateBridge __Hotfix_UpdateGuildBasicInfo_3;
            private static DelegateBridge __Hotfix_UpdateGuildBasicInfo_1;
            private static DelegateBridge __Hotfix_UpdateGuildBasicInfo_5;
            private static DelegateBridge __Hotfix_UpdateGuildBasicInfo_0;
            private static DelegateBridge __Hotfix_UpdateGuildLeaderTransferEndTime;
            private static DelegateBridge __Hotfix_UpdateGuildLeader;
            private static DelegateBridge __Hotfix_UpdateName;
            private static DelegateBridge __Hotfix_UpdateCodeName;
            private static DelegateBridge __Hotfix_UpdateGuildLogoInfo;
            private static DelegateBridge __Hotfix_UpdateGuildMessgageVersion;
            private static DelegateBridge __Hotfix_GeteGuildMessgageVersion;

            /// <summary>
            /// Creates a default basic-info object before consulting the constructor bridge, so
            /// GetBasicInfo and GetGuildId have an object to read from the start.
            /// </summary>
            public GuildBasicInfoDataSection()
            {
                this.m_basicInfo = new GuildBasicInfo();
                DelegateBridge bridge = _c__Hotfix_ctor;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp1(this);
                }
            }

            /// <summary>
            /// Lets the base class clear its own persisted version, then zeroes the persisted
            /// message version too. Any non-zero working version will then count as unflushed.
            /// </summary>
            public override void ClearPersistentVersion()
            {
                DelegateBridge bridge = __Hotfix_ClearPersistentVersion;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp1(this);
                }
                else
                {
                    base.ClearPersistentVersion();
                    this.m_persistentGuildMessageVersion = 0;
                }
            }

            /// <summary>
            /// Drops the guild's basic info and the working message version. The persisted message
            /// version is kept, so if it was 6, NeedFlushPersistent now reports true because 0
            /// differs from 6.
            /// </summary>
            public void ClearGuildBasicInfoDataSection()
            {
                DelegateBridge bridge = __Hotfix_ClearGuildBasicInfoDataSection;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp1(this);
                }
                else
                {
                    // A new default object is installed rather than fields being cleared one by
                    // one, so every basic-info field, including m_version, goes back to its
                    // default.
                    this.m_basicInfo = new GuildBasicInfo();
                    this.m_guildMessageVersion = 0;
                }
            }

            /// <summary>
            /// Returns the working message version set by UpdateGuildMessgageVersion or restored by
            /// InitWithPersistentVersion, not the persisted copy.
            /// </summary>
            public uint GeteGuildMessgageVersion()
            {
                DelegateBridge bridge = __Hotfix_GeteGuildMessgageVersion;
                return ((bridge == null) ? this.m_guildMessageVersion : bridge.__Gen_Delegate_Imp1000(this));
            }

            /// <summary>
            /// Returns the currently held basic-info object as stored, with no copy made here.
            /// </summary>
            public GuildBasicInfo GetBasicInfo()
            {
                DelegateBridge bridge = __Hotfix_GetBasicInfo;
                return ((bridge == null) ? this.m_basicInfo : bridge.__Gen_Delegate_Imp1645(this));
            }

            /// <summary>
            /// Reads the guild id from the basic info; after ClearGuildBasicInfoDataSection it is
            /// whatever a default GuildBasicInfo holds.
            /// </summary>
            public uint GetGuildId()
            {
                DelegateBridge bridge = __Hotfix_GetGuildId;
                return ((bridge == null) ? this.m_basicInfo.m_guildId : bridge.__Gen_Delegate_Imp1000(this));
            }

            /// <summary>
            /// Installs the given basic info as is; unlike the field setters it does not increment
            /// m_version.
            /// </summary>
            public void Init(GuildBasicInfo basicInfo)
            {
                DelegateBridge bridge = __Hotfix_Init;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, basicInfo);
                }
                else
                {
                    this.m_basicInfo = basicInfo;
                }
            }

            /// <summary>
            /// After the base class records the persisted version, the working message version is
            /// copied from its persisted copy. The two then start out equal and no flush is
            /// reported for the message version.
            /// </summary>
            public override void InitWithPersistentVersion(ushort version)
            {
                DelegateBridge bridge = __Hotfix_InitWithPersistentVersion;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp102(this, version);
                }
                else
                {
                    base.InitWithPersistentVersion(version);
                    // Without this copy the non-serialized working version would stay at its
                    // default and NeedFlushPersistent would report a difference right after
                    // loading.
                    this.m_guildMessageVersion = this.m_persistentGuildMessageVersion;
                }
            }

            /// <summary>
            /// Dirty if the base section is dirty or the two message versions differ: with
            /// persisted 4 and working 6 this returns true, even when the base reports nothing.
            /// </summary>
            public override bool NeedFlushPersistent()
            {
                DelegateBridge bridge = __Hotfix_NeedFlushPersistent;
                return ((bridge == null) ? (base.NeedFlushPersistent() || (this.m_guildMessageVersion != this.m_persistentGuildMessageVersion)) : bridge.__Gen_Delegate_Imp9(this));
            }

            /// <summary>
            /// Called once a flush has been written: the base clears its own state, then the
            /// persisted message version catches up, so with working 6 it becomes 6 and
            /// NeedFlushPersistent turns false unless the base is still dirty.
            /// </summary>
            public override void OnFlushed()
            {
                DelegateBridge bridge = __Hotfix_OnFlushed;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp1(this);
                }
                else
                {
                    base.OnFlushed();
                    this.m_persistentGuildMessageVersion = this.m_guildMessageVersion;
                }
            }

            /// <summary>
            /// Sets the guild code name and bumps the basic-info version; the same
            /// set-then-increment pattern is used by each UpdateGuildBasicInfo overload and the
            /// other field setters below.
            /// </summary>
            public void UpdateCodeName(string codeName)
            {
                DelegateBridge bridge = __Hotfix_UpdateCodeName;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, codeName);
                }
                else
                {
                    this.m_basicInfo.m_codeName = codeName;
                    this.m_basicInfo.m_version++;
                }
            }

            /// <summary>
            /// Stores the automatic compensation flag and increments m_version by one.
            /// </summary>
            public void UpdateGuildBasicInfo(bool isAutomaticCompensation)
            {
                DelegateBridge bridge = __Hotfix_UpdateGuildBasicInfo_0;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp18(this, isAutomaticCompensation);
                }
                else
                {
                    this.m_basicInfo.m_isAutomaticCompensation = isAutomaticCompensation;
                    this.m_basicInfo.m_version++;
                }
            }

            /// <summary>
            /// Replaces the alliance id, name and logo together so the three never come from
            /// different updates, then increments m_version once for the whole group.
            /// </summary>
            public void UpdateGuildBasicInfo(uint allianceId, string allianceName, AllianceLogoInfo allianceLogo)
            {
                DelegateBridge bridge = __Hotfix_UpdateGuildBasicInfo_5;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp1347(this, allianceId, allianceName, allianceLogo);
                }
                else
                {
                    this.m_basicInfo.m_allianceId = allianceId;
                    this.m_basicInfo.m_allianceName = allianceName;
                    this.m_basicInfo.m_allianceLogo = allianceLogo;
                    this.m_basicInfo.m_version++;
                }
            }

            /// <summary>
            /// Writes manifesto, announcement and wallet announcement as one change with a single
            /// version increment; each is stored as given, including null or empty strings.
            /// </summary>
            public void UpdateGuildBasicInfo(string guildManifesto, string announcement, string walletAnnouncement)
            {
                DelegateBridge bridge = __Hotfix_UpdateGuildBasicInfo_4;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp37(this, guildManifesto, announcement, walletAnnouncement);
                }
                else
                {
                    this.m_basicInfo.m_manifesto = guildManifesto;
                    this.m_basicInfo.m_announcement = announcement;
                    this.m_basicInfo.m_walletAnnouncement = walletAnnouncement;
                    this.m_basicInfo.m_version++;
                }
            }

            /// <summary>
            /// Records the base solar system and base station together, with one version increment.
            /// </summary>
            public void UpdateGuildBasicInfo(int baseSolarSystem, int baseStation)
            {
                DelegateBridge bridge = __Hotfix_UpdateGuildBasicInfo_3;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp210(this, baseSolarSystem, baseStation);
                }
                else
                {
                    this.m_basicInfo.m_baseSolarSystem = baseSolarSystem;
                    this.m_basicInfo.m_baseStation = baseStation;
                    this.m_basicInfo.m_version++;
                }
            }

            /// <summary>
            /// Stores the dismissal end time and increments m_version.
            /// </summary>
            public void UpdateGuildBasicInfo(DateTime dismissEndTime)
            {
                DelegateBridge bridge = __Hotfix_UpdateGuildBasicInfo_1;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp94(this, dismissEndTime);
                }
                else
                {
                    this.m_basicInfo.m_dismissEndTime = dismissEndTime;
                    this.m_basicInfo.m_version++;
                }
            }

            /// <summary>
            /// Sets the language type and the join policy, the latter into m_joinPllicy, with one
            /// version increment.
            /// </summary>
            public void UpdateGuildBasicInfo(GuildAllianceLanguageType languageType, GuildJoinPolicy policy)
            {
                DelegateBridge bridge = __Hotfix_UpdateGuildBasicInfo_2;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp2299(this, languageType, policy);
                }
                else
                {
                    this.m_basicInfo.m_languageType = languageType;
                    this.m_basicInfo.m_joinPllicy = policy;
                    this.m_basicInfo.m_version++;
                }
            }

            /// <summary>
            /// Stores the reinforcement end hour and minute and marks the reinforcement time as
            /// set. The flag is only ever set to true here, so no method in this section clears it
            /// again.
            /// </summary>
            public void UpdateGuildBattleSetting(int reinforcementEndHour, int reinforcementEndMinuts)
            {
                DelegateBridge bridge = __Hotfix_UpdateGuildBattleSetting;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp210(this, reinforcementEndHour, reinforcementEndMinuts);
                }
                else
                {
                    this.m_basicInfo.m_reinforcementEndHour = reinforcementEndHour;
                    this.m_basicInfo.m_reinforcementEndMinuts = reinforcementEndMinuts;
                    // The flag lets readers tell a configured 0:00 end time apart from a default
                    // that was never set.
                    this.m_basicInfo.m_reinforcementTimeHasSetted = true;
                    this.m_basicInfo.m_version++;
                }
            }

            /// <summary>
            /// Replaces the leader's user id and increments m_version.
            /// </summary>
            public void UpdateGuildLeader(string leaderUserId)
            {
                DelegateBridge bridge = __Hotfix_UpdateGuildLeader;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, leaderUserId);
                }
                else
                {
                    this.m_basicInfo.m_guildLeader = leaderUserId;
                    this.m_basicInfo.m_version++;
                }
            }

            /// <summary>
            /// Stores the leader transfer end time and the target user id together, with one
            /// version increment.
            /// </summary>
            public void UpdateGuildLeaderTransferEndTime(DateTime leaderTransferEndTime, string transferTargetUserId)
            {
                DelegateBridge bridge = __Hotfix_UpdateGuildLeaderTransferEndTime;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp2227(this, leaderTransferEndTime, transferTargetUserId);
                }
                else
                {
                    this.m_basicInfo.m_leaderTransferEndTime = leaderTransferEndTime;
                    this.m_basicInfo.m_leaderTransferTargetUserId = transferTargetUserId;
                    this.m_basicInfo.m_version++;
                }
            }

            /// <summary>
            /// Replaces the guild logo and increments m_version.
            /// </summary>
            public void UpdateGuildLogoInfo(GuildLogoInfo logo)
            {
                DelegateBridge bridge = __Hotfix_UpdateGuildLogoInfo;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, logo);
                }
                else
                {
                    this.m_basicInfo.m_logoInfo = logo;
                    this.m_basicInfo.m_version++;
                }
            }

            /// <summary>
            /// Changes only the working message version. m_basicInfo.m_version is not touched, but
            /// any value different from the persisted copy makes NeedFlushPersistent return true.
            /// </summary>
            public void UpdateGuildMessgageVersion(uint version)
            {
                DelegateBridge bridge = __Hotfix_UpdateGuildMessgageVersion;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp186(this, version);
                }
                else
                {
                    this.m_guildMessageVersion = version;
                }
            }

            /// <summary>
            /// Sets the guild name and increments m_version.
            /// </summary>
            public void UpdateName(string name)
            {
                DelegateBridge bridge = __Hotfix_UpdateName;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, name);
                }
                else
                {
                    this.m_basicInfo.m_name = name;
                    this.m_basicInfo.m_version++;
                }
            }

            /// <summary>
            /// Sets the guild id without incrementing m_version, unlike the other field setters in
            /// this section.
            /// </summary>
            public void UpdatePlayerInfoGuildId(uint guildId)
            {
                DelegateBridge bridge = __Hotfix_UpdatePlayerInfoGuildId;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp186(this, guildId);
                }
                else
                {
                    this.m_basicInfo.m_guildId = guildId;
                }
            }
        }

        /// <summary>
        /// Holds the guild member list. Every lookup walks m_members in order and compares
        /// m_basicInfo.m_gameUserId with ordinal string equality. Some update methods stop at the
        /// first match and others keep scanning and update every entry with the same id, so an id
        /// added twice can end up with entries that differ.
        /// </summary>
        [Serializable]
        public class GuildMemberListInfoDataSection : DataSection
        {
            /// <summary>
            /// Public member-list object; besides the members it carries the basic, dynamic and
            /// runtime list versions set by UpdateMemberListVersionInfo.
            /// </summary>
            public GuildMemberListInfo m_memeberListInfo;
            private static DelegateBridge _c__Hotfix_ctor;
            private static DelegateBridge __Hotfix_Init;
            private static DelegateBridge __Hotfix_UpdateMemberRuntimeInfoOnLine;
            private static DelegateBridge __Hotfix_UpdateMemberRuntimeInfoLastOnlineTime;
            private static DelegateBridge __Hotfix_UpdateMemberFleetId;
            private static DelegateBridge __Hotfix_GetMemberListInfo;
            private static DelegateBridge __Hotfix_RemoveMember;
            private static DelegateBridge __Hotfix_AddMember;
            private static DelegateBridge __Hotfix_GetMemberInfo;
            private static DelegateBridge __Hotfix_UpdateMemberBasicInfo;
            private static DelegateBridge __Hotfix_UpdateMemberJobInfo;
            private static DelegateBridge __Hotfix_UpdateMemberDynamicInfo_0;
            private static DelegateBridge __Hotfix_UpdateMemberDynamicInfo_2;
            private static DelegateBridge __Hotfix_UpdateMemberDynamicInfo_1;
            private static DelegateBridge __Hotfix_UpdateMemberDynamicInfoCompensationDonateToday;
            private static DelegateBridge __Hotfix_UpdateMemberRuntimeInfo;
            private static DelegateBridge __Hotfix_UpdateMemberListVersionInfo;

            /// <summary>
            /// A default member list is created before the constructor bridge runs, so the lookups
            /// below have a list to walk.
            /// </summary>
            public GuildMemberListInfoDataSection()
            {
                this.m_memeberListInfo = new GuildMemberListInfo();
                DelegateBridge bridge = _c__Hotfix_ctor;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp1(this);
                }
            }

            /// <summary>
            /// Appends without checking for an existing entry with the same user id; GetMemberInfo
            /// then returns only the first of the duplicates.
            /// </summary>
            public void AddMember(GuildMemberInfo info)
            {
                DelegateBridge bridge = __Hotfix_AddMember;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, info);
                }
                else
                {
                    this.m_memeberListInfo.m_members.Add(info);
                }
            }

            /// <summary>
            /// Linear search that returns the first member whose user id equals gameUserId.
            /// </summary>
            public GuildMemberInfo GetMemberInfo(string gameUserId)
            {
                DelegateBridge bridge = __Hotfix_GetMemberInfo;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp2965(this, gameUserId);
                }
                // The explicit enumerator is disposed by the using block even when the loop exits
                // early through return.
                using (List<GuildMemberInfo>.Enumerator enumerator = this.m_memeberListInfo.m_members.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        GuildMemberInfo current = enumerator.Current;
                        if (current.m_basicInfo.m_gameUserId == gameUserId)
                        {
                            return current;
                        }
                    }
                }
                // Reached when no member matches, including on an empty list; callers get null
                // rather than an exception.
                return null;
            }

            /// <summary>
            /// Returns the held member-list object itself, including its version fields.
            /// </summary>
            public GuildMemberListInfo GetMemberListInfo()
            {
                DelegateBridge bridge = __Hotfix_GetMemberListInfo;
                return ((bridge == null) ? this.m_memeberListInfo : bridge.__Gen_Delegate_Imp1651(this));
            }

            /// <summary>
            /// Replaces the whole member list with the one given, discarding previous members and
            /// versions.
            /// </summary>
            public void Init(GuildMemberListInfo memeberListInfo)
            {
                DelegateBridge bridge = __Hotfix_Init;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, memeberListInfo);
                }
                else
                {
                    this.m_memeberListInfo = memeberListInfo;
                }
            }

            /// <summary>
            /// Removes the first member whose user id matches; if none matches the list is
            /// unchanged. The rejoin end time is not stored by this method.
            /// </summary>
            public void RemoveMember(string gameUserId, DateTime reJoinCDEndTime)
            {
                DelegateBridge bridge = __Hotfix_RemoveMember;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp273(this, gameUserId, reJoinCDEndTime);
                }
                else
                {
                    using (List<GuildMemberInfo>.Enumerator enumerator = this.m_memeberListInfo.m_members.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            GuildMemberInfo current = enumerator.Current;
                            if (current.m_basicInfo.m_gameUserId == gameUserId)
                            {
                                // The list is changed while its enumerator is still open, which is
                                // why the loop must end right away.
                                this.m_memeberListInfo.m_members.Remove(current);
                                // Leaving here prevents another MoveNext on a modified List, which
                                // the standard enumerator rejects with an
                                // InvalidOperationException.
                                break;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Finds members by readOnlyInfo's user id and copies jobs, join time, sequence and
            /// user id from basicInfo into each of them. There is no break, so every entry sharing
            /// that id is updated, and fields not listed, such as m_guildFleetId, are left as they
            /// were.
            /// </summary>
            public void UpdateMemberBasicInfo(GuildMemberInfo readOnlyInfo, GuildMemberBasicInfo basicInfo)
            {
                DelegateBridge bridge = __Hotfix_UpdateMemberBasicInfo;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp26(this, readOnlyInfo, basicInfo);
                }
                else
                {
                    using (List<GuildMemberInfo>.Enumerator enumerator = this.m_memeberListInfo.m_members.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            GuildMemberInfo current = enumerator.Current;
                            if (current.m_basicInfo.m_gameUserId == readOnlyInfo.m_basicInfo.m_gameUserId)
                            {
                                current.m_basicInfo.m_jobs = basicInfo.m_jobs;
                                current.m_basicInfo.m_joinTime = basicInfo.m_joinTime;
                                current.m_basicInfo.m_seq = basicInfo.m_seq;
                                // The user id is overwritten too, so if basicInfo carries a
                                // different id, later lookups must use the new one to find this
                                // member.
                                current.m_basicInfo.m_gameUserId = basicInfo.m_gameUserId;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Copies sequence, total contribution, today's trade-money donation, this week's
            /// contribution and today's compensation donation into every matching member.
            /// m_informationPointCurrWeek is not among them and is set only by the two-argument
            /// overload.
            /// </summary>
            public void UpdateMemberDynamicInfo(GuildMemberInfo readOnlyInfo, GuildMemberDynamicInfo dynamicInfo)
            {
                DelegateBridge bridge = __Hotfix_UpdateMemberDynamicInfo_0;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp26(this, readOnlyInfo, dynamicInfo);
                }
                else
                {
                    using (List<GuildMemberInfo>.Enumerator enumerator = this.m_memeberListInfo.m_members.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            GuildMemberInfo current = enumerator.Current;
                            if (current.m_basicInfo.m_gameUserId == readOnlyInfo.m_basicInfo.m_gameUserId)
                            {
                                current.m_dynamicInfo.m_seq = dynamicInfo.m_seq;
                                current.m_dynamicInfo.m_contribution = dynamicInfo.m_contribution;
                                current.m_dynamicInfo.m_donateTradeMoneyToday = dynamicInfo.m_donateTradeMoneyToday;
                                current.m_dynamicInfo.m_contributionCurrWeek = dynamicInfo.m_contributionCurrWeek;
                                current.m_dynamicInfo.m_compensationDonateToday = dynamicInfo.m_compensationDonateToday;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Sets total contribution, today's donation and this week's contribution on every
            /// matching member and leaves the sequence and compensation donation untouched.
            /// </summary>
            public void UpdateMemberDynamicInfo(GuildMemberInfo readOnlyInfo, long contribute, long donateValue, long contirbuteCurrWeek)
            {
                DelegateBridge bridge = __Hotfix_UpdateMemberDynamicInfo_2;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp3519(this, readOnlyInfo, contribute, donateValue, contirbuteCurrWeek);
                }
                else
                {
                    using (List<GuildMemberInfo>.Enumerator enumerator = this.m_memeberListInfo.m_members.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            GuildMemberInfo current = enumerator.Current;
                            if (current.m_basicInfo.m_gameUserId == readOnlyInfo.m_basicInfo.m_gameUserId)
                            {
                                current.m_dynamicInfo.m_contribution = contribute;
                                current.m_dynamicInfo.m_donateTradeMoneyToday = donateValue;
                                current.m_dynamicInfo.m_contributionCurrWeek = contirbuteCurrWeek;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The only update here that checks readOnlyInfo for null, doing nothing in that case.
            /// It sets this week's information points on the first matching member only, ignoring
            /// later duplicates.
            /// </summary>
            public void UpdateMemberDynamicInfo(GuildMemberInfo readOnlyInfo, long informationPointCurrWeek)
            {
                DelegateBridge bridge = __Hotfix_UpdateMemberDynamicInfo_1;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp264(this, readOnlyInfo, informationPointCurrWeek);
                }
                else if (readOnlyInfo != null)
                {
                    using (List<GuildMemberInfo>.Enumerator enumerator = this.m_memeberListInfo.m_members.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            GuildMemberInfo current = enumerator.Current;
                            if (current.m_basicInfo.m_gameUserId == readOnlyInfo.m_basicInfo.m_gameUserId)
                            {
                                current.m_dynamicInfo.m_informationPointCurrWeek = informationPointCurrWeek;
                                break;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes today's compensation donation on every member whose id matches; the int
            /// argument is stored in the member's dynamic info field as passed.
            /// </summary>
            public void UpdateMemberDynamicInfoCompensationDonateToday(GuildMemberInfo readOnlyInfo, int compensationDonateToday)
            {
                DelegateBridge bridge = __Hotfix_UpdateMemberDynamicInfoCompensationDonateToday;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp101(this, readOnlyInfo, compensationDonateToday);
                }
                else
                {
                    using (List<GuildMemberInfo>.Enumerator enumerator = this.m_memeberListInfo.m_members.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            GuildMemberInfo current = enumerator.Current;
                            if (current.m_basicInfo.m_gameUserId == readOnlyInfo.m_basicInfo.m_gameUserId)
                            {
                                current.m_dynamicInfo.m_compensationDonateToday = compensationDonateToday;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Sets the guild fleet id on every matching member's basic info; the scan does not
            /// stop at the first match.
            /// </summary>
            public void UpdateMemberFleetId(GuildMemberInfo readOnlyInfo, ulong fleetId)
            {
                DelegateBridge bridge = __Hotfix_UpdateMemberFleetId;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp164(this, readOnlyInfo, fleetId);
                }
                else
                {
                    using (List<GuildMemberInfo>.Enumerator enumerator = this.m_memeberListInfo.m_members.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            GuildMemberInfo current = enumerator.Current;
                            if (current.m_basicInfo.m_gameUserId == readOnlyInfo.m_basicInfo.m_gameUserId)
                            {
                                current.m_basicInfo.m_guildFleetId = fleetId;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Adds or removes one job in the matching members' job collection.
            /// </summary>
            public void UpdateMemberJobInfo(GuildMemberInfo readOnlyInfo, GuildJobType job, bool isAppoint)
            {
                DelegateBridge bridge = __Hotfix_UpdateMemberJobInfo;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp3518(this, readOnlyInfo, job, isAppoint);
                }
                else
                {
                    using (List<GuildMemberInfo>.Enumerator enumerator = this.m_memeberListInfo.m_members.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            GuildMemberInfo current = enumerator.Current;
                            if (current.m_basicInfo.m_gameUserId == readOnlyInfo.m_basicInfo.m_gameUserId)
                            {
                                // With isAppoint true the job is added, otherwise it is removed.
                                // Repeated appointments add the job again if the collection
                                // accepts duplicates.
                                if (isAppoint)
                                {
                                    current.m_basicInfo.m_jobs.Add(job);
                                }
                                else
                                {
                                    current.m_basicInfo.m_jobs.Remove(job);
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Stores the three list versions received for the member list. None of the
            /// member-level updates above change these versions themselves.
            /// </summary>
            public void UpdateMemberListVersionInfo(uint basicInfoVersion, uint dynamicVersion, uint runtimeVersion)
            {
                DelegateBridge bridge = __Hotfix_UpdateMemberListVersionInfo;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp2683(this, basicInfoVersion, dynamicVersion, runtimeVersion);
                }
                else
                {
                    // Each version is narrowed to ushort, keeping the low 16 bits: 65536 is stored
                    // as 0 and 70000 as 4464.
                    this.m_memeberListInfo.m_basicVersion = (ushort) basicInfoVersion;
                    this.m_memeberListInfo.m_dynamicVersion = (ushort) dynamicVersion;
                    this.m_memeberListInfo.m_runtimeVersion = (ushort) runtimeVersion;
                }
            }

            /// <summary>
            /// Copies all nine runtime fields from runtimeInfo into every matching member:
            /// sequence, name, level, profession, avatar, located solar system, evaluation score,
            /// last online time and online flag.
            /// </summary>
            public void UpdateMemberRuntimeInfo(GuildMemberInfo readOnlyInfo, GuildMemberRuntimeInfo runtimeInfo)
            {
                DelegateBridge bridge = __Hotfix_UpdateMemberRuntimeInfo;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp26(this, readOnlyInfo, runtimeInfo);
                }
                else
                {
                    using (List<GuildMemberInfo>.Enumerator enumerator = this.m_memeberListInfo.m_members.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            GuildMemberInfo current = enumerator.Current;
                            if (current.m_basicInfo.m_gameUserId == readOnlyInfo.m_basicInfo.m_gameUserId)
                            {
                                current.m_runtimeInfo.m_seq = runtimeInfo.m_seq;
                                current.m_runtimeInfo.m_name = runtimeInfo.m_name;
                                current.m_runtimeInfo.m_level = runtimeInfo.m_level;
                                current.m_runtimeInfo.m_profession = runtimeInfo.m_profession;
                                current.m_runtimeInfo.m_avatarId = runtimeInfo.m_avatarId;
                                current.m_runtimeInfo.m_locateSolorSystem = runtimeInfo.m_locateSolorSystem;
                                current.m_runtimeInfo.m_evaluateScore = runtimeInfo.m_evaluateScore;
                                current.m_runtimeInfo.m_lastOnlineTime = runtimeInfo.m_lastOnlineTime;
                                current.m_runtimeInfo.m_isOnline = runtimeInfo.m_isOnline;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Sets last online time on the first matching member only; it is taken from the
            /// caller's server time, not from the local clock.
            /// </summary>
            public void UpdateMemberRuntimeInfoLastOnlineTime(GuildMemberInfo readOnlyInfo, DateTime serverTime)
            {
                DelegateBridge bridge = __Hotfix_UpdateMemberRuntimeInfoLastOnlineTime;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp273(this, readOnlyInfo, serverTime);
                }
                else
                {
                    using (List<GuildMemberInfo>.Enumerator enumerator = this.m_memeberListInfo.m_members.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            GuildMemberInfo current = enumerator.Current;
                            if (current.m_basicInfo.m_gameUserId == readOnlyInfo.m_basicInfo.m_gameUserId)
                            {
                                current.m_runtimeInfo.m_lastOnlineTime = serverTime;
                                // Stopping at the first match means a duplicate entry with the
                                // same id keeps its old time.
                                break;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Flips the online flag on the first matching member only; other runtime fields,
            /// including last online time, are not touched, so going offline does not update it
            /// here.
            /// </summary>
            public void UpdateMemberRuntimeInfoOnLine(GuildMemberInfo readOnlyInfo, bool isOnline)
            {
                DelegateBridge bridge = __Hotfix_UpdateMemberRuntimeInfoOnLine;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp12(this, readOnlyInfo, isOnline);
                }
                else
                {
                    using (List<GuildMemberInfo>.Enumerator enumerator = this.m_memeberListInfo.m_members.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            GuildMemberInfo current = enumerator.Current;
                            if (current.m_basicInfo.m_gameUserId == readOnlyInfo.m_basicInfo.m_gameUserId)
                            {
                                current.m_runtimeInfo.m_isOnline = isOnline;
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
