/*
 * Wraps one delegate mission record together with the hired captains assigned to it. It turns
 * cancels, invasion start and end, completion and reward assignment into update calls on a data
 * container. It also works out how long a mission takes from the captains' ship stats and
 * configured constants. The constructor rebuilds the source signal from the mission info and
 * resolves the stored captain ids, marking each found captain as busy. DismissAllCaptain later
 * clears that mark and sends destroyed captains to repair. Getters only read the mission info;
 * every write goes through m_dc, and the static CalcCompleteTime picks a fight, mineral or
 * transport formula by signal type.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public class LBDelegateMission
    {
        /// <summary>
        /// Receives every state and reward write. Getters read m_readOnlyMissionInfo instead, so
        /// they see a change only if the container updates that same DelegateMissionInfo instance.
        /// </summary>
        protected IDelegateMissionListDataContainer m_dc;

        protected LogicBlockHiredCaptainManagementBase m_lbHiredCaptain;

        /// <summary>
        /// Read here and never assigned after construction; all changes go through m_dc.
        /// </summary>
        protected DelegateMissionInfo m_readOnlyMissionInfo;
        /// <summary>
        /// Built by LBSignalFactory from the mission's stored signal data. The `as` cast gives null
        /// if the factory returns another signal class, and then GetInstanceId and
        /// GetMissionCompelteExp would throw.
        /// </summary>
        protected LBSignalDelegateBase m_sourceSignal;
        /// <summary>
        /// Holds only captains the management block could resolve; ids it cannot find are left out,
        /// so this list may be shorter than the mission info's captain list.
        /// </summary>
        protected List<LBStaticHiredCaptain> m_captainList;

        protected Random m_rand;

        const double DelegateFightTimeMultiMin = 0.5;
        const double DelegateFightTimeMultiMax = 5.0;

        public LBDelegateMission(DelegateMissionInfo delegateMission, 
            IDelegateMissionListDataContainer dc, 
            LogicBlockHiredCaptainManagementBase lbHiredCaptain, 
            Random rand)
        {
            m_captainList = new List<LBStaticHiredCaptain>();
            m_readOnlyMissionInfo = delegateMission;
            m_dc = dc;
            m_lbHiredCaptain = lbHiredCaptain;
            m_rand = rand;
            m_sourceSignal = LBSignalFactory.CreateLBSignal(delegateMission.m_sourceSignal) as LBSignalDelegateBase;

            // Must run last, because it reads m_readOnlyMissionInfo, m_lbHiredCaptain and
            // m_captainList set above.
            InitCaptains();
        }

        /// <summary>
        /// A mission can be canceled only while Working; Invading, Complete or already canceled
        /// missions report false.
        /// </summary>
        public bool CheckCancel()
        {
            if (GetState() != DelegateMissionState.Working)
                return false;

            return true;
        }

        /// <summary>
        /// Both branches close the mission with null reward lists and differ only in the state
        /// recorded, so a cancel by the player can be told apart from a system cancel.
        /// </summary>
        public void SetCanceled(bool isByPlayer, DateTime currTime)
        {
            if (isByPlayer)
            {
                m_dc.UpdateDelegateMission4Complete(GetInstanceId(), DelegateMissionState.CancelByPlayer, currTime, null, null);
            }
            else
            {
                m_dc.UpdateDelegateMission4Complete(GetInstanceId(), DelegateMissionState.Cancel, currTime, null, null);
            }
        }

        public void OnInvadeStart(PlayerSimpleInfo invadingPlayeInfo, DateTime invadingStartTime)
        {
            // State is switched to Invading before the invader and start time are recorded, and
            // CheckCancel refuses to cancel until OnInvadeEnd restores Working.
            m_dc.UpdateDelegateMission(GetInstanceId(), DelegateMissionState.Invading);
            m_dc.UpdateDelegateMission4InvadeStart(GetInstanceId(), invadingPlayeInfo, invadingStartTime);
        }

        public void OnInvadeEnd(DelegateMissionInvadeInfo invadeInfo)
        {
            m_dc.UpdateDelegateMission(GetInstanceId(), DelegateMissionState.Working);
            m_dc.UpdateDelegateMission4InvadeEnd(GetInstanceId(), invadeInfo);
        }

        /// <summary>
        /// The guard keeps a repeated completion call from overwriting the stored complete time.
        /// </summary>
        public void OnComplete(DateTime currTime)
        {
            if (GetState() != DelegateMissionState.Complete)
            {
                m_dc.UpdateDelegateMission4Complete(GetInstanceId(), DelegateMissionState.Complete, currTime, null, null);
            }
        }

        public void SetReward(List<ItemInfo> completeRewardList, List<ItemInfo> processRewardList)
        {
            // Passes the current state and stored complete time back unchanged so that only the
            // two reward lists are replaced. Called before completion, it writes whatever complete
            // time is stored at that moment.
            m_dc.UpdateDelegateMission4Complete(GetInstanceId(), GetState(), GetCompeletime(), completeRewardList, processRewardList);
        }

        public ulong GetInstanceId()
        {
            return m_sourceSignal.GetInstanceId();
        }

        public LBSignalDelegateBase GetSourceSignal()
        {
            return m_sourceSignal;
        }

        public DelegateMissionState GetState()
        {
            return m_readOnlyMissionInfo.m_state;
        }

        public DateTime GetStartTime()
        {
            return m_readOnlyMissionInfo.m_startTime;
        }

        public DateTime GetCompeletime()
        {
            return m_readOnlyMissionInfo.m_completeTime;
        }

        public List<LBStaticHiredCaptain> GetCaptainList()
        {
            return m_captainList;
        }

        public List<ulong> GetDestroyCaptainList()
        {
            return m_readOnlyMissionInfo.m_destroyCaptainInstanceIdList;
        }

        public ConfigData.SignalType GetSourceSignalType()
        {
            return m_readOnlyMissionInfo.m_sourceSignal.m_type;
        }

        /// <summary>
        /// Starts from a copy of the complete rewards, then feeds each process reward through
        /// CommonLogicUtil.AddItemInfo2ItemList instead of appending it, so the stored lists
        /// themselves are not modified.
        /// </summary>
        public List<ItemInfo> GetAllRewardList()
        {
            List<ItemInfo> result = new List<ItemInfo>();
            result.AddRange(m_readOnlyMissionInfo.m_completeRewardList);
            foreach (var itemInfo in m_readOnlyMissionInfo.m_processRewardList)
            {
                CommonLogicUtil.AddItemInfo2ItemList(result, itemInfo);
            }

            return result;
        }

        public float GetRewardMultiES()
        {
            return m_readOnlyMissionInfo.m_rewardMulti_ES;
        }

        public int GetCurrDelegateMissionPoolCount()
        {
            return m_readOnlyMissionInfo.m_currDelegateMissionPoolCount;
        }

        public float GetCurrGuildRewardMulti()
        {
            return m_readOnlyMissionInfo.m_currGuildRewardMulti;
        }

        /// <summary>
        /// Sums the store occupancy of every item in both reward lists, one item at a time and
        /// without merging them first.
        /// </summary>
        public ulong GetStoreSpace4Reward()
        {
            ulong space = 0;
            foreach (var item in m_readOnlyMissionInfo.m_completeRewardList)
            {
                object configInfo = LBStoreItem.GetStoreItemConfigData(item.m_configId, item.m_type);
                space += LBStoreItem.GetStoreItemOccupySize(configInfo, item.m_count);
            }
            foreach (var item in m_readOnlyMissionInfo.m_processRewardList)
            {
                object configInfo = LBStoreItem.GetStoreItemConfigData(item.m_configId, item.m_type);
                space += LBStoreItem.GetStoreItemOccupySize(configInfo, item.m_count);
            }

            return space;
        }

        public List<DelegateMissionInvadeInfo> GetInvadeInfoList()
        {
            return m_readOnlyMissionInfo.m_invadeInfoList;
        }

        public DelegateMissionInfo GetReadOnlyDelegateMissionInfo()
        {
            return m_readOnlyMissionInfo;
        }

        public int GetMissionCompelteExp()
        {
            return m_sourceSignal.GetExp();
        }

        /// <summary>
        /// Dispatches on the signal's type, and each `as` cast relies on the type matching the
        /// signal's class. Any other type yields int.MaxValue as the time.
        /// </summary>
        public static double CalcCompleteTime(List<LBStaticHiredCaptain> captainList, LBSignalBase signal)
        {
            switch (signal.GetSignalType())
            {
                case EllaLio.ConfigData.SignalType.SignalType_DelegateFight:
                    return CalcCompleteTime4DelegateFight(captainList, signal as LBSignalDelegateFight);
                case EllaLio.ConfigData.SignalType.SignalType_DelegateMineral:
                    return CalcCompleteTime4DelegateMineral(captainList, signal as LBSignalDelegateMineral);
                case EllaLio.ConfigData.SignalType.SignalType_DelegateTransport:
                    return CalcCompleteTime4DelegateTransport(captainList, signal as LBSignalDelegateTransport);
                default:
                    break;
            }

            return int.MaxValue;
        }

        /// <summary>
        /// Only a lower bound is applied: the raw time is raised to the configured minimum. For
        /// example, a raw 3 with a minimum of 10 gives 10.
        /// </summary>
        private static double CalcCompleteTime4DelegateFight(List<LBStaticHiredCaptain> captainList, LBSignalDelegateFight signal)
        {
            double result = CalcRawCompleteTime4DelegateFight(captainList, signal);
            result = Math.Max(result, CalcDelegateMissionCompleteTimeMin());

            return result;
        }

        /// <summary>
        /// The time is a fight part plus a repair part. The fight part is the multiplier times each
        /// monster's DelegateFightTime, and the repair part is the repair multiplier times
        /// TotalRepaireTime times each team's monster count. Example: multiplier 1.5 with monsters
        /// of 10 and 20 gives 45; repair multiplier 0.5, TotalRepaireTime 4 and teams of 2 and 3
        /// give 10, so the total is 55.
        /// </summary>
        private static double CalcRawCompleteTime4DelegateFight(List<LBStaticHiredCaptain> captainList, LBSignalDelegateFight signal)
        {
            int damageCapNeed = signal.GetConfInfo().DamageNeedValue;
            float damageCapAll = 0;
            float speedMultiAll = 0;
            // Damage capability and speed multiplier are summed over all captains. An empty list
            // passes zeros to the Formula calls.
            foreach (var captain in captainList)
            {
                damageCapAll += captain.GetShipDamageCapabilityValueForCalc();
                speedMultiAll += captain.GetDelegateSignalSpeedMulti(signal.GetSignalType());
            }

            int delegateFightTimeMulti = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)EllaLio.ConfigData.ConfigableConstId.ConfigableConstId_DelegateFightTimeMulti).Value;
            double finalInvadeTimeMulti = Formula.CalcDelegateFightTimeMulti(
                damageCapNeed, damageCapAll, delegateFightTimeMulti, speedMultiAll);

            double resultTime = 0.0f;
            foreach (var npcMonsterId in signal.GetNpcMonsterList())
            {
                ConfigData.ConfigDataNpcMonsterInfo npcMonsterInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcMonsterInfo(npcMonsterId);
                // Monsters with no config entry are skipped and add nothing to the time.
                if (npcMonsterInfo == null)
                    continue;
                resultTime += finalInvadeTimeMulti * npcMonsterInfo.DelegateFightTime;
            }
            
            int survivalCapNeed = signal.GetConfInfo().SurvivalNeedValue;
            float survivalCapAll = 0;
            foreach (var captain in captainList)
            {
                survivalCapAll += captain.GetShipSurvivalCapabilityValue();
            }

            int repairTimeMulti = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)EllaLio.ConfigData.ConfigableConstId.ConfigableConstId_DelegateFightShipRepairMulti).Value;
            // Reuses speedMultiAll from the first captain loop, so speed affects both the fight
            // part and the repair part.
            double finalRepairedTimeMulti = Formula.CalcDelegateFightNeedRepairPercent(
                survivalCapNeed, survivalCapAll, repairTimeMulti,  speedMultiAll);
            int totalRepairedTime = signal.GetConfInfo().TotalRepaireTime;

            // Each entry here is a team id; its contribution scales with the number of monsters in
            // that team.
            foreach (var npcMonsterId in signal.GetMonsterTeamList())
            {
                ConfigData.ConfigDataNpcMonsterTeamInfo npcMonsterTeamInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcMonsterTeamInfo(npcMonsterId);
                if (npcMonsterTeamInfo == null)
                    continue;
                resultTime += finalRepairedTimeMulti * totalRepairedTime * npcMonsterTeamInfo.NpcMonsterIdList.Count;
            }

            return resultTime;
        }

        private static double CalcCompleteTime4DelegateMineral(List<LBStaticHiredCaptain> captainList, LBSignalDelegateMineral signal)
        {
            double result = CalcRawCompleteTime4DelegateMineral(captainList, signal);
            result = Math.Max(result, CalcDelegateMissionCompleteTimeMin());

            return result;
        }

        /// <summary>
        /// Mining output per round and cargo space are summed over captains and handed with the
        /// mineral count and packed size to Formula.CalcDelegateMineralTime.
        /// </summary>
        private static double CalcRawCompleteTime4DelegateMineral(List<LBStaticHiredCaptain> captainList, LBSignalDelegateMineral signal)
        {
            int mineralCount = signal.GetMineralCount();
            int mineralId = signal.GetMineralType();
            // Reads the mineral type config twice, once per field, with the same id.
            float miningMult = ConfigDataHelper.ConfigDataLoader.GetConfigDataMineralTypeInfo(mineralId).MiningMult;
            float packedSize = ConfigDataHelper.ConfigDataLoader.GetConfigDataMineralTypeInfo(mineralId).PackedSize;
            int miningTimeReduceRatio = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)EllaLio.ConfigData.ConfigableConstId.ConfigableConstId_DelegateMineralCircleTime).Value;
            double shipOneRoundMiningCountAll = 0;
            double storeSpaceAll = 0;
            foreach (var captain in captainList)
            {
                // Each captain's per-round mining count is divided by the configured circle-time
                // constant before it is summed, so a larger constant lowers the total output used.
                shipOneRoundMiningCountAll += captain.GetShipOneRoundMiningCount(miningMult) / miningTimeReduceRatio;
                storeSpaceAll += captain.GetShipItemStoreSpaceMax();
            }

            double resultTime = Formula.CalcDelegateMineralTime(mineralCount, packedSize, shipOneRoundMiningCountAll, storeSpaceAll);

            return resultTime;
        }

        private static double CalcCompleteTime4DelegateTransport(List<LBStaticHiredCaptain> captainList, LBSignalDelegateTransport signal)
        {
            double result = CalcRawCompleteTime4DelegateTransport(captainList, signal);
            result = Math.Max(result, CalcDelegateMissionCompleteTimeMin());

            return result;
        }

        /// <summary>
        /// Cargo space and speed multiplier are summed over captains. They go with the goods count,
        /// jump distance and configured per-jump minutes into Formula.CalcDelegateTransportTime.
        /// </summary>
        private static double CalcRawCompleteTime4DelegateTransport(List<LBStaticHiredCaptain> captainList, LBSignalDelegateTransport signal)
        {
            int goodsCount = signal.GetGoodsCount();
            int jumpDistance = signal.GetJumpDistance();
            double storeSpaceAll = 0;
            float speedMultiAll = 0;
            foreach (var captain in captainList)
            {
                storeSpaceAll += captain.GetShipItemStoreSpaceMax();
                speedMultiAll += captain.GetDelegateSignalSpeedMulti(signal.GetSignalType());
            }

            int jumpOneTimeInMinute = CalcDelegateTransportOneJumpTime();
            double resultTime = Formula.CalcDelegateTransportTime(goodsCount, jumpDistance, storeSpaceAll, jumpOneTimeInMinute, speedMultiAll);

            return resultTime;
        }

        /// <summary>
        /// Read from config on every call; each of the three time formulas uses it as its floor.
        /// </summary>
        public static int CalcDelegateMissionCompleteTimeMin()
        {
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)EllaLio.ConfigData.ConfigableConstId.ConfigableConstId_DelegateMissionCompleteTimeMin).Value;
        }

        public static int CalcDelegateMissionCompleteTimeMax()
        {
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)EllaLio.ConfigData.ConfigableConstId.ConfigableConstId_DelegateMissionCompleteTimeMax).Value;
        }

        public static int CalcDelegateTransportOneJumpTime()
        {
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)EllaLio.ConfigData.ConfigableConstId.ConfigableConstId_DelegateTransportOneJumpTime).Value;
        }

        /// <summary>
        /// Resolves each stored captain id through the hired captain manager. Found captains are
        /// added to m_captainList and flagged as in a delegate mission; ids with no captain are
        /// skipped silently.
        /// </summary>
        protected void InitCaptains()
        {
            foreach (var npcCaptain in m_readOnlyMissionInfo.m_captainList)
            {
                var captain = m_lbHiredCaptain.GetCaptainByInstanceId(npcCaptain.GetInstanceId());
                if (captain == null)
                    continue;

                m_captainList.Add(captain);

                captain.SetInDelegateMission(true);
            }
        }

        /// <summary>
        /// Walks only the captains resolved at construction. Those whose ids appear in the
        /// destroyed list are set to need repair before every captain is released from the mission.
        /// </summary>
        public void DismissAllCaptain()
        {
            foreach (var captain in m_captainList)
            {
                if (m_readOnlyMissionInfo.m_destroyCaptainInstanceIdList.Contains(captain.GetInstanceId()))
                {
                    captain.SetCurrShipRepairState(true);
                }

                captain.SetInDelegateMission(false);
            }
        }
    }
}
