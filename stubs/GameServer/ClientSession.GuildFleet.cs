// Stand-in for the game server: the guild's fleets and their commands.
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   GuildFleetListSimpleInfoReq -> GuildFleetListSimpleInfoAck: the guild's fleets;
    ///   GuildFleetCreateReq -> GuildFleetCreateAck: a fleet created by the fleet creating permission;
    ///   GuildFleetMemberJoinReq -> GuildFleetMemberJoinAck: the member joins a fleet;
    ///   GuildFleetDetailInfoReq -> GuildFleetDetailInfoAck: a fleet with its members;
    ///   PlayerGuildFleetSettingReq -> PlayerGuildFleetSettingAck: the member's own fleet setting;
    ///   PlayerGuildFleetSettingUpdateReq -> PlayerGuildFleetSettingUpdateAck: a new one kept
    ///   (AccountStore.GuildFleet.cs's checks and the client's codes).
    ///   The fleet's commands, checked as the client's GuildClient checks them, change the fleet
    ///   and tell the other members online (AccountStore.GuildFleetCommand):
    ///   GuildFleetDismissReq, GuildFleetRenameReq (the guild permissions; DismissNtf, RenameNtf to
    ///   the guild), GuildFleetSetCommanderReq (the permission; the member aimed at in the fleet),
    ///   GuildFleetSetInternalPositionsReq, GuildFleetMemberRetireReq, GuildFleetTransferPositionReq
    ///   (a member's positions; MemberListUpdateNtf), GuildFleetSetFormationTypeReq and
    ///   GuildFleetSetAllowToJoinFleetManualReq (the commander, a new value; BasicInfoUpdateNtf),
    ///   GuildFleetKickOutReq (the commander; KickOutNtf), GuildFleetMemberLeaveReq (LeaveNtf);
    ///   in space, GuildFleetMembersJumpingReq and GuildFleetMembersUseStargateReq (the commander
    ///   or navigator; their Ntf to the members in the same solar system), GuildFleetFireFocusTargetReq
    ///   and GuildFleetProtectTargetReq (the commander or fire controller; the target kept, its Ntf).
    /// </summary>
    public partial class ClientSession
    {
        private bool HandleGuildFleet(object msg)
        {
            switch (msg)
            {
                case GuildFleetListSimpleInfoReq req:
                    var list = new GuildFleetListSimpleInfoAck();
                    list.Result = m_store.ListGuildFleets(m_account, list.FleetList);
                    m_log(string.Format("{0}: GuildFleetListSimpleInfoReq -> {1}, {2} fleets", m_name, list.Result, list.FleetList.Count));
                    Send(list);
                    return true;
                case GuildFleetCreateReq req:
                    AccountStore.GuildFleet fleet;
                    var created = new GuildFleetCreateAck { Result = m_store.CreateGuildFleet(m_account, req.FleetName, out fleet) };
                    if (fleet != null)
                    {
                        var simple = new System.Collections.Generic.List<ProGuildFleetSimpleInfo>();
                        m_store.ListGuildFleets(m_account, simple);
                        created.FleetSimpleInfo = simple.Find(f => f.FleetInstanceId == fleet.Id);
                    }
                    m_log(string.Format("{0}: GuildFleetCreateReq \"{1}\" -> {2}, fleet {3}", m_name, req.FleetName, created.Result, fleet != null ? fleet.Id : 0));
                    Send(created);
                    return true;
                case GuildFleetMemberJoinReq req:
                    ProGuildFleetMemberBasicInfo member;
                    var joined = new GuildFleetMemberJoinAck { Result = m_store.JoinGuildFleet(m_account, req.FleetId, out member), FleetId = req.FleetId, MemberInfo = member };
                    m_log(string.Format("{0}: GuildFleetMemberJoinReq fleet {1} -> {2}", m_name, req.FleetId, joined.Result));
                    Send(joined);
                    return true;
                case GuildFleetDetailInfoReq req:
                    var detail = new GuildFleetDetailInfoAck();
                    detail.Result = m_store.BuildGuildFleetDetail(m_account, req.FleetId, detail);
                    m_log(string.Format("{0}: GuildFleetDetailInfoReq fleet {1} -> {2}, {3} members", m_name, req.FleetId, detail.Result, detail.MemberList.Count));
                    Send(detail);
                    return true;
                case PlayerGuildFleetSettingReq req:
                    uint settingFlag;
                    var setting = new PlayerGuildFleetSettingAck { Result = m_store.GuildFleetSetting(m_account, null, out settingFlag) };
                    setting.SettingFlag = settingFlag;
                    m_log(string.Format("{0}: PlayerGuildFleetSettingReq -> {1}, setting {2}", m_name, setting.Result, setting.SettingFlag));
                    Send(setting);
                    return true;
                case PlayerGuildFleetSettingUpdateReq req:
                    var updated = new PlayerGuildFleetSettingUpdateAck { Result = m_store.GuildFleetSetting(m_account, req.SettingFlag, out settingFlag) };
                    updated.SettingFlag = settingFlag;
                    m_log(string.Format("{0}: PlayerGuildFleetSettingUpdateReq {1} -> {2}, setting {3}", m_name, req.SettingFlag, updated.Result, updated.SettingFlag));
                    Send(updated);
                    return true;
                case GuildFleetDismissReq req:
                    List<string> members;
                    var dismissed = new GuildFleetDismissAck { FleetId = req.FleetId };
                    dismissed.Result = m_store.GuildFleetCommand(m_account, req.FleetId, GuildPermission.GuildPermission_FleetDismiss, f => 0, f => m_store.DismissGuildFleet(f), out members);
                    m_log(string.Format("{0}: GuildFleetDismissReq fleet {1} -> {2}", m_name, req.FleetId, dismissed.Result));
                    Send(dismissed);
                    NotifyGuild(dismissed.Result, new GuildFleetDismissNtf { FleetId = req.FleetId });
                    return true;
                case GuildFleetRenameReq req:
                    var renamed = new GuildFleetRenameAck { FleetId = req.FleetId, FleetName = req.FleetName };
                    renamed.Result = m_store.GuildFleetCommand(m_account, req.FleetId, GuildPermission.GuildPermission_FleetRename,
                        f => string.IsNullOrEmpty(req.FleetName) || req.FleetName.Trim().Length == 0 ? ErrorCode.ErrCodeGuildFleetNameIllegal : 0,
                        f => { f.Name = req.FleetName; f.BasicInfoVersion++; }, out members);
                    m_log(string.Format("{0}: GuildFleetRenameReq fleet {1} \"{2}\" -> {3}", m_name, req.FleetId, req.FleetName, renamed.Result));
                    Send(renamed);
                    NotifyGuild(renamed.Result, new GuildFleetRenameNtf { FleetId = req.FleetId, FleetName = req.FleetName });
                    return true;
                case GuildFleetSetCommanderReq req:
                    AccountStore.GuildFleet changed = null;
                    var commander = new GuildFleetSetCommanderAck { FleetId = req.FleetId, GameUserId = req.GameUserId };
                    commander.Result = m_store.GuildFleetCommand(m_account, req.FleetId, GuildPermission.GuildPermission_FleetSetCommander,
                        f => AccountStore.FleetPositions(f, req.GameUserId).HasValue ? 0 : ErrorCode.ErrCodeGuildTargetMemberNotFound,
                        f => { changed = f; AccountStore.SetFleetPositions(f, req.GameUserId, 1u << (int)FleetPosition.FleetPosition_Commander, true); }, out members);
                    m_log(string.Format("{0}: GuildFleetSetCommanderReq fleet {1} {2} -> {3}", m_name, req.FleetId, req.GameUserId, commander.Result));
                    Send(commander);
                    NotifyFleetMembers(members, changed, false);
                    return true;
                case GuildFleetSetInternalPositionsReq req:
                    var target = req.MemberPositionInfo;
                    changed = null;
                    var positions = new GuildFleetSetInternalPositionsAck { FleetId = req.FleetId };
                    positions.Result = m_store.GuildFleetCommand(m_account, req.FleetId, null, f =>
                        {
                            var own = AccountStore.CheckFleetPosition(f, m_account.GameUserId, FleetPosition.FleetPosition_Commander);
                            if (own == ErrorCode.ErrCodeGuildFleetPlayerNotBelowToFleet || (own != 0 && !m_store.HasGuildPermission(m_account, GuildPermission.GuildPermission_FleetSetInternalPosition)))
                            {
                                return own;
                            }
                            if (target == null || !AccountStore.FleetPositions(f, target.GameUserId).HasValue)
                            {
                                return ErrorCode.ErrCodeGuildTargetMemberNotFound;
                            }
                            return target.Position == 0 ? ErrorCode.ErrCodeGuildFleetPositionInfoIllegal : 0;
                        },
                        f => { changed = f; AccountStore.SetFleetPositions(f, target.GameUserId, target.Position, true); }, out members);
                    if (changed != null)
                    {
                        positions.MemberPositionInfo = m_store.FleetMemberList(changed).Find(m => m.GameUserId == target.GameUserId);
                    }
                    m_log(string.Format("{0}: GuildFleetSetInternalPositionsReq fleet {1} {2} positions {3} -> {4}", m_name, req.FleetId, target != null ? target.GameUserId : "?", target != null ? target.Position : 0, positions.Result));
                    Send(positions);
                    NotifyFleetMembers(members, changed, true);
                    return true;
                case GuildFleetMemberRetireReq req:
                    var retiring = string.IsNullOrEmpty(req.GameUserId) ? m_account.GameUserId : req.GameUserId;
                    var bits = req.FleetPositionId.Aggregate(0u, (b, p) => b | (1u << (int)p));
                    changed = null;
                    var retired = new GuildFleetMemberRetireAck { FleetId = req.FleetId, GameUserId = req.GameUserId };
                    retired.FleetPositionId.AddRange(req.FleetPositionId);
                    retired.Result = m_store.GuildFleetCommand(m_account, req.FleetId, null, f =>
                        {
                            var held = AccountStore.FleetPositions(f, retiring);
                            if (!held.HasValue)
                            {
                                return ErrorCode.ErrCodeGuildTargetMemberNotFound;
                            }
                            if (bits == 0)
                            {
                                return ErrorCode.ErrCodeGuildFleetPositionInfoIllegal;
                            }
                            return (held.Value & bits) != bits ? ErrorCode.ErrCodeGuildFleetMemberHasNoPosition : 0;
                        },
                        f => { changed = f; AccountStore.SetFleetPositions(f, retiring, bits, false); }, out members);
                    m_log(string.Format("{0}: GuildFleetMemberRetireReq fleet {1} {2} positions {3} -> {4}", m_name, req.FleetId, retiring, string.Join(" ", req.FleetPositionId), retired.Result));
                    Send(retired);
                    NotifyFleetMembers(members, changed, false);
                    return true;
                case GuildFleetTransferPositionReq req:
                    var bit = 1u << (int)req.FleetPositionId;
                    changed = null;
                    var transferred = new GuildFleetTransferPositionAck { FleetId = req.FleetId, GameUserId = req.GameUserId, FleetPositionId = req.FleetPositionId };
                    transferred.Result = m_store.GuildFleetCommand(m_account, req.FleetId, null, f =>
                        {
                            var own = AccountStore.CheckFleetPosition(f, m_account.GameUserId, (FleetPosition)req.FleetPositionId);
                            if (own != 0)
                            {
                                return own == ErrorCode.ErrCodeGuildFleetNotPermission ? ErrorCode.ErrCodeGuildFleetMemberHasNoPosition : own;
                            }
                            var held = AccountStore.FleetPositions(f, req.GameUserId);
                            if (!held.HasValue)
                            {
                                return ErrorCode.ErrCodeGuildTargetMemberNotFound;
                            }
                            return (held.Value & bit) != 0 ? ErrorCode.ErrCodeGuildFleetMemberAlreadyHasPosition : 0;
                        },
                        f => { changed = f; AccountStore.SetFleetPositions(f, req.GameUserId, bit, true); }, out members);
                    m_log(string.Format("{0}: GuildFleetTransferPositionReq fleet {1} position {2} to {3} -> {4}", m_name, req.FleetId, (FleetPosition)req.FleetPositionId, req.GameUserId, transferred.Result));
                    Send(transferred);
                    NotifyFleetMembers(members, changed, false);
                    return true;
                case GuildFleetSetFormationTypeReq req:
                    changed = null;
                    var formation = new GuildFleetSetFormationTypeAck { FleetId = req.FleetId, FormationType = req.FormationType };
                    formation.Result = m_store.GuildFleetCommand(m_account, req.FleetId, null,
                        f => CommanderSetting(f, f.FormationType == req.FormationType, ErrorCode.ErrCodeGuildFleetFormationSettingIgnored),
                        f => { changed = f; f.FormationType = req.FormationType; f.BasicInfoVersion++; }, out members);
                    m_log(string.Format("{0}: GuildFleetSetFormationTypeReq fleet {1} formation {2} -> {3}", m_name, req.FleetId, req.FormationType, formation.Result));
                    Send(formation);
                    NotifyFleetBasicInfo(members, changed);
                    return true;
                case GuildFleetSetAllowToJoinFleetManualReq req:
                    changed = null;
                    var allow = new GuildFleetSetAllowToJoinFleetManualAck { FleetId = req.FleetId, AllowToJoinFleetManual = req.AllowToJoinFleetManual };
                    allow.Result = m_store.GuildFleetCommand(m_account, req.FleetId, null,
                        f => CommanderSetting(f, f.AllowToJoinManual == req.AllowToJoinFleetManual, ErrorCode.ErrCodeGuildFleetAllowToJoinManualSettingIgnored),
                        f => { changed = f; f.AllowToJoinManual = req.AllowToJoinFleetManual; f.BasicInfoVersion++; }, out members);
                    m_log(string.Format("{0}: GuildFleetSetAllowToJoinFleetManualReq fleet {1} {2} -> {3}", m_name, req.FleetId, req.AllowToJoinFleetManual, allow.Result));
                    Send(allow);
                    NotifyFleetBasicInfo(members, changed);
                    return true;
                case GuildFleetKickOutReq req:
                    var kicked = new GuildFleetKickOutAck { FleetId = req.FleetId, GameUserId = req.GameUserId };
                    kicked.Result = m_store.GuildFleetCommand(m_account, req.FleetId, null, f =>
                        {
                            var own = AccountStore.CheckFleetPosition(f, m_account.GameUserId, FleetPosition.FleetPosition_Commander);
                            if (own != 0)
                            {
                                return own;
                            }
                            return req.GameUserId == m_account.GameUserId || !AccountStore.FleetPositions(f, req.GameUserId).HasValue ? ErrorCode.ErrCodeGuildTargetMemberNotFound : 0;
                        },
                        f => AccountStore.RemoveFleetMember(f, req.GameUserId), out members);
                    m_log(string.Format("{0}: GuildFleetKickOutReq fleet {1} {2} -> {3}", m_name, req.FleetId, req.GameUserId, kicked.Result));
                    Send(kicked);
                    if (kicked.Result == 0)
                    {
                        members.Add(req.GameUserId);
                        NotifyMembers(members, new GuildFleetKickOutNtf { FleetId = req.FleetId, GameUserId = req.GameUserId });
                    }
                    return true;
                case GuildFleetMemberLeaveReq req:
                    var left = new GuildFleetMemberLeaveAck { FleetId = req.FleetId };
                    left.Result = m_store.GuildFleetCommand(m_account, req.FleetId, null,
                        f => AccountStore.FleetPositions(f, m_account.GameUserId).HasValue ? 0 : ErrorCode.ErrCodeGuildFleetMemberAlreadyLeaveFleet,
                        f => AccountStore.RemoveFleetMember(f, m_account.GameUserId), out members);
                    m_log(string.Format("{0}: GuildFleetMemberLeaveReq fleet {1} -> {2}", m_name, req.FleetId, left.Result));
                    Send(left);
                    if (left.Result == 0)
                    {
                        NotifyMembers(members, new GuildFleetMemberLeaveNtf { FleetId = req.FleetId, GameUserId = m_account.GameUserId });
                    }
                    return true;
                case GuildFleetMembersJumpingReq req:
                    var jumping = new GuildFleetMembersJumpingAck { Result = FleetOrderInSpace(req.FleetId, FleetPosition.FleetPosition_Navigator, null, out members) };
                    m_log(string.Format("{0}: GuildFleetMembersJumpingReq fleet {1} scene {2} -> {3}, {4} members told", m_name, req.FleetId, req.GlobalSceneId, jumping.Result, jumping.Result == 0 ? members.Count : 0));
                    Send(jumping);
                    if (jumping.Result == 0)
                    {
                        NotifyMembers(members, new GuildFleetMembersJumpingNtf());
                    }
                    return true;
                case GuildFleetMembersUseStargateReq req:
                    var stargate = new GuildFleetMembersUseStargateAck { Result = FleetOrderInSpace(req.FleetId, FleetPosition.FleetPosition_Navigator, null, out members) };
                    m_log(string.Format("{0}: GuildFleetMembersUseStargateReq fleet {1} -> {2}, {3} members told", m_name, req.FleetId, stargate.Result, stargate.Result == 0 ? members.Count : 0));
                    Send(stargate);
                    if (stargate.Result == 0)
                    {
                        NotifyMembers(members, new GuildFleetMembersUseStargateNtf());
                    }
                    return true;
                case GuildFleetFireFocusTargetReq req:
                    var focus = FleetOrderInSpace(req.FleetId, FleetPosition.FleetPosition_FireController, f => f.FireFocusTargetId = req.TargetShipId, out members);
                    m_log(string.Format("{0}: GuildFleetFireFocusTargetReq fleet {1} target {2} -> {3}", m_name, req.FleetId, req.TargetShipId, focus));
                    if (focus == 0)
                    {
                        members.Add(m_account.GameUserId);
                        NotifyMembers(members, new GuildFleetFireFocusTargetNtf { TargetShipId = req.TargetShipId });
                    }
                    return true;
                case GuildFleetProtectTargetReq req:
                    var protect = FleetOrderInSpace(req.FleetId, FleetPosition.FleetPosition_FireController, f => f.ProtectTargetId = req.TargetShipId, out members);
                    m_log(string.Format("{0}: GuildFleetProtectTargetReq fleet {1} target {2} -> {3}", m_name, req.FleetId, req.TargetShipId, protect));
                    if (protect == 0)
                    {
                        members.Add(m_account.GameUserId);
                        NotifyMembers(members, new GuildFleetProtectTargetNtf { TargetShipId = req.TargetShipId });
                    }
                    return true;
            }
            return false;
        }

        // A fleet setting is changed by the fleet's commander, and only to another value.
        private int CommanderSetting(AccountStore.GuildFleet fleet, bool unchanged, int ignoredCode)
        {
            var own = AccountStore.CheckFleetPosition(fleet, m_account.GameUserId, FleetPosition.FleetPosition_Commander);
            return own != 0 ? own : unchanged ? ignoredCode : 0;
        }

        // An order to the fleet in space by its commander or the position given (the client's
        // GuildClient checks, -2120 out of space); members: the others of the fleet in the same
        // solar system.
        private int FleetOrderInSpace(ulong fleetId, FleetPosition position, System.Action<AccountStore.GuildFleet> apply, out List<string> members)
        {
            var character = m_account.Character;
            if (!character.IsInSpace)
            {
                members = new List<string>();
                return ErrorCode.ErrCodeGuildFleetMemberNotInSpace;
            }
            var result = m_store.GuildFleetCommand(m_account, fleetId, null,
                f => AccountStore.CheckFleetPosition(f, m_account.GameUserId, FleetPosition.FleetPosition_Commander, position), f => apply?.Invoke(f), out members);
            members.RemoveAll(id =>
            {
                var other = m_store.FindCharacter(id);
                return id == m_account.GameUserId || other == null || !other.IsInSpace || other.SolarSystemId != character.SolarSystemId;
            });
            return result;
        }

        private void NotifyMembers(IEnumerable<string> members, object ntf)
        {
            foreach (var id in members)
            {
                var session = m_store.FindOnlineSession(id) as ClientSession;
                if (session != null && (session != this || ntf is GuildFleetFireFocusTargetNtf || ntf is GuildFleetProtectTargetNtf))
                {
                    session.Send(ntf);
                }
            }
        }

        // The other online members of the guild learn of a fleet dismissed or renamed.
        private void NotifyGuild(int result, object ntf)
        {
            if (result != 0)
            {
                return;
            }
            var guildId = m_account.Character.GuildId;
            foreach (ClientSession session in m_store.ListOnlineSessions(c => c.GuildId == guildId))
            {
                if (session != this)
                {
                    session.Send(ntf);
                }
            }
        }

        // The fleet's member list after a change of positions, to its other members online (and
        // to the member who asked, when the ack tells only of the member aimed at).
        private void NotifyFleetMembers(List<string> members, AccountStore.GuildFleet fleet, bool withSelf)
        {
            if (fleet == null)
            {
                return;
            }
            var ntf = new GuildFleetMemberListUpdateNtf { FleetId = fleet.Id };
            ntf.MemberList.AddRange(m_store.FleetMemberList(fleet));
            NotifyMembers(members.Where(id => id != m_account.GameUserId), ntf);
            if (withSelf)
            {
                Send(ntf);
            }
        }

        private void NotifyFleetBasicInfo(List<string> members, AccountStore.GuildFleet fleet)
        {
            if (fleet != null)
            {
                NotifyMembers(members, new GuildFleetBasicInfoUpdateNtf { FleetId = fleet.Id, FleetName = fleet.Name, FormationType = fleet.FormationType, AllowToJoinFleetManual = fleet.AllowToJoinManual });
            }
        }
    }
}
