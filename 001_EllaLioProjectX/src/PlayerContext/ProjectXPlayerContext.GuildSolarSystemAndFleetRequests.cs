/*
 * Builds outgoing protocol messages for guild production lines, lost reports, guild solar systems
 * and buildings, guild battles, guild fleets and guild compensation, and passes each to
 * m_networkClient.SendMessage. Each method logs an error and returns false when SendMessage
 * reports failure, and returns true otherwise, so true only means the message was sent or
 * deliberately skipped, not that the server accepted it. Several requests read cached version
 * numbers or report lists from m_lbGuild and send them along. The single solar-system info and
 * battle report requests can skip the network entirely, either because m_lbGuild says the cached
 * data is still valid or because a five-second cooldown is running, and then raise the matching
 * changed event with 0 instead. Those cooldowns live in m_guildBattleSimpleReportReqCDTime and
 * m_guildBattleReportReqCDTimeDict and are only advanced after a successful send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using ProtoBuf;
using EllaLio.ProjectX.Common.Client;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase,
        ILBPlayerContext,
        ILBPlayerContextClient,
        IPlayerInfoProvider,
        ILBClientCustomDataDCProvider,
        ILBPlayerContextDCProvider,
        ILBPlayerContextLBProvider,
        ILBPlayerContextLBProviderClient,
        ILBPlayerContextDCProviderClient
    {
        /// <summary>
        /// 取消联盟生产线
        /// </summary>
        public bool SendGuildProductionLineCancelReq(UInt64 lineId)
        {
            // No local check is made on lineId, so any value, including 0, is sent exactly as
            // given.
            var req = new GuildProductionLineCancelReq();
            req.LineId = lineId;


            // The boolean from SendMessage is the only failure signal. Nothing local has been
            // changed before this point, so a false return leaves no state to undo.
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildProductionLineCancelReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// 手动完成军团生产线
        /// </summary>
        public bool SendGuildProductionLineCompleteConfirmReq(UInt64 lineId)
        {
            var req = new GuildProductionLineCompleteConfirmReq();
            req.LineId = lineId;


            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildProductionLineCompleteConfirmReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// 使用军团津贴加速生产完成
        /// </summary>
        public bool SendGuildProductionLineSpeedUpByGuildTradeMoneyReq(UInt64 lineId, int speedUpLevel)
        {
            // The message built is the bind-money speed-up request, and speedUpLevel is forwarded
            // without any range check.
            var req = new GuildProductionLineSpeedUpByGuildBindMoneyReq();
            req.LineId = lineId;
            req.SpeedUpLevel = speedUpLevel;


            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildProductionLineSpeedUpByGuildBindMoneyReq fail");
                return false;
            }

            return true;
        }

        /// <summary>
        /// 领取战损
        /// </summary>
        /// <param name="reportType">战损回收类型</param>
        /// <param name="reportId">战损报告Id</param>
        public bool SendLostReportGetReq(LostReportType reportType, UInt64 reportId)
        {
            var req = new LostReportGetReq();
            // The enum is cast to Int32 because the protocol field is numeric, so the receiver
            // sees the underlying enum value.
            req.LostReportType = (Int32)reportType;
            req.LostReportId = reportId;

            if(!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildProductionLineSpeedUpByGuildBindMoneyReq fail");
                return false;
            }

            return true;
        }

        public bool SendSolarSystemLostReportListReq()
        {
            // No fields are set, so this request carries no version or filter.
            var req = new SolarSystemLostReportListGetReq();
            if(!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendSolarSystemLostReportListReq fail");
                return false;
            }

            return true;
        }

        public bool SendGuildOccupiedSolarSystemInfoReq()
        {
            var req = new GuildOccupiedSolarSystemInfoReq();

            // GetSelfGuild() is dereferenced without a null check, so this method must only be
            // called when the player belongs to a guild.
            var myGuildOccupiedSolarSystemList = m_lbGuild.GetSelfGuild().GetOccupiedSolarSystemList();
            // Each occupied system adds exactly one entry to each of the three lists, which keeps
            // them index-aligned. For example, two systems give two entries per list. With no
            // occupied systems, the request is still sent with all three lists empty.
            foreach (var guildSolarSystemInfo in myGuildOccupiedSolarSystemList)
            {
                var basicInfo = new GuildSolarSystemBasicInfoReq();
                basicInfo.SolarSystemId = guildSolarSystemInfo.m_solarSystemId;
                basicInfo.DynamicDataVersion = guildSolarSystemInfo.m_version;
                // Static data is not requested in this batched path, whereas
                // SendGuildSolarSystemBasicInfoReq sets NeedStaticData to true.
                basicInfo.NeedStaticData = false;
                req.BasicInfoReqList.Add(basicInfo);

                var buildInfo = new GuildSolarSystemBuildingInfoReq();
                buildInfo.SolarSystemId = guildSolarSystemInfo.m_solarSystemId;
                // Building data is versioned separately through m_buildingVersion, independent of
                // the dynamic data version used above.
                buildInfo.BuildingDataVersion = guildSolarSystemInfo.m_buildingVersion;
                req.BuildingInfoReqList.Add(buildInfo);

                // The battle sub-request carries only the system id. Unlike the single-system
                // methods, this batched path does no cache validity check, so it always asks for
                // everything.
                var battleReq = new GuildSolarSystemBattleInfoReq();
                battleReq.SolarSystemId = guildSolarSystemInfo.m_solarSystemId;
                req.BattleInfoReqList.Add(battleReq);
            }

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildOccupiedSolarSystemInfoReq fail");
                return false;
            }
            return true;
        }

        public bool SendGuildSolarSystemBasicInfoReq(int solarSystemId, int dynamicVersion, bool ignoreTimestampCheck = false)
        {
            Debug.LogWarning(string.Format("<color=red>发送请求军团太阳系信息 SendGuildSolarSystemBasicInfoReq solarSystemId:{0},dynamicVersion:{1}</color>", solarSystemId, dynamicVersion));

            // A message is sent when the caller forces it with ignoreTimestampCheck, or when
            // m_lbGuild reports that the cached basic info for this system is no longer valid at
            // the current server time. Otherwise the cached data is reused and nothing goes over
            // the network.
            if(ignoreTimestampCheck || !m_lbGuild.CheckGuildSolarSystemBasicInfoValid(solarSystemId, GetCurrServerTime()))
            {
                var req = new GuildSolarSystemBasicInfoReq();
                req.SolarSystemId = solarSystemId;
                req.DynamicDataVersion = dynamicVersion;
                // This single-system path always asks for static data along with the dynamic data.
                req.NeedStaticData = true;
                if (!m_networkClient.SendMessage(req))
                {
                    Debug.LogError("SendMessage SendGuildSolarSystemBasicInfoReq fail");
                    return false;
                }
            }
            else
            {
                // On the cache path, no message is sent, but the changed event is still raised
                // with 0 so listeners get a notification and can read the cached data. The method
                // returns true in this case as well. The null check covers the case of no
                // subscribers.
                if (GuildSolarSystemBasicInfoChangedEvent != null)
                    GuildSolarSystemBasicInfoChangedEvent(0);
            }
            return true;
        }

        public bool SendGuildSolarSystemBuildingInfoReq(int solarSystemId, int buildVersion, bool ignoreTimestampCheck = false)
        {
            Debug.LogWarning(string.Format("<color=red>发送请求军团太阳系信息 SendGuildSolarSystemBuildingInfoReq solarSystemId:{0},buildVersion:{1}</color>", solarSystemId, buildVersion));
            // Applies the same send-or-reuse rule as the basic info request, using the
            // building-specific validity check and the building version.
            if (ignoreTimestampCheck || !m_lbGuild.CheckGuildSolarSystemBuildingInfoValid(solarSystemId, GetCurrServerTime()))
            {
                var req = new GuildSolarSystemBuildingInfoReq();
                req.SolarSystemId = solarSystemId;
                req.BuildingDataVersion = buildVersion;

                if (!m_networkClient.SendMessage(req))
                {
                    Debug.LogError("SendMessage SendGuildSolarSystemBuildingInfoReq fail");
                    return false;
                }
            }
            else
            {
                // Raised with 0 when the cached building info is reused, mirroring the basic info
                // path.
                if (GuildSolarSystemBuildingInfoChangedEvent != null)
                    GuildSolarSystemBuildingInfoChangedEvent(0);
            }
            return true;
        }

        public bool SendGuildSolarSystemBattleInfoReq(int solarSystemId, bool ignoreTimestampCheck = false)
        {
            Debug.LogWarning(string.Format("<color=red>发送请求军团太阳系信息 SendGuildSolarSystemBattleInfoReq solarSystemId:{0}</color>", solarSystemId));

            // 优化所用，只有界面上有需要时才开启该消息
            if(ignoreTimestampCheck || !m_lbGuild.CheckGuildSolarSystemBattleInfoValid(solarSystemId, GetCurrServerTime()))
            {
                // Battle info sends only the system id, with no client version.
                var req = new GuildSolarSystemBattleInfoReq();
                req.SolarSystemId = solarSystemId;
                if (!m_networkClient.SendMessage(req))
                {
                    Debug.LogError("SendMessage SendGuildSolarSystemBattleInfoReq fail");
                    return false;
                }
            }
            else
            {
                // Raised with 0 when cached battle info is reused, so a caller that forced no
                // refresh still receives an event.
                if (GuildSolarSystemBattleInfoChangedEvent != null)
                    GuildSolarSystemBattleInfoChangedEvent(0);
            }
            return true;
        }

        public bool SendGuildBuildingDeployUpgradeReq(int solarSystemId, int buildType)
        {
            // buildType is forwarded as an int with no local validation.
            var req = new GuildBuildingDeployUpgradeReq();
            req.SolarSystemId = solarSystemId;
            req.BuildingType = buildType;
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendBuildingDeployUpgradeReq fail");
                return false;
            }
            return true;
        }

        public bool SendGuildBuildingRecycleReq(int solarSystemId, int buildType)
        {
            var req = new GuildBuildingRecycleReq();
            req.SolarSystemId = solarSystemId;
            req.BuildingType = buildType;
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildBuildingRecycleReq fail");
                return false;
            }
            return true;
        }

        public bool SendGuildBattleDeclareCostReq(int solarSystemId, ulong buildingInstanceId, int battleType)
        {
            // The system id, building instance id and battle type are all sent unchanged, and none
            // is checked locally.
            var req = new GuildBattleDeclareCostReq();
            req.SolarSystemId = solarSystemId;
            req.BuildingInstanceId = buildingInstanceId;
            req.BattleType = battleType;
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildBattleDeclareCostReq fail");
                return false;
            }
            return true;
        }

        public bool SendGuildBuildingBattleStartReq(int solarSystemId, ulong buildingInstanceId)
        {
            // Unlike the cost request, no battle type is sent, so only the system and the building
            // instance identify the target.
            var req = new GuildBuildingBattleStartReq();
            req.SolarSystemId = solarSystemId;
            req.BuildingInstanceId = buildingInstanceId;
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildBuildingRecycleReq fail");
                return false;
            }
            return true;
        }

        public bool SendGuildSolarSystemDelegateMissionRewardMultiReq(int solarSystemId)
        {
            var req = new GuildSolarSystemDelegateMissionRewardMultiReq();
            // Only the solar system id is sent. The request has no mission or reward identifiers
            // of its own.
            req.SolarSystemId = solarSystemId;
            if(!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildSolarSystemDelegateMissionRewardMultiReq fail");
                return false;
            }

            return true;
        }

        public bool SendGuildFleetListSimpleInfoReq()
        {
            var req = new GuildFleetListSimpleInfoReq();
            // The send result is stored in a local before testing it, which behaves the same as
            // the direct checks used elsewhere.
            var result = m_networkClient.SendMessage(req);
            if (!result)
            {
                Debug.LogError("SendMessage send SendGuildFleetListSimpleInfoReq fail");
                return false;
            }
            return true;
        }

        public bool SendGuildFleetCreateReq(string fleetName)
        {
            var req = new GuildFleetCreateReq();
            // fleetName is sent unmodified, with no client-side check for null, empty or length.
            req.FleetName = fleetName;
            var result = m_networkClient.SendMessage(req);
            if (!result)
            {
                Debug.LogError("SendMessage send SendGuildFleetCreateReq fail");
                return false;
            }
            return true;
        }

        public bool SendGuildFleetMemberJoinReq(UInt64 fleetId)
        {
            var req = new GuildFleetMemberJoinReq();
            // Only the fleet id is sent, and the joining player is not named in the request.
            req.FleetId = fleetId;

            var result = m_networkClient.SendMessage(req);
            if (!result)
            {
                Debug.LogError("SendMessage send SendGuildFleetMemberJoinReq fail");
                return false;
            }
            return true;
        }

        public bool SendGuildFleetMemberLeaveReq(UInt64 fleetId)
        {
            var req = new GuildFleetMemberLeaveReq();
            // As with joining, leaving identifies only the fleet, not a member.
            req.FleetId = fleetId;
            var result = m_networkClient.SendMessage(req);
            if (!result)
            {
                Debug.LogError("SendMessage send SendGuildFleetMemberLeaveReq fail");
                return false;
            }
            return true;
        }

        public bool SendGuildFleetDismissReq(UInt64 fleetId)
        {
            var req = new GuildFleetDismissReq();
            req.FleetId = fleetId;
            var result = m_networkClient.SendMessage(req);
            if (!result)
            {
                Debug.LogError("SendMessage send SendGuildFleetDismissReq fail");
                return false;
            }
            return true;
        }

        public bool SendGuildFleetRenameReq(UInt64 fleetId, string fleetName)
        {
            var req = new GuildFleetRenameReq();
            req.FleetId = fleetId;
            // The new name is sent as given, alongside the fleet it applies to.
            req.FleetName = fleetName;
            var result = m_networkClient.SendMessage(req);
            if (!result)
            {
                Debug.LogError("SendMessage send SendGuildFleetRenameReq fail");
                return false;
            }
            return true;
        }

        public bool SendGuildFleetDetailInfoReq(UInt64 fleetId)
        {
            var req = new GuildFleetDetailInfoReq();
            req.FleetId = fleetId;
            uint basicVersion;
            uint memberListVersion;
            // GetGuildFleetDataVersion fills both out parameters from the local cache, so the
            // basic info and the member list each report their own version.
            m_lbGuild.GetGuildFleetDataVersion(fleetId, out basicVersion, out memberListVersion);
            req.BasicInfoVersion = basicVersion;
            // Sending both versions separately lets the two parts of the fleet data be tracked
            // independently of each other.
            req.MemberListVersion = memberListVersion;

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildFleetDetailInfoReq fail");
                return false;
            }
            return true;
        }


        public bool SendGuildFleetSetCommanderReq(UInt64 fleetId, string gameUserId)
        {
            var req = new GuildFleetSetCommanderReq();
            req.FleetId = fleetId;
            // The commander is identified by the game user id string, which is sent unchanged.
            req.GameUserId = gameUserId;

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildFleetSetCommanderReq fail");
                return false;
            }
            return true;
        }

        public bool SendGuildFleetSetInternalPositionsReq(UInt64 fleetId, GuildFleetMemberInfo guildFleetMemberBasicInfo)
        {
            var req = new GuildFleetSetInternalPositionsReq();
            req.FleetId = fleetId;
            // The client-side GuildFleetMemberInfo is converted to its protocol form by
            // CommonLogicUtil before it is attached.
            req.MemberPositionInfo = CommonLogicUtil.Convert2ProGuildFleetMemberBasicInfo(guildFleetMemberBasicInfo);

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildFleetSetInternalPositionsReq fail");
                return false;
            }
            return true;
        }

        public bool SendGuildFleetMemberRetireReq(UInt64 fleetId, string gameUserId, List<uint> fleetPosition)
        {
            var req = new GuildFleetMemberRetireReq();
            req.FleetId = fleetId;
            req.GameUserId = gameUserId;
            // Every position in fleetPosition is copied into the repeated field in list order. An
            // empty list sends no positions.
            req.FleetPositionId.AddRange(fleetPosition);

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildFleetMemberRetireReq fail");
                return false;
            }
            return true;
        }

        public bool SendGuildFleetTransferPositionReq(UInt64 fleetId, string gameUserId, FleetPosition fleetPosition)
        {
            var req = new GuildFleetTransferPositionReq();
            req.FleetId = fleetId;
            req.GameUserId = gameUserId;
            // The enum is cast to uint to match the protocol field. Only one position is sent
            // here, in contrast to the list sent by the retire request.
            req.FleetPositionId = (uint)fleetPosition;

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildFleetTransferPositionReq fail");
                return false;
            }
            return true;
        }

        public bool SendGuildFleetSetFormationTypeReq(UInt64 fleetId, int formationType)
        {
            var req = new GuildFleetSetFormationTypeReq();
            req.FleetId = fleetId;
            // formationType is sent as a raw int with no range check.
            req.FormationType = formationType;

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildFleetSetFormationTypeReq fail");
                return false;
            }
            return true;
        }

        public bool SendGuildFleetKickOutReq(UInt64 fleetId, string gameUserId)
        {
            var req = new GuildFleetKickOutReq();
            req.FleetId = fleetId;
            // The member to remove is identified by fleet id and game user id together.
            req.GameUserId = gameUserId;

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildFleetKickOutReq fail");
                return false;
            }
            return true;
        }

        public bool SendGuildFleetSetAllowToJoinFleetManualReq(ulong fleetId, bool allowToJoinFleetManual)
        {
            var req = new GuildFleetSetAllowToJoinFleetManualReq();
            req.FleetId = fleetId;
            // The flag is sent as given, so calling with the current value still produces a
            // message.
            req.AllowToJoinFleetManual = allowToJoinFleetManual;

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildFleetSetAllowToJoinFleetManualReq fail");
                return false;
            }
            return true;
        }

        public bool SendGuildFleetSetFormationActiveReq(UInt64 fleetId, bool formationActive)
        {
            var req = new GuildFleetSetFormationActiveReq();
            req.FleetId = fleetId;
            // Both enabling and disabling use this one request, distinguished only by
            // IsFormationActive.
            req.IsFormationActive = formationActive;

            if(!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildFleetSetFormationActiveReq fail");
                return false;
            }
            return true;
        }

        public bool SendPlayerGuildFleetSettingReq()
        {
            // No fields are set, so this only asks for the player's current fleet setting.
            var req = new PlayerGuildFleetSettingReq();
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendPlayerGuildFleetSettingReq fail");
                return false;
            }
            return true;
        }

        public bool SendPlayerGuildFleetSettingUpdateReq(GuildFleetPersonalSetting settingFlag)
        {
            var req = new PlayerGuildFleetSettingUpdateReq();
            // The GuildFleetPersonalSetting value is sent as its uint value, so whatever the
            // caller passes, including any combined value, travels as one number.
            req.SettingFlag = (uint)settingFlag;
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendPlayerGuildFleetSettingUpdateReq fail");
                return false;
            }
            return true;
        }

        public bool SendGuildBattleSimpleReportInfoReq()
        {
            // 先检查CD
            var nowTime = GetCurrServerTime();
            // While the cooldown from the last successful send is still in the future, no message
            // goes out. The changed event is raised with 0 and true is returned, so callers cannot
            // tell a skipped request from a sent one.
            if (m_guildBattleSimpleReportReqCDTime > nowTime)
            {
                if (GuildBattleSimpleReportInfoChangedEvent != null)
                    GuildBattleSimpleReportInfoChangedEvent(0);
                return true;
            }

            var req = new GuildBattleSimpleReportInfoReq();
            // 当前已发送的CompletedSimpleReport数量
            var localGuildBattleSimpleReportInfos = m_lbGuild.GetGuildBattleCompletedSimpleReportInfos();
            // The client reports how many completed reports it already holds and the instance id
            // of the last one. For example, three cached reports whose last id is 42 send count 3
            // and id 42, and an empty cache sends 0 and 0.
            req.CompletedSimpleReportCount = (uint)localGuildBattleSimpleReportInfos.Count;
            // The Count check guards Last(), so an empty list never throws here.
            req.LastCompletedSimpleReportInstanceId = localGuildBattleSimpleReportInfos.Count > 0 ? localGuildBattleSimpleReportInfos.Last().m_guildBattleInstanceId : 0;

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage send SendGuildBattleSimpleReportInfoReq fail");
                return false;
            }

            // The five-second cooldown is set only after a successful send, so a failed send can
            // be retried at once. For example, a send at time T blocks further sends until T plus
            // 5 seconds.
            m_guildBattleSimpleReportReqCDTime = nowTime.AddSeconds(5);
            return true;
        }

        public bool SendGuildBattleReportInfoReq(UInt64 reportId)
        {
            // 先检查CD
            var nowTime = GetCurrServerTime();
            DateTime cdTime;
            // When reportId has no entry, TryGetValue leaves cdTime at default(DateTime), which is
            // earlier than any real server time, so a report never requested before is not
            // blocked.
            m_guildBattleReportReqCDTimeDict.TryGetValue(reportId, out cdTime);
            var guildBattleReport = m_lbGuild.GetGuildBattleReportInfo(reportId);

            // Skipping needs both conditions: the report must already be cached in m_lbGuild and
            // its own cooldown must still be running. If the report is not cached, a request is
            // sent even while the cooldown is active.
            if (guildBattleReport != null && nowTime < cdTime)
            {
                if (GuildBattleReportInfoChangedEvent != null)
                    GuildBattleReportInfoChangedEvent(0);
                return true;
            }

            var req = new GuildBattleReportInfoReq();
            req.InstanceId = reportId;
            // ClientVersion is the cached report's m_version, or 0 when nothing is cached, via the
            // null-conditional and null-coalescing operators.
            req.ClientVersion = guildBattleReport?.m_version ?? 0;

            if(!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage SendGuildBattleReportInfoReq fail");
                return false;
            }

            // The cooldown is tracked per reportId and set only after a successful send. This
            // method overwrites entries but never removes them.
            m_guildBattleReportReqCDTimeDict[reportId] = nowTime.AddSeconds(5);
            return true;
        }

        public bool SendGuildSovereignBattleStartReq(int solarSystemId)
        {
            var req = new GuildSovereignBattleStartReq();
            // Only the solar system id is sent, and the log line before the send records it.
            req.SolarSystemId = solarSystemId;
            Debug.Log(string.Format("<color=red>发送 开始主权宣战 Req   solarSystemId={0}</color>", solarSystemId));

            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError("SendMessage send SendGuildSovereignBattleStartReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 请求玩家军团赏金奖励发送请求
        /// </summary>
        public bool SendGuildCompensationListReq()
        {
            Debug.Log(string.Format("SendGuildCompensationListReq"));
            // No fields are set, so the request carries no filter or version.
            var req = new GuildCompensationListReq();
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError(string.Format("SendGuildCompensationListReq Failed!"));
                return false;
            }
            return true;
        }

        public bool SendGuildCompensationReq(ulong instanceId)
        {
            Debug.Log(string.Format("SendGuildCompensationReq instance id:{0}", instanceId));
            var req = new GuildCompensationReq();
            // The instance id is logged both before sending and on failure, so a failed send can
            // be matched to its attempt.
            req.InstanceId = instanceId;
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError(string.Format("SendGuildCompensationReq instance id:{0} failed!", instanceId));
                return false;
            }
            return true;
        }

        public bool SendGuildCompensationCreateReq(ulong instanceId)
        {
            Debug.Log(string.Format("SendGuildCompensationCreateReq Instance Id:{0}", instanceId));
            var req = new GuildCompensationCreateReq();
            // Uses the same single instanceId shape as the request above, but builds a create
            // request instead.
            req.InstanceId = instanceId;
            if (!m_networkClient.SendMessage(req))
            {
                Debug.LogError(string.Format("SendGuildCompensationCreateReq instance id:{0} failed!", instanceId));
                return false;
            }
            return true;
        }
    }
}
