/*
 * Keeps the list of invasions the player can see and rescue: the player's own delegate missions
 * under invasion and those reported for guild members. PostInitialize rebuilds own-mission entries
 * from the delegate mission block's wrappers. It must therefore run after that block's
 * PostInitialize, or the list it reads is still empty. Guild entries are also saved to the invade
 * rescue data container and reloaded from it, but own-mission entries are only rebuilt from
 * missions. Starts and ends raise the matching public Action events, and entries are found either
 * by signal instance id or by the pair of manual quest solar system id and scene instance id.
 */
using System.Collections.Generic;
using ProtoBuf;
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// PVPInvadeRescue逻辑模块
    /// 如果和该类同时拥有改lb名称的DC，那么使用该类作为lb的基类，处理通用的模块业务逻辑
    /// 具体定制的逻辑在子类中实现和扩充
    /// </summary>
    public class LogicBlockPVPInvadeRescueBase
    {
        protected LogicBlockSignalBase m_lbSignal;
        protected LogicBlockDelegateMissionBase m_lbDelegateMission;
        protected ILBPlayerContext m_playerCtx;

        /// <summary>
        /// Own-mission events carry the mission instance id. Guild events also carry the manual
        /// quest solar system and scene instance ids.
        /// </summary>
        public Action<ulong> EventOnSelfMissionInvadeStart;
        public Action<ulong> EventOnSelfMissionInvadeEnd;
        public Action<ulong, int, uint> EventOnGuildMemberMissionInvadeStart;
        public Action<ulong, int, uint> EventOnGuildMemberMissionInvadeEnd;
        protected List<LBPVPInvadeRescue> m_invadeRescueList;

        private IInvadeRescueDataContainer m_dc;

        public LogicBlockPVPInvadeRescueBase()
        {
            m_invadeRescueList = new List<LBPVPInvadeRescue>();
        }

        public bool Initialize(ILBPlayerContext playerCtx)
        {
            m_lbSignal = playerCtx.GetLBSignal();
            m_playerCtx = playerCtx;
            m_lbDelegateMission = playerCtx.GetLBDelegateMission();
            m_dc = playerCtx.GetInvadeRescueDC();

            return true;
        }

        public virtual bool PostInitialize()
        {
            // 处理自己正在被侵略的委派任务
            foreach (var mission in m_lbDelegateMission.GetMissionList())
            {
                // Only missions in the Invading state that still record an invading player get a
                // rescue entry.
                if (mission.GetState() != DelegateMissionState.Invading)
                {
                    continue;
                }
                if (mission.GetReadOnlyDelegateMissionInfo().m_currInvadingPlayerInfo == null)
                {
                    continue;
                }
                var rescueInfo = CreatePVPInvadeRescueInfo(mission, m_playerCtx.GetPlayerSimpleInfo());
                AddPVPInvadeRescue(rescueInfo);
            }

            // 添加公会成员的正在被侵略的委派任务
            foreach (var rescueInfo in m_dc.GetPVPInvadeRescueList())
            {
                // Guild members' entries come from the container; own ones were built above.
                AddPVPInvadeRescue(rescueInfo);
            }

            return true;
        }

        /// <summary>
        /// Takes a snapshot of the mission: source signal, owner, each captain's static info with
        /// level and current ship in matching order, destroyed captain ids, invader and invade
        /// start time.
        /// </summary>
        static PVPInvadeRescueInfo CreatePVPInvadeRescueInfo(LBDelegateMission mission, PlayerSimpleInfo sourcePlayerInfo)
        {
            var rescueInfo = new PVPInvadeRescueInfo()
            {
                m_sourceSignal = mission.GetSourceSignal().GetSignalInfo(),
                m_sourcePlayerInfo = sourcePlayerInfo,
            };
            foreach (var captain in mission.GetCaptainList())
            {
                rescueInfo.m_captainStaticList.Add(captain.GetNpcCaptainInfo().m_staticInfo);
                rescueInfo.m_captainDynamicList.Add(new NpcCaptainSimpleDynamicInfo()
                {
                    m_level = captain.GetLevel(),
                    m_currShipId = captain.GetCurrShipId(),
                });
            }

            rescueInfo.m_destroyCaptainInstanceIdList.AddRange(mission.GetDestroyCaptainList());
            rescueInfo.m_invadePlayerInfo = mission.GetReadOnlyDelegateMissionInfo().m_currInvadingPlayerInfo;
            rescueInfo.m_invadeStartTime = mission.GetReadOnlyDelegateMissionInfo().m_invadeStartTime;

            return rescueInfo;
        }

        public void OnSelfMissionInvadeStart(LBDelegateMission mission)
        {
            // Own-mission entries are added only to the in-memory list, not to the container.
            var rescueInfo = CreatePVPInvadeRescueInfo(mission, m_playerCtx.GetPlayerSimpleInfo());
            AddPVPInvadeRescue(rescueInfo);

            if (EventOnSelfMissionInvadeStart != null)
            {
                EventOnSelfMissionInvadeStart(mission.GetInstanceId());
            }
        }

        public void OnSelfMissionInvadeEnd(LBDelegateMission mission)
        {
            RemovePVPInvadeRescue(mission.GetInstanceId());
            if (EventOnSelfMissionInvadeEnd != null)
            {
                EventOnSelfMissionInvadeEnd(mission.GetInstanceId());
            }
        }

        public void OnGuildMemberInvadeStart(PVPInvadeRescueInfo invadeInfo)
        {
            AddPVPInvadeRescue(invadeInfo);
            // Guild entries go to both the list and the container, so PostInitialize can restore
            // them.
            m_dc.AddPVPInvadeRescueInfo(invadeInfo);

            if (EventOnGuildMemberMissionInvadeStart != null)
            {
                EventOnGuildMemberMissionInvadeStart(
                    invadeInfo.m_sourceSignal.m_instanceId,
                    invadeInfo.m_manualQuestSolarsystemId,
                    invadeInfo.m_manualQuestSceneInstanceId);
            }
        }

        public void OnGuildMemberInvadeEnd(ulong signalInstanceId, int manualQuestSolarsystemId, uint manualQuestSceneInstanceId)
        {
            RemovePVPInvadeRescue(signalInstanceId, manualQuestSolarsystemId, manualQuestSceneInstanceId);

            if (EventOnGuildMemberMissionInvadeEnd != null)
            {
                EventOnGuildMemberMissionInvadeEnd(signalInstanceId, manualQuestSolarsystemId, manualQuestSceneInstanceId);
            }
        }

        public List<LBPVPInvadeRescue> GetInvadeRescueList()
        {
            return m_invadeRescueList;
        }

        public LBPVPInvadeRescue GetInvadeRescueByInstanceId(ulong instanceId, int manualQuestSolarSystemId = 0, uint manualQuestInstanceId = 0)
        {
            foreach (var rescue in m_invadeRescueList)
            {
                // A zero instance id never matches, so lookup can fall back to the manual quest
                // pair.
                if (instanceId != 0 && rescue.GetInstanceId() == instanceId)
                {
                    return rescue;
                }

                // Matches on the solar system id plus scene instance id when the solar system id
                // is nonzero. For example, (0, 5, 7) finds the entry with solar system 5 and scene
                // 7.
                if (manualQuestSolarSystemId != 0 && manualQuestSolarSystemId == rescue.GetManualQuestSolarSystemId() && manualQuestInstanceId == rescue.GetManualQuestSceneInstanceId())
                {
                    return rescue;
                }
            }

            return null;
        }

        public int GetSelfInvadeRescueCount()
        {
            var roomPlayerCount = 0;
            foreach (var rescue in m_invadeRescueList)
            {
                // Counts entries whose source player has the current player's game user id, which
                // are the player's own missions.
                if (rescue.GetSourcePlayerInfo().m_playerGameUserId == m_playerCtx.GetPlayerSimpleInfo().m_playerGameUserId)
                {
                    roomPlayerCount++;
                }
            }

            return roomPlayerCount;
        }

        protected LBPVPInvadeRescue AddPVPInvadeRescue(PVPInvadeRescueInfo rescueInfo)
        {
            var lbRescue = new LBPVPInvadeRescue(rescueInfo);
            m_invadeRescueList.Add(lbRescue);

            return lbRescue;
        }

        protected void RemovePVPInvadeRescue(ulong signalInstanceId, int manualQuestSolarsystemId = 0, uint manualQuestSceneInstanceId = 0)
        {
            foreach (var rescue in m_invadeRescueList)
            {
                // A nonzero signal id selects removal by instance id; zero selects removal by the
                // manual quest pair.
                if (signalInstanceId != 0)
                {
                    if (rescue.GetInstanceId() == signalInstanceId)
                    {
                        m_invadeRescueList.Remove(rescue);
                        // Only the first match is removed. The break avoids continuing a foreach
                        // over a list that was just changed.
                        break;
                    }
                }
                else
                {
                    if (rescue.GetManualQuestSceneInstanceId() == manualQuestSceneInstanceId && rescue.GetManualQuestSolarSystemId() == manualQuestSolarsystemId)
                    {
                        m_invadeRescueList.Remove(rescue);
                        break;
                    }
                }
            }

            // Called with the same arguments whether or not a list entry matched, which also
            // covers own-mission entries that were never stored there.
            m_dc.RemovePVPInvadeRescueInfo(signalInstanceId, manualQuestSolarsystemId, manualQuestSceneInstanceId);
        }
    }
}
