/*
 * Keeps the client's cached view of a guild's fleets in step with incoming updates, and checks
 * fleet operations for the local player before handing them to the guild object. Fleet summaries
 * live in m_guildFleetSimpleInfoList, kept ordered by m_fleetSeqId. Detailed fleet data and its
 * two version numbers live in m_guildDC, and member dynamic lists live in
 * m_guildFleetId2MemberDynamicInfoDict. Mutators update the summaries, the local player's fleet
 * id, m_ownFleetMemberDict and m_guildDC together, and raise events when the local player's fleet
 * or positions change. Each CheckFor method runs local checks in a fixed order, then defers to the
 * matching m_guild check.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public partial class LogicBlockGuildClient : LogicBlockGuildBase
    {
        /// <summary>
        /// Each static bridge field pairs with the public method of the same suffix: when the field
        /// is non-null, that method passes its arguments and out parameters to the bridge, returns
        /// whatever the bridge gives, and skips its own body entirely, so no cache, set or event
        /// below is touched on that path.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_AddGuildFleetMember;
        private static IL.DelegateBridge __Hotfix_AddOrUpdateGuildFleetDetailInfo;
        private static IL.DelegateBridge __Hotfix_CheckForFleetCreating;
        private static IL.DelegateBridge __Hotfix_CheckForFleetDetailInfoReq;
        private static IL.DelegateBridge __Hotfix_CheckForFleetDismiss;
        private static IL.DelegateBridge __Hotfix_CheckForFleetKickOut;
        private static IL.DelegateBridge __Hotfix_CheckForFleetListReq;
        private static IL.DelegateBridge __Hotfix_CheckForFleetMemberJoin;
        private static IL.DelegateBridge __Hotfix_CheckForFleetMemberLeave;
        private static IL.DelegateBridge __Hotfix_CheckForFleetRename;
        private static IL.DelegateBridge __Hotfix_CheckForFleetSetAllowToJoinFleetManual;
        private static IL.DelegateBridge __Hotfix_CheckForFleetSetFormationActive;
        private static IL.DelegateBridge __Hotfix_CheckForFleetSetFormationType;
        private static IL.DelegateBridge __Hotfix_CheckForGuildFleetMemberRetire;
        private static IL.DelegateBridge __Hotfix_CheckForGuildFleetMembersJumping;
        private static IL.DelegateBridge __Hotfix_CheckForGuildFleetMembersUseStargate;
        private static IL.DelegateBridge __Hotfix_CheckForGuildFleetSetCommanderReq;
        private static IL.DelegateBridge __Hotfix_CheckForGuildFleetSetInternalPositions;
        private static IL.DelegateBridge __Hotfix_CheckForGuildFleetTransferPosition;
        private static IL.DelegateBridge __Hotfix_GetGuildFleetDataVersion;
        private static IL.DelegateBridge __Hotfix_GetGuildFleetInfo;
        private static IL.DelegateBridge __Hotfix_GetGuildFleetMemberDynamicInfoList;
        private static IL.DelegateBridge __Hotfix_RefreshGuildFleetMemberList;
        private static IL.DelegateBridge __Hotfix_RemoveFleetMemberPosition;
        private static IL.DelegateBridge __Hotfix_RemoveGuildFleetInfo;
        private static IL.DelegateBridge __Hotfix_RemoveGuildFleetMember;
        private static IL.DelegateBridge __Hotfix_SetFleetCommander;
        private static IL.DelegateBridge __Hotfix_SetGuildFleetAllowToJoinManual;
        private static IL.DelegateBridge __Hotfix_SetGuildFleetFormationActive;
        private static IL.DelegateBridge __Hotfix_SetGuildFleetFormationType;
        private static IL.DelegateBridge __Hotfix_TransferFleetMemberPosition;
        private static IL.DelegateBridge __Hotfix_UpdateGuildFleetListSimpleInfoList;
        private static IL.DelegateBridge __Hotfix_UpdateGuildFleetMemberBasicInfoList;
        private static IL.DelegateBridge __Hotfix_UpdateGuildFleetName;
        private static IL.DelegateBridge __Hotfix_UpdateGuildFleetSimpleInfo;
        /// <summary>
        /// Reads both cached version numbers for a fleet straight from m_guildDC;
        /// AddOrUpdateGuildFleetDetailInfo compares incoming versions against these same values to
        /// decide which parts to reapply.
        /// </summary>
        public void GetGuildFleetDataVersion(ulong fleetId, out uint basicInfoVersion, out uint memberListInfoVersion)
        {
            if (__Hotfix_GetGuildFleetDataVersion != null)
            {
                __Hotfix_GetGuildFleetDataVersion.__Gen_Delegate_Imp3043(this, fleetId, out basicInfoVersion, out memberListInfoVersion);
                return;
            }
            
            m_guildDC.GetGuildFleetDataVersion(fleetId, out basicInfoVersion, out memberListInfoVersion);
        }

        /// <summary>
        /// Returns null while m_guild is unset, even if m_guildDC still holds the fleet;
        /// RemoveGuildFleetInfo relies on this lookup to get the name and sequence id for its
        /// event.
        /// </summary>
        public GuildFleetInfo GetGuildFleetInfo(ulong fleetId)
        {
            if (__Hotfix_GetGuildFleetInfo != null)
                return __Hotfix_GetGuildFleetInfo.__Gen_Delegate_Imp3044(this, fleetId);
                
            if (m_guild == null)
                return null;

            return m_guildDC.GetGuildFleetById(fleetId);
        }

        /// <summary>
        /// Returns the list cached by AddOrUpdateGuildFleetDetailInfo for this fleet, or null when
        /// none is cached, because TryGetValue leaves the out value at its default.
        /// </summary>
        public List<GuildFleetMemberDynamicInfo> GetGuildFleetMemberDynamicInfoList(ulong fleetId)
        {
            if (__Hotfix_GetGuildFleetMemberDynamicInfoList != null)
                return __Hotfix_GetGuildFleetMemberDynamicInfoList.__Gen_Delegate_Imp3045(this, fleetId);
                
            m_guildFleetId2MemberDynamicInfoDict.TryGetValue(fleetId, out var memberList);

            return memberList;
        }

        /// <summary>
        /// Takes ownership of the passed list rather than copying it, so later calls that edit or
        /// sort m_guildFleetSimpleInfoList also change the caller's list.
        /// </summary>
        public void UpdateGuildFleetListSimpleInfoList(List<GuildFleetSimpleInfo> simpleInfoList)
        {
            if (__Hotfix_UpdateGuildFleetListSimpleInfoList != null)
            {
                __Hotfix_UpdateGuildFleetListSimpleInfoList.__Gen_Delegate_Imp5(this, simpleInfoList);
                return;
            }
            
            m_guildFleetSimpleInfoList = simpleInfoList;
            // Orders by ascending sequence id; for example entries with ids 3, 1, 2 end up as 1,
            // 2, 3.
            m_guildFleetSimpleInfoList.Sort((GuildFleetSimpleInfo e1, GuildFleetSimpleInfo e2) =>
            {
                return e1.m_fleetSeqId < e2.m_fleetSeqId ? -1 : 1;
            });
        }

        /// <summary>
        /// Overwrites the fields of the summary whose instance id matches; when no summary matches,
        /// nothing is added and the list is only re-sorted.
        /// </summary>
        public void UpdateGuildFleetSimpleInfo(GuildFleetSimpleInfo simpleInfo)
        {
            if (__Hotfix_UpdateGuildFleetSimpleInfo != null)
            {
                __Hotfix_UpdateGuildFleetSimpleInfo.__Gen_Delegate_Imp5(this, simpleInfo);
                return;
            }
            
            var elem = m_guildFleetSimpleInfoList.Find((GuildFleetSimpleInfo info) =>
            {
                return info.m_fleetInstanceId == simpleInfo.m_fleetInstanceId;
            });

            if (elem != null)
            {
                elem.m_fleetSeqId = simpleInfo.m_fleetSeqId;
                elem.m_fleetMemberCount = simpleInfo.m_fleetMemberCount;
                elem.m_fleetCustomName = simpleInfo.m_fleetCustomName;
                elem.m_fleetCommanderName = simpleInfo.m_fleetCommanderName;
                elem.m_fleetCommanderAvatarId = simpleInfo.m_fleetCommanderAvatarId;
                elem.m_fleetCommanderGameUserId = simpleInfo.m_fleetCommanderGameUserId;
                elem.m_fleetFireControllerGameUserId = simpleInfo.m_fleetFireControllerGameUserId;
                elem.m_fleetNavigatorGameUserId = simpleInfo.m_fleetNavigatorGameUserId;
            }

            // Sorting again is needed because m_fleetSeqId may have just changed, which could move
            // this entry in the ordered list.
            m_guildFleetSimpleInfoList.Sort((GuildFleetSimpleInfo e1, GuildFleetSimpleInfo e2) =>
            {
                return e1.m_fleetSeqId < e2.m_fleetSeqId ? -1 : 1;
            });
        }

        /// <summary>
        /// Writes the formation type only to m_guildDC; the summary list holds no formation data,
        /// so it is left alone.
        /// </summary>
        public void SetGuildFleetFormationType(ulong fleetId, int formationType)
        {
            if (__Hotfix_SetGuildFleetFormationType != null)
            {
                __Hotfix_SetGuildFleetFormationType.__Gen_Delegate_Imp2371(this, fleetId, formationType);
                return;
            }
            
            m_guildDC.UpdateGuildFleetFormation(fleetId, formationType);
        }

        public void SetGuildFleetAllowToJoinManual(ulong fleetId, bool isAllow)
        {
            if (__Hotfix_SetGuildFleetAllowToJoinManual != null)
            {
                __Hotfix_SetGuildFleetAllowToJoinManual.__Gen_Delegate_Imp3046(this, fleetId, isAllow);
                return;
            }
            
            m_guildDC.UpdateGuildFleetAllowToJoinFleetManual(fleetId, isAllow);
        }

        /// <summary>
        /// Stores the flag in m_guildDC first, then notifies listeners only when the fleet is the
        /// local player's own fleet.
        /// </summary>
        public void SetGuildFleetFormationActive(ulong fleetId, bool isActive)
        {
            if (__Hotfix_SetGuildFleetFormationActive != null)
            {
                __Hotfix_SetGuildFleetFormationActive.__Gen_Delegate_Imp3046(this, fleetId, isActive);
                return;
            }
            
            m_guildDC.SetFormationActive(fleetId, isActive);

            if (fleetId == GetGuildFleetId() && FormationActiveChangedEvent != null)
            {
                FormationActiveChangedEvent(isActive);
            }
        }

        /// <summary>
        /// Applies a join to every cache: bumps the summary's count (for example 4 becomes 5),
        /// records the new member in any of the three role slots they hold, updates the local
        /// player's fleet id if they are the joiner, and adds them to m_ownFleetMemberDict when the
        /// fleet is the local player's.
        /// </summary>
        public void AddGuildFleetMember(ulong fleetId, GuildFleetMemberInfo newMember)
        {
            if (__Hotfix_AddGuildFleetMember != null)
            {
                __Hotfix_AddGuildFleetMember.__Gen_Delegate_Imp2237(this, fleetId, newMember);
                return;
            }
            
            foreach (var guildFleetSimpleInfo in m_guildFleetSimpleInfoList)
            {
                if (guildFleetSimpleInfo.m_fleetInstanceId == fleetId)
                {
                    guildFleetSimpleInfo.m_fleetMemberCount++;

                    // One member may hold several positions, so every position is checked and each
                    // matching role slot is overwritten with this member's id; positions other
                    // than the three named ones are ignored.
                    var allPositions = newMember.GetAllFleetPositions();
                    foreach(var pos in allPositions)
                    {
                        if (pos == FleetPosition.FleetPosition_Commander)
                        {
                            guildFleetSimpleInfo.m_fleetCommanderGameUserId = newMember.m_memberGameUserId;
                        }
                        else if (pos == FleetPosition.FleetPosition_FireController)
                        {
                            guildFleetSimpleInfo.m_fleetFireControllerGameUserId = newMember.m_memberGameUserId;
                        }
                        else if (pos == FleetPosition.FleetPosition_Navigator)
                        {
                            guildFleetSimpleInfo.m_fleetNavigatorGameUserId = newMember.m_memberGameUserId;
                        }
                    }
                    // Instance ids are expected to be unique in the summary list, so the search
                    // stops at the first match.
                    break;
                }
            }

            // When the joining member is the local player, their own fleet id is set to this
            // fleet.
            var playerGameUserId = m_playerCtx.GetLBCharacter().GetPlayerUserId();
            if (playerGameUserId == newMember.m_memberGameUserId)
            {
                m_guildPlayerDC.UpdateSelfFleetId(fleetId);
            }

            // A zero fleet id never counts as the player's own fleet, and the user id is added
            // only if not already present, so repeated join messages leave a single entry.
            if (fleetId != 0ul && GetGuildFleetId() == fleetId &&
                !m_ownFleetMemberDict.Contains(newMember.m_memberGameUserId))
            {
                m_ownFleetMemberDict.Add(newMember.m_memberGameUserId);
            }

            // The detailed member record in m_guildDC is added last, after the summary and
            // own-fleet tracking are updated.
            m_guildDC.AddGuildFleetMemberInfo(fleetId, newMember);
        }

        /// <summary>
        /// Mirrors AddGuildFleetMember for a departure: decrements the summary count, clears any
        /// role slot the leaver held, drops them from m_ownFleetMemberDict, resets the local
        /// player's fleet id to zero if they left, then removes the record from m_guildDC.
        /// </summary>
        public void RemoveGuildFleetMember(ulong fleetId, string gameUserId)
        {
            if (__Hotfix_RemoveGuildFleetMember != null)
            {
                __Hotfix_RemoveGuildFleetMember.__Gen_Delegate_Imp2237(this, fleetId, gameUserId);
                return;
            }
            
            foreach (var guildFleetSimpleInfo in m_guildFleetSimpleInfoList)
            {
                if (guildFleetSimpleInfo.m_fleetInstanceId == fleetId)
                {
                    guildFleetSimpleInfo.m_fleetMemberCount--;

                    // The three role checks are independent rather than else-if, because one
                    // member can hold several roles and each slot they occupied has to be cleared
                    // to null.
                    if (guildFleetSimpleInfo.m_fleetCommanderGameUserId == gameUserId)
                    {
                        guildFleetSimpleInfo.m_fleetCommanderGameUserId = null;
                    }

                    if (guildFleetSimpleInfo.m_fleetFireControllerGameUserId == gameUserId)
                    {
                        guildFleetSimpleInfo.m_fleetFireControllerGameUserId = null;
                    }

                    if (guildFleetSimpleInfo.m_fleetNavigatorGameUserId == gameUserId)
                    {
                        guildFleetSimpleInfo.m_fleetNavigatorGameUserId = null;
                    }
                    break;
                }
            }
            
            // Removal from the own-fleet set happens only for the player's own non-zero fleet and
            // only when the id is present.
            if (fleetId != 0ul && GetGuildFleetId() == fleetId &&
                m_ownFleetMemberDict.Contains(gameUserId))
            {
                m_ownFleetMemberDict.Remove(gameUserId);
            }
            
            var playerGameUserId = m_playerCtx.GetLBCharacter().GetPlayerUserId();
            if (playerGameUserId == gameUserId)
            {
                m_guildPlayerDC.UpdateSelfFleetId(0ul);
            }

            m_guildDC.RemoveGuildFleetMemberInfo(fleetId, gameUserId);
        }

        /// <summary>
        /// Inserts a fleet's full data when m_guildDC lacks it, or otherwise reapplies only the
        /// parts whose versions changed; the dynamic member list is replaced on both paths, and the
        /// local player's fleet members are merged into m_ownFleetMemberDict.
        /// </summary>
        public void AddOrUpdateGuildFleetDetailInfo(
            uint basicInfoVersion,
            uint memberInfoVersion,
            GuildFleetInfo fleetInfo,
            List<GuildFleetMemberDynamicInfo> fleetMemberDynamicInfoList)
        {
            if (__Hotfix_AddOrUpdateGuildFleetDetailInfo != null)
            {
                __Hotfix_AddOrUpdateGuildFleetDetailInfo.__Gen_Delegate_Imp2686(this, basicInfoVersion, memberInfoVersion, fleetInfo, fleetMemberDynamicInfoList);
                return;
            }
            
            var gfi = m_guildDC.GetGuildFleetById(fleetInfo.m_fleetInstanceId);
            // New fleet: the info, both versions and the dynamic list are stored as given, with no
            // version comparison.
            if (gfi == null)
            {
                m_guildDC.AddGuildFleetInfo(fleetInfo);
                m_guildDC.UpdateFleetVersionInfo(fleetInfo.m_fleetInstanceId, basicInfoVersion, memberInfoVersion);
                m_guildFleetId2MemberDynamicInfoDict[fleetInfo.m_fleetInstanceId] = fleetMemberDynamicInfoList;
            }
            else
            {
                uint cachedBasicInfoVersion, cachedMemberInfoVersion;
                m_guildDC.GetGuildFleetDataVersion(gfi.m_fleetInstanceId, out cachedBasicInfoVersion,
                    out cachedMemberInfoVersion);

                // Example: cached basic version 7 and incoming 8 reapply the manual-join flag,
                // formation type and active flag; cached member version 5 and incoming 5 leave the
                // member list as it is, after which 8 and 5 are stored.
                if (cachedBasicInfoVersion != basicInfoVersion)
                {
                    m_guildDC.UpdateGuildFleetAllowToJoinFleetManual(fleetInfo.m_fleetInstanceId, fleetInfo.m_allowToJoinFleetManual);
                    m_guildDC.UpdateGuildFleetFormation(fleetInfo.m_fleetInstanceId, fleetInfo.m_formationConfId);
                    m_guildDC.SetFormationActive(fleetInfo.m_fleetInstanceId, fleetInfo.m_isFormationActive);
                }

                // Any difference triggers the copy, not just a higher number, so an incoming
                // version lower than the cached one also overwrites the member list.
                if (cachedMemberInfoVersion != memberInfoVersion)
                {
                    m_guildDC.UpdateGuildFleetMemberListInfo(gfi.m_fleetInstanceId, fleetInfo.m_fleetMemberList);
                }

                // Versions and the dynamic list are stored even when nothing else changed, so the
                // cache always ends up at the versions last received.
                m_guildDC.UpdateFleetVersionInfo(fleetInfo.m_fleetInstanceId, basicInfoVersion, memberInfoVersion);
                m_guildFleetId2MemberDynamicInfoDict[fleetInfo.m_fleetInstanceId] = fleetMemberDynamicInfoList;
            }

            // Only adds members; ids missing from the incoming list are not removed from
            // m_ownFleetMemberDict here.
            var selfFleetId = GetGuildFleetId();
            if (selfFleetId != 0ul &&
                selfFleetId == fleetInfo.m_fleetInstanceId)
            {
                foreach (var member in fleetInfo.m_fleetMemberList)
                {
                    if (!m_ownFleetMemberDict.Contains(member.m_memberGameUserId))
                    {
                        m_ownFleetMemberDict.Add(member.m_memberGameUserId);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces a fleet's member list in m_guildDC and raises PositionChangedEvent when
        /// GetSelfChangedPositionList reports a change; the fleet must already be cached, since its
        /// entry is read without a null check.
        /// </summary>
        public void UpdateGuildFleetMemberBasicInfoList(ulong fleetId, List<GuildFleetMemberInfo> memberList)
        {
            if (__Hotfix_UpdateGuildFleetMemberBasicInfoList != null)
            {
                __Hotfix_UpdateGuildFleetMemberBasicInfoList.__Gen_Delegate_Imp2237(this, fleetId, memberList);
                return;
            }
            
            // The change check runs before the cached list is replaced, so it sees the previous
            // member list alongside the new one.
            var changedPosition = GetSelfChangedPositionList(fleetId, memberList);
            var gfi = m_guildDC.GetGuildFleetById(fleetId);
            m_guildDC.UpdateGuildFleetMemberListInfo(gfi.m_fleetInstanceId, memberList);

            // The event hands listeners m_newFleetPositions and m_removeFleetPositions, which this
            // method does not set itself.
            if (changedPosition && PositionChangedEvent != null)
            {
                PositionChangedEvent(m_newFleetPositions, m_removeFleetPositions);
            }
        }

        /// <summary>
        /// Replaces the member list in m_guildDC directly, with no position comparison and no
        /// event, unlike UpdateGuildFleetMemberBasicInfoList.
        /// </summary>
        public void RefreshGuildFleetMemberList(ulong fleetId, List<GuildFleetMemberInfo> memberList)
        {
            if (__Hotfix_RefreshGuildFleetMemberList != null)
            {
                __Hotfix_RefreshGuildFleetMemberList.__Gen_Delegate_Imp2237(this, fleetId, memberList);
                return;
            }
            
            m_guildDC.UpdateGuildFleetMemberListInfo(fleetId, memberList);
        }

        /// <summary>
        /// Drops a fleet from the summaries and m_guildDC, clears the local player's fleet state if
        /// it was their fleet, and raises FleetDisappearedEvent using data read before removal.
        /// </summary>
        public void RemoveGuildFleetInfo(ulong fleetId)
        {
            if (__Hotfix_RemoveGuildFleetInfo != null)
            {
                __Hotfix_RemoveGuildFleetInfo.__Gen_Delegate_Imp311(this, fleetId);
                return;
            }
            
            // Only the first matching summary is removed; the loop stops right after RemoveAt, so
            // index shifting causes no skipped entries.
            for (int i = 0; i < m_guildFleetSimpleInfoList.Count; i++)
            {
                if (m_guildFleetSimpleInfoList[i].m_fleetInstanceId == fleetId)
                {
                    m_guildFleetSimpleInfoList.RemoveAt(i);
                    break;
                }
            }

            // If the local player belonged to this fleet, their fleet id returns to zero and the
            // whole own-fleet member set is emptied.
            if (GetGuildFleetId() == fleetId)
            {
                m_guildPlayerDC.UpdateSelfFleetId(0ul);
                m_ownFleetMemberDict.Clear();
            }
            
            // The info must be fetched before m_guildDC forgets the fleet, or the event below
            // would have no name or sequence id to report.
            var leaveFleetInfo = GetGuildFleetInfo(fleetId);
            m_guildDC.RemoveGuildFleetInfo(fleetId);

            if (leaveFleetInfo != null && FleetDisappearedEvent != null)
            {
                FleetDisappearedEvent(leaveFleetInfo.m_fleetCustomName, leaveFleetInfo.m_fleetSeqId);
            }
        }

        /// <summary>
        /// Renames the fleet in both the summary list and m_guildDC; if no summary matches, only
        /// m_guildDC is updated.
        /// </summary>
        public void UpdateGuildFleetName(ulong fleetId, string name)
        {
            if (__Hotfix_UpdateGuildFleetName != null)
            {
                __Hotfix_UpdateGuildFleetName.__Gen_Delegate_Imp2237(this, fleetId, name);
                return;
            }
            
            foreach (var guildFleetSimpleInfo in m_guildFleetSimpleInfoList)
            {
                if (guildFleetSimpleInfo.m_fleetInstanceId == fleetId)
                {
                    guildFleetSimpleInfo.m_fleetCustomName = name;
                    break;
                }
            }

            m_guildDC.UpdateGuildFleetName(fleetId, name);
        }

        /// <summary>
        /// Moves the commander role: whoever holds it in the cached member list loses it first,
        /// then the given user receives it, so at most one cached member ends up as commander after
        /// the call.
        /// </summary>
        public void SetFleetCommander(ulong fleetId, string gameUserId)
        {
            if (__Hotfix_SetFleetCommander != null)
            {
                __Hotfix_SetFleetCommander.__Gen_Delegate_Imp2237(this, fleetId, gameUserId);
                return;
            }
            
            // The fleet must already be cached in m_guildDC, because its member list is read
            // directly.
            var guildFleetInfo = m_guildDC.GetGuildFleetById(fleetId);
            var cachedCommand = guildFleetInfo.m_fleetMemberList.Find((GuildFleetMemberInfo elem) =>
            {
                return elem.CheckFleetPosition(FleetPosition.FleetPosition_Commander);
            });
            if (cachedCommand != null)
            {
                m_guildDC.RemoveGuildFleetMemberPosition(fleetId, cachedCommand.m_memberGameUserId,
                    FleetPosition.FleetPosition_Commander);
            }

            m_guildDC.AddGuildFleetMemberPosition(fleetId, gameUserId, FleetPosition.FleetPosition_Commander);
        }

        /// <summary>
        /// Each value in positionList is cast to FleetPosition and removed from the member in turn;
        /// an empty list changes nothing.
        /// </summary>
        public void RemoveFleetMemberPosition(ulong fleetId, string gameUserId, List<uint> positionList)
        {
            if (__Hotfix_RemoveFleetMemberPosition != null)
            {
                __Hotfix_RemoveFleetMemberPosition.__Gen_Delegate_Imp2942(this, fleetId, gameUserId, positionList);
                return;
            }
            
            foreach (var position in positionList)
            {
                m_guildDC.RemoveGuildFleetMemberPosition(fleetId, gameUserId, (FleetPosition) position);
            }
        }

        /// <summary>
        /// Treats the local player as the giver: the position is removed from their own user id and
        /// then added to the destination user.
        /// </summary>
        public void TransferFleetMemberPosition(ulong fleetId, string destGameUserId, FleetPosition position)
        {
            if (__Hotfix_TransferFleetMemberPosition != null)
            {
                __Hotfix_TransferFleetMemberPosition.__Gen_Delegate_Imp3047(this, fleetId, destGameUserId, position);
                return;
            }
            
            m_guildDC.RemoveGuildFleetMemberPosition(fleetId, m_playerCtx.GetLBCharacter().GetPlayerUserId(), position);
            m_guildDC.AddGuildFleetMemberPosition(fleetId, destGameUserId, position);
        }

        /// <summary>
        /// Like every CheckFor method below, checks run in a fixed order and the first failure sets
        /// errCode and returns false; only when all local checks pass does m_guild decide and set
        /// errCode.
        /// </summary>
        public bool CheckForFleetListReq(out int errCode)
        {
            if (__Hotfix_CheckForFleetListReq != null)
                return __Hotfix_CheckForFleetListReq.__Gen_Delegate_Imp2218(this, out errCode);
            
            // Example: with the fleet data initialized but a guild id of zero, this check passes
            // and the next one returns -1800.
            if (!IsGuildFleetDSInitialized())
            {
                errCode = -2122;
                return false;
            }

            if (GetGuildId() == 0u)
            {
                errCode = -1800;
                return false;
            }

            // The guild-side check always receives the local player's user id.
            return m_guild.CheckForFleetListReq(m_playerCtx.GetLBCharacter().GetPlayerUserId(), out errCode);
        }

        /// <summary>
        /// Creating a fleet needs the FleetCreate permission for the player's guild job, but
        /// membership of a fleet is not checked here.
        /// </summary>
        public bool CheckForFleetCreating(out int errCode)
        {
            if (__Hotfix_CheckForFleetCreating != null)
                return __Hotfix_CheckForFleetCreating.__Gen_Delegate_Imp2218(this, out errCode);
            
            if (!IsGuildFleetDSInitialized())
            {
                errCode = -2122;
                return false;
            }
            
            if (GetGuildId() == 0u)
            {
                errCode = -1800;
                return false;
            }

            var guildPlayer = GetGuildJob();
            if (!GuildMemberBase.HasPermission(guildPlayer,
                GuildPermission.GuildPermission_FleetCreate))
            {
                errCode = -2119;
                return false;
            }

            return m_guild.CheckForFleetCreating(m_playerCtx.GetLBCharacter().GetPlayerUserId(),
                out errCode);
        }

        /// <summary>
        /// Besides guild and fleet membership, this uses the per-operation cooldown check; the
        /// fleet id is not compared with the player's own fleet here, so that is left to m_guild.
        /// </summary>
        public bool CheckForFleetSetFormationType(ulong fleetId, int formationType, out int errCode)
        {
            if (__Hotfix_CheckForFleetSetFormationType != null)
                return __Hotfix_CheckForFleetSetFormationType.__Gen_Delegate_Imp2481(this, fleetId, formationType, out errCode);
            
            if (!IsGuildFleetDSInitialized())
            {
                errCode = -2122;
                return false;
            }
            
            if (GetGuildId() == 0u)
            {
                errCode = -1800;
                return false;
            }

            if (GetGuildFleetId() == 0ul)
            {
                errCode = -2108;
                return false;
            }

            // CheckFleetOperationCdTime is given the operation type, and a false result is
            // reported as -2125 before any guild-side check runs.
            if (!CheckFleetOperationCdTime(GuildFleetOperationType.SetFormationType))
            {
                errCode = -2125;
                return false;
            }

            return m_guild.CheckForFleetSetFormationType(m_playerCtx.GetLBCharacter().GetPlayerUserId(),
                fleetId, formationType, out errCode);
        }

        /// <summary>
        /// Same sequence as the formation-type check, with the cooldown looked up under
        /// SetFormationActive instead.
        /// </summary>
        public bool CheckForFleetSetFormationActive(ulong fleetId, bool isActive, out int errCode)
        {
            if (__Hotfix_CheckForFleetSetFormationActive != null)
                return __Hotfix_CheckForFleetSetFormationActive.__Gen_Delegate_Imp3048(this, fleetId, isActive, out errCode);
            
            if (!IsGuildFleetDSInitialized())
            {
                errCode = -2122;
                return false;
            }
            
            if (GetGuildId() == 0u)
            {
                errCode = -1800;
                return false;
            }

            if (GetGuildFleetId() == 0ul)
            {
                errCode = -2108;
                return false;
            }

            if (!CheckFleetOperationCdTime(GuildFleetOperationType.SetFormationActive))
            {
                errCode = -2125;
                return false;
            }

            return m_guild.CheckForFleetSetFormationActive(m_playerCtx.GetLBCharacter().GetPlayerUserId(),
                fleetId, isActive, out errCode);
        }
        
        /// <summary>
        /// Same sequence again, with the cooldown tracked under SetAllowToJoinFleetManual.
        /// </summary>
        public bool CheckForFleetSetAllowToJoinFleetManual(ulong fleetId, bool allowToJoinFleetManual, out int errCode)
        {
            if (__Hotfix_CheckForFleetSetAllowToJoinFleetManual != null)
                return __Hotfix_CheckForFleetSetAllowToJoinFleetManual.__Gen_Delegate_Imp3048(this, fleetId, allowToJoinFleetManual, out errCode);
            
            if (!IsGuildFleetDSInitialized())
            {
                errCode = -2122;
                return false;
            }
            
            if (GetGuildId() == 0u)
            {
                errCode = -1800;
                return false;
            }

            if (GetGuildFleetId() == 0ul)
            {
                errCode = -2108;
                return false;
            }

            if (!CheckFleetOperationCdTime(GuildFleetOperationType.SetAllowToJoinFleetManual))
            {
                errCode = -2125;
                return false;
            }
            
            return m_guild.CheckForFleetSetAllowToJoinFleetManual(m_playerCtx.GetLBCharacter().GetPlayerUserId(), fleetId, allowToJoinFleetManual, out errCode);
        }

        /// <summary>
        /// Joining is refused when the player already has a non-zero fleet id, the reverse of the
        /// membership test used by most other checks.
        /// </summary>
        public bool CheckForFleetMemberJoin(ulong fleetId, out int errCode)
        {
            if (__Hotfix_CheckForFleetMemberJoin != null)
                return __Hotfix_CheckForFleetMemberJoin.__Gen_Delegate_Imp2236(this, fleetId, out errCode);
            
            if (!IsGuildFleetDSInitialized())
            {
                errCode = -2122;
                return false;
            }
            
            if (GetGuildId() == 0u)
            {
                errCode = -1800;
                return false;
            }

            if (GetGuildFleetId() != 0ul)
            {
                errCode = -2104;
                return false;
            }

            return m_guild.CheckForFleetMemberJoin(m_playerCtx.GetLBCharacter().GetPlayerUserId(), fleetId, out errCode);
        }

        /// <summary>
        /// Leaving requires the player to be in a fleet and that fleet to be the one named; a zero
        /// fleet id is reported as -2108 before the mismatch code -2101.
        /// </summary>
        public bool CheckForFleetMemberLeave(ulong fleetId, out int errCode)
        {
            if (__Hotfix_CheckForFleetMemberLeave != null)
                return __Hotfix_CheckForFleetMemberLeave.__Gen_Delegate_Imp2236(this, fleetId, out errCode);
            
            if (!IsGuildFleetDSInitialized())
            {
                errCode = -2122;
                return false;
            }
            
            if (GetGuildId() == 0u)
            {
                errCode = -1800;
                return false;
            }

            if (GetGuildFleetId() == 0ul)
            {
                errCode = -2108;
                return false;
            }

            if (GetGuildFleetId() != fleetId)
            {
                errCode = -2101;
                return false;
            }

            return m_guild.CheckForFleetMemberLeave(m_playerCtx.GetLBCharacter().GetPlayerUserId(), fleetId, out errCode);
        }

        /// <summary>
        /// Kick-out checks fleet membership, the fleet match and the KickOut cooldown, after first
        /// refusing a target that is the local player.
        /// </summary>
        public bool CheckForFleetKickOut(ulong fleetId, string destGameUserId, out int errCode)
        {
            if (__Hotfix_CheckForFleetKickOut != null)
                return __Hotfix_CheckForFleetKickOut.__Gen_Delegate_Imp3049(this, fleetId, destGameUserId, out errCode);
            
            if (!IsGuildFleetDSInitialized())
            {
                errCode = -2122;
                return false;
            }
            
            if (GetGuildId() == 0u)
            {
                errCode = -1800;
                return false;
            }

            // Targeting oneself yields int.MinValue and is tested before fleet membership, so it
            // wins even when the player has no fleet.
            if (m_playerCtx.GetLBCharacter().GetPlayerUserId() == destGameUserId)
            {
                errCode = int.MinValue;
                return false;
            }
            
            if (GetGuildFleetId() == 0ul)
            {
                errCode = -2108;
                return false;
            }

            if (GetGuildFleetId() != fleetId)
            {
                errCode = -2101;
                return false;
            }

            if (!CheckFleetOperationCdTime(GuildFleetOperationType.KickOut))
            {
                errCode = -2125;
                return false;
            }

            return m_guild.CheckForFleetKickOut(m_playerCtx.GetLBCharacter().GetPlayerUserId(), fleetId, destGameUserId, out errCode);
        }

        /// <summary>
        /// Dismissal needs the FleetDismiss permission; the player need not belong to the fleet
        /// being dismissed, so any further rule is left to m_guild.
        /// </summary>
        public bool CheckForFleetDismiss(ulong fleetId, out int errCode)
        {
            if (__Hotfix_CheckForFleetDismiss != null)
                return __Hotfix_CheckForFleetDismiss.__Gen_Delegate_Imp2236(this, fleetId, out errCode);
            
            if (!IsGuildFleetDSInitialized())
            {
                errCode = -2122;
                return false;
            }
            
            if (GetGuildId() == 0u)
            {
                errCode = -1800;
                return false;
            }
            
            var guildPlayerJob = GetGuildJob();
            if (!GuildMemberBase.HasPermission(guildPlayerJob,
                GuildPermission.GuildPermission_FleetDismiss))
            {
                errCode = -2119;
                return false;
            }

            return m_guild.CheckForFleetDismiss(m_playerCtx.GetLBCharacter().GetPlayerUserId(), fleetId,
                out errCode);
        }
        
        /// <summary>
        /// Renaming needs the FleetRename permission; the new name itself is passed on unchecked
        /// for m_guild to validate.
        /// </summary>
        public bool CheckForFleetRename(ulong fleetId, string fleetName, out int errCode)
        {
            if (__Hotfix_CheckForFleetRename != null)
                return __Hotfix_CheckForFleetRename.__Gen_Delegate_Imp3049(this, fleetId, fleetName, out errCode);
            
            if (!IsGuildFleetDSInitialized())
            {
                errCode = -2122;
                return false;
            }
            
            if (GetGuildId() == 0u)
            {
                errCode = -1800;
                return false;
            }

            var guildPlayerJob = GetGuildJob();
            if (!GuildMemberBase.HasPermission(guildPlayerJob, 
                GuildPermission.GuildPermission_FleetRename))
            {
                errCode = -2119;
                return false;
            }

            return m_guild.CheckForFleetRename(m_playerCtx.GetLBCharacter().GetPlayerUserId(), fleetId, fleetName, out errCode);
        }

        /// <summary>
        /// The gameUserId argument reaches only the bridge; the guild check below is given the
        /// local player's user id.
        /// </summary>
        public bool CheckForFleetDetailInfoReq(string gameUserId, ulong fleetId, out int errCode)
        {
            if (__Hotfix_CheckForFleetDetailInfoReq != null)
                return __Hotfix_CheckForFleetDetailInfoReq.__Gen_Delegate_Imp2294(this, gameUserId, fleetId, out errCode);
            
            if (!IsGuildFleetDSInitialized())
            {
                errCode = -2122;
                return false;
            }
            
            if (GetGuildId() == 0u)
            {
                errCode = -1800;
                return false;
            }

            return m_guild.CheckForFleetDetailInfoReq(m_playerCtx.GetLBCharacter().GetPlayerUserId(), fleetId, out errCode);
        }

        /// <summary>
        /// Setting a commander checks the FleetSetCommander permission and the SetCommander
        /// cooldown, but not whether the player belongs to the fleet.
        /// </summary>
        public bool CheckForGuildFleetSetCommanderReq(ulong fleetId, string destGameUserId, out int errCode)
        {
            if (__Hotfix_CheckForGuildFleetSetCommanderReq != null)
                return __Hotfix_CheckForGuildFleetSetCommanderReq.__Gen_Delegate_Imp3049(this, fleetId, destGameUserId, out errCode);
            
            if (!IsGuildFleetDSInitialized())
            {
                errCode = -2122;
                return false;
            }
            
            if (GetGuildId() == 0u)
            {
                errCode = -1800;
                return false;
            }
            
            var guildPlayerJob = GetGuildJob();
            if (!GuildMemberBase.HasPermission(guildPlayerJob,
                GuildPermission.GuildPermission_FleetSetCommander))
            {
                errCode = -2119;
                return false;
            }
            
            if (!CheckFleetOperationCdTime(GuildFleetOperationType.SetCommander))
            {
                errCode = -2125;
                return false;
            }

            return m_guild.CheckForGuildFleetSetCommanderReq(m_playerCtx.GetLBCharacter().GetPlayerUserId(),
                fleetId, destGameUserId, out errCode);
        }

        /// <summary>
        /// The permission here does not refuse the request; its negated result is passed to
        /// m_guild, which decides how a player without FleetSetInternalPosition is limited.
        /// </summary>
        public bool CheckForGuildFleetSetInternalPositions(ulong fleetId, GuildFleetMemberInfo member, out int errCode)
        {
            if (__Hotfix_CheckForGuildFleetSetInternalPositions != null)
                return __Hotfix_CheckForGuildFleetSetInternalPositions.__Gen_Delegate_Imp3049(this, fleetId, member, out errCode);
            
            if (!IsGuildFleetDSInitialized())
            {
                errCode = -2122;
                return false;
            }
            
            if (GetGuildId() == 0u)
            {
                errCode = -1800;
                return false;
            }

            if (GetGuildFleetId() == 0ul)
            {
                errCode = -2108;
                return false;
            }

            if (GetGuildFleetId() != fleetId)
            {
                errCode = -2101;
                return false;
            }
            
            var guildPlayerJob = GetGuildJob();
            var hasPermission = GuildMemberBase.HasPermission(guildPlayerJob,
                GuildPermission.GuildPermission_FleetSetInternalPosition);

            // The cooldown is checked after the permission lookup, so a player lacking the
            // permission can still be stopped here with -2125.
            if (!CheckFleetOperationCdTime(GuildFleetOperationType.SetInternalPosition))
            {
                errCode = -2125;
                return false;
            }

            return m_guild.CheckForGuildFleetSetInternalPositions(m_playerCtx.GetLBCharacter().GetPlayerUserId(), fleetId, member, !hasPermission, out errCode);
        }

        /// <summary>
        /// Retiring requires membership of the named fleet and the Retire cooldown; note that the
        /// guild check takes positionList before destGameUserId.
        /// </summary>
        public bool CheckForGuildFleetMemberRetire(ulong fleetId, string destGameUserId, List<uint> positionList, out int errCode)
        {
            if (__Hotfix_CheckForGuildFleetMemberRetire != null)
                return __Hotfix_CheckForGuildFleetMemberRetire.__Gen_Delegate_Imp3050(this, fleetId, destGameUserId, positionList, out errCode);
            
            if (!IsGuildFleetDSInitialized())
            {
                errCode = -2122;
                return false;
            }
            
            if (GetGuildId() == 0u)
            {
                errCode = -1800;
                return false;
            }

            if (GetGuildFleetId() == 0ul)
            {
                errCode = -2108;
                return false;
            }
            
            if (GetGuildFleetId() != fleetId)
            {
                errCode = -2101;
                return false;
            }
            
            if (!CheckFleetOperationCdTime(GuildFleetOperationType.Retire))
            {
                errCode = -2125;
                return false;
            }

            return m_guild.CheckForGuildFleetMemberRetire(m_playerCtx.GetLBCharacter().GetPlayerUserId(),
                fleetId, positionList, destGameUserId, out errCode);
        }

        /// <summary>
        /// Transfer needs membership of the named fleet and the TransferPosition cooldown;
        /// TransferFleetMemberPosition later applies the change, taking the position from the local
        /// player.
        /// </summary>
        public bool CheckForGuildFleetTransferPosition(ulong fleetId, string destGameUserId, FleetPosition position, out int errCode)
        {
            if (__Hotfix_CheckForGuildFleetTransferPosition != null)
                return __Hotfix_CheckForGuildFleetTransferPosition.__Gen_Delegate_Imp3051(this, fleetId, destGameUserId, position, out errCode);
            
            if (!IsGuildFleetDSInitialized())
            {
                errCode = -2122;
                return false;
            }
            
            if (GetGuildId() == 0u)
            {
                errCode = -1800;
                return false;
            }

            if (GetGuildFleetId() == 0ul)
            {
                errCode = -2108;
                return false;
            }
            
            if (GetGuildFleetId() != fleetId)
            {
                errCode = -2101;
                return false;
            }
            
            if (!CheckFleetOperationCdTime(GuildFleetOperationType.TransferPosition))
            {
                errCode = -2125;
                return false;
            }

            return m_guild.CheckForGuildFleetTransferPosition(m_playerCtx.GetLBCharacter().GetPlayerUserId(),
                fleetId, destGameUserId, position, out errCode);
        }

        /// <summary>
        /// Fleet jumping adds an in-space test, placed before the guild check, so a player outside
        /// space gets -2120 even when not in a guild.
        /// </summary>
        public bool CheckForGuildFleetMembersJumping(ulong fleetId, out int errCode)
        {
            if (__Hotfix_CheckForGuildFleetMembersJumping != null)
                return __Hotfix_CheckForGuildFleetMembersJumping.__Gen_Delegate_Imp2236(this, fleetId, out errCode);
            
            if (!IsGuildFleetDSInitialized())
            {
                errCode = -2122;
                return false;
            }
            
            if (!m_playerCtx.GetLBCharacter().IsInSpace())
            {
                errCode = -2120;
                return false;
            }
            
            if (GetGuildId() == 0u)
            {
                errCode = -1800;
                return false;
            }

            if (GetGuildFleetId() == 0ul)
            {
                errCode = -2108;
                return false;
            }
            
            if (GetGuildFleetId() != fleetId)
            {
                errCode = -2101;
                return false;
            }

            return m_guild.CheckForGuildFleetMembersJumping(m_playerCtx.GetLBCharacter().GetPlayerUserId(), fleetId, out errCode);
        }

        /// <summary>
        /// Same order as the jumping check, ending in the guild's stargate check instead.
        /// </summary>
        public bool CheckForGuildFleetMembersUseStargate(ulong fleetId, out int errCode)
        {
            if (__Hotfix_CheckForGuildFleetMembersUseStargate != null)
                return __Hotfix_CheckForGuildFleetMembersUseStargate.__Gen_Delegate_Imp2236(this, fleetId, out errCode);
            
            if (!IsGuildFleetDSInitialized())
            {
                errCode = -2122;
                return false;
            }
            
            if (!m_playerCtx.GetLBCharacter().IsInSpace())
            {
                errCode = -2120;
                return false;
            }
            
            if (GetGuildId() == 0u)
            {
                errCode = -1800;
                return false;
            }

            if (GetGuildFleetId() == 0ul)
            {
                errCode = -2108;
                return false;
            }

            if (GetGuildFleetId() != fleetId)
            {
                errCode = -2101;
                return false;
            }

            return m_guild.CheckForGuildFleetMembersUseStargate(m_playerCtx.GetLBCharacter().GetPlayerUserId(), fleetId, out errCode);
        }
    }
}
