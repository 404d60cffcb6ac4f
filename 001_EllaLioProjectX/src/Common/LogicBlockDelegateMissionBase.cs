/*
 * Manages a player's active delegate missions: it checks and applies start, player cancel and
 * reward claim (balance), and passes invasion events on to the PVP invade rescue block. Each
 * mission exists twice, as a record in the delegate mission data container and as an
 * LBDelegateMission wrapper in m_delegateMissionList, and AddDelegateMission and
 * RemoveDelegateMission change both so they stay in sync. Initialize must run before
 * PostInitialize, because PostInitialize builds the wrappers from the container and the captain
 * module cached by Initialize. Each Check method returns false with a negative error code at the
 * first failed rule. The matching action method runs only after that check passes.
 */
using ProtoBuf;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 如果和该类同时拥有改lb名称的DC，那么使用该类作为lb的基类，处理通用的模块业务逻辑
    /// 具体定制的逻辑在子类中实现和扩充
    /// </summary>
    public class LogicBlockDelegateMissionBase
    {
        protected IDelegateMissionListDataContainer m_dc;
        protected LogicBlockItemStoreBase m_lbItemStore;
        protected LogicBlockSignalBase m_lbSignal;
        protected LogicBlockHiredCaptainManagementBase m_lbHiredCaptain;
        protected LogicBlockTechBase m_lbTech;
        protected ILBPlayerContext m_playerCtx;

        protected List<LBDelegateMission> m_delegateMissionList;

        public LogicBlockDelegateMissionBase()
        {
            m_delegateMissionList = new List<LBDelegateMission>();
        }

        /// <summary>
        /// Only caches the player's modules and data container; no mission data is read until
        /// PostInitialize.
        /// </summary>
        public bool Initialize(ILBPlayerContext playerCtx)
        {
            m_dc = playerCtx.GetDelegateMissionDC();
            m_lbItemStore = playerCtx.GetLBItemStore();
            m_lbSignal = playerCtx.GetLBSignal();
            m_playerCtx = playerCtx;
            m_lbHiredCaptain = playerCtx.GetLBHiredCaptainManagement();
            m_lbTech = playerCtx.GetLBTech();

            return true;
        }

        public virtual bool PostInitialize()
        {
            // 通过DC初始化出LB内部的业务数据
            foreach (var missionInfo in m_dc.GetDelegateMissionList())
            {
                // Wraps each stored mission record once; only the wrapper list is filled here,
                // because the records are already in the container.
                m_delegateMissionList.Add(new LBDelegateMission(missionInfo, m_dc, m_lbHiredCaptain, m_playerCtx.GetRandom()));
            }

            return true;
        }

        /// <summary>
        /// 检查委派任务
        /// </summary>
        public bool CheckDelegateMissionStart(List<LBStaticHiredCaptain> captainList, LBSignalBase signal, out double completeTime, out int errCode)
        {
            // Starts at int.MaxValue so a failed count check still hands back a value that no
            // valid completion time exceeds.
            completeTime = int.MaxValue;
            errCode = 0;

            // The current count is checked against the cap from CalcDelegateMissionCountMax. A
            // count equal to the cap is rejected with -900.
            if (GetMissionList().Count >= CalcDelegateMissionCountMax())
            {
                errCode = -900;
                return false;
            }

            completeTime = CalcDelegateMissionCompleteTime(captainList, signal);
            // Checked only after the count test, so completeTime is the real estimate only when
            // this stage is reached; a longer time fails with -913.
            if (completeTime > LBDelegateMission.CalcDelegateMissionCompleteTimeMax())
            {
                errCode = -913;
                return false;
            }

            return true;
        }

        public bool CheckDelegateMissionCancelByPlayer(ulong instanceId, out int errorCode)
        {
            errorCode = 0;

            var mission = GetMissionByInstanceId(instanceId);
            if (mission == null)
            {
                // 没找到委派任务
                errorCode = -901;
                return false;
            }

            // Checks run in order: -901 for a missing mission, then -803 when the player is away
            // from the mothership, then -907 from the mission's own cancel rule.
            if (!m_playerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                //玩家不在母港，不能取消
                errorCode = -803;
                return false;
            }

            if (!mission.CheckCancel())
            {
                //委派任务当前不能取消
                errorCode = -907;
                return false;
            }

            return true;
        }

        public bool CheckDelegateMissionBalance(ulong signalInstanceId, out int errCode)
        {
            errCode = 0;

            var mission = GetMissionByInstanceId(signalInstanceId);
            if (mission == null)
            {
                // 没找到委派任务
                errCode = -901;
                return false;
            }

            var state = mission.GetState();
            // Rewards can be claimed from a mission that completed, was cancelled, or was
            // cancelled by the player; any other state gives -909.
            if (state != DelegateMissionState.Complete
                && state != DelegateMissionState.Cancel
                && state != DelegateMissionState.CancelByPlayer)
            {
                // 委派任务不是完成状态，不能领奖
                errCode = -909;
                return false;
            }

            // The space check uses the storage space the mission's rewards need. It does not
            // reserve that space.
            if (!m_lbItemStore.HasSpace(mission.GetStoreSpace4Reward()))
            {
                // 没有足够的库存空间领取奖励
                errCode = -910;
                return false;
            }

            return true;
        }

        public void OnDelegateMissionStart(DelegateMissionInfo info)
        {
            AddDelegateMission(info);
        }

        public void OnDelegateMissionInvadeStart(ulong signalInstanceId, PlayerSimpleInfo invadingPlayeInfo)
        {
            var mission = GetMissionByInstanceId(signalInstanceId);
            if (mission == null)
            {
                // 没找到委派任务
                return;
            }

            // The mission is updated first because the rescue block then copies the invading
            // player and invade start time from this mission.
            mission.OnInvadeStart(invadingPlayeInfo, m_playerCtx.GetCurrServerTime());

            m_playerCtx.GetLBPVPInvadeRescue().OnSelfMissionInvadeStart(mission);
        }

        public void OnDelegateMissionInvadeEnd(ulong signalInstanceId, DelegateMissionInvadeInfo invadeInfo)
        {
            var mission = GetMissionByInstanceId(signalInstanceId);
            if (mission == null)
            {
                // 没找到委派任务
                return;
            }

            // The invade result goes to the mission before the rescue block drops its entry for
            // this mission.
            mission.OnInvadeEnd(invadeInfo);

            m_playerCtx.GetLBPVPInvadeRescue().OnSelfMissionInvadeEnd(mission);
        }

        public virtual bool DelegateMissionBalance(ulong signalInstanceId, out List<ItemInfo> rewardList, out int errCode)
        {
            rewardList = null;

            if (!CheckDelegateMissionBalance(signalInstanceId, out errCode))
            {
                return false;
            }

            var mission = GetMissionByInstanceId(signalInstanceId);
            // The reward list is read before captains are dismissed and the mission is removed, so
            // it reflects the finished mission.
            rewardList = mission.GetAllRewardList();

            // 撤离船长
            mission.DismissAllCaptain();

            // 增加经验
            if (mission.GetState() == DelegateMissionState.Complete)
            {
                // Only a completed mission gives captain experience; cancelled ones return rewards
                // but no experience.
                AddExp2Captain(mission);
            }

            // 记录历史记录
            m_dc.AddHistoryDelegateMission(mission.GetReadOnlyDelegateMissionInfo());

            // Recorded in history before removal so the record is taken while the mission is still
            // present.
            RemoveDelegateMission(signalInstanceId);

            return true;
        }

        public double CalcDelegateMissionCompleteTime(List<LBStaticHiredCaptain> captainList, LBSignalBase signal)
        {
            return LBDelegateMission.CalcCompleteTime(captainList, signal);
        }

        public int CalcDelegateMissionCountMax()
        {
            // Cap = default value plus mothership tech bonus, limited to the configured maximum.
            // For example, default 3 plus bonus 2 with maximum 4 gives 5, cut to 4.
            int defVal = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigDataConfigableConstInfo.ID_DEF_DELEGATEMISSION_COUNT_MAX).Value;
            int maxVal = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigDataConfigableConstInfo.ID_DELEGATEMISSIONN_COUNT_MAX).Value;
            var calc = m_lbTech.AllocTempPropertiesCalc4InStation();
            // The property calculator is allocated and freed as a pair around this one read. The
            // bonus is cast to int, so any fraction is dropped.
            int adjust = (int)calc.CalcPropertiesById(PropertiesSource.MotherShipTech_DelegateMissionCount);
            m_lbTech.FreeTempPropertiesCalc4InStation();
            int val = defVal + adjust;
            if (val > maxVal)
            {
                val = maxVal;
            }

            return val;
        }

        /// <summary>
        /// Empty hook that subclasses override to give experience after a completed mission.
        /// </summary>
        protected virtual void AddExp2Captain(LBDelegateMission mission)
        {
        }

        public List<LBDelegateMission> GetMissionList()
        {
            // Returns the live list, so changes made by callers change this block's state.
            return m_delegateMissionList;
        }

        public LBDelegateMission GetMissionByInstanceId(ulong instanceId)
        {
            // Linear search returning the first mission with this instance id, or null if there is
            // none.
            foreach (var mission in m_delegateMissionList)
            {
                if (mission.GetInstanceId() == instanceId)
                {
                    return mission;
                }
            }

            return null;
        }

        public List<DelegateMissionInfo> GetHistoryDelegateMissionList()
        {
            return m_dc.GetHistoryDelegateMissionList();
        }

        protected LBDelegateMission AddDelegateMission(DelegateMissionInfo missionInfo)
        {
            // The container record is added before its wrapper, so both collections hold the new
            // mission.
            m_dc.AddDelegateMission(missionInfo);
            var lbMission = new LBDelegateMission(missionInfo, m_dc, m_lbHiredCaptain, m_playerCtx.GetRandom());
            m_delegateMissionList.Add(lbMission);

            return lbMission;
        }

        protected void RemoveDelegateMission(ulong signalInstanceId)
        {
            // The container record is removed even when no wrapper matches.
            m_dc.RemoveDelegateMission(signalInstanceId);
            foreach (var mission in m_delegateMissionList)
            {
                if (mission.GetInstanceId() == signalInstanceId)
                {
                    m_delegateMissionList.Remove(mission);
                    // Only the first match is removed. The break stops the loop right after the
                    // list changes, which a foreach over that list would not allow.
                    break;
                }
            }
        }
    }
}
