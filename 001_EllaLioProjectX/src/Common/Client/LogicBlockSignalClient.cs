/*
 * Client-side signal state and the virtual buff descriptions shown for delegate missions. Delegate
 * and manual signal lists are replaced wholesale on each update, while emergency signals are added
 * one at a time. The delegate, manual and PVP scan probes and the client player context are looked
 * up lazily and then cached in fields. Buff descriptions combine two sources: the solar system's
 * delegate mission pool-count config, which gives a reduction per signal type, and the guild's
 * sovereignty reward multiplier for that system. Each source yields an entry only when its value
 * is not effectively zero.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    [Serializable]
    public class LogicBlockSignalClient : LogicBlockSignalBase
    {
        private LBScanProbe m_delegateScanProbe;
        private LBScanProbe m_manualScanProbe;
        private LBScanProbe m_pvpScanProbe;
        private ILBPlayerContextClient m_playerCtxClient;

        /// <summary>
        /// Clears every existing delegate signal before adding the new ones, so the list passed in
        /// becomes the full delegate set.
        /// </summary>
        public void OnDelegateSignalUpdate(List<SignalInfo> signalList)
        {
            RemoveAllDelegateSignal();
            foreach (SignalInfo signal in signalList)
            {
                AddDelegateSignal(signal);
            }
        }

        public void OnManualSignalUpdate(List<SignalInfo> manualSignalList)
        {
            RemoveAllManualSignal();
            foreach (SignalInfo signal in manualSignalList)
            {
                AddManualSignal(signal);
            }
        }

        public void OnEmergencySignalAdd(SignalInfo signal)
        {
            AddEmergencySignal(signal);
        }

        public LBScanProbe DelegateScanProbe
        {
            get
            {
                // List.Find returns null when no probe has this type. A null result is not cached,
                // so the search runs again on every get until such a probe exists. The same
                // applies to the manual and PVP probes below.
                if (m_delegateScanProbe == null)
                {
                    m_delegateScanProbe = m_scanProbeList.Find(
                        (LBScanProbe elem) =>
                            elem.GetScanProbeType() == 
                                ScanProbeType.DelegateScanProbe);
                }
                return m_delegateScanProbe;
            }
        }

        public LBScanProbe ManualScanProbe
        {
            get
            {
                if (m_manualScanProbe == null)
                {
                    m_manualScanProbe = m_scanProbeList.Find(
                        (LBScanProbe elem) =>
                            elem.GetScanProbeType() ==
                                ScanProbeType.ManualScanProbe);
                }
                return m_manualScanProbe;
            }
        }

        public LBScanProbe PVPScanProbe
        {
            get
            {
                if (m_pvpScanProbe == null)
                {
                    m_pvpScanProbe = m_scanProbeList.Find(
                        (LBScanProbe elem) =>
                            elem.GetScanProbeType() == 
                                ScanProbeType.PVPScanProbe);
                }
                return m_pvpScanProbe;
            }
        }

        protected ILBPlayerContextClient PlayerCtxClient
        {
            get
            {
                // If m_playerCtx is not an ILBPlayerContextClient the cast yields null, which is
                // not cached, so the cast is retried on each access.
                if (m_playerCtxClient == null)
                {
                    m_playerCtxClient =
                        m_playerCtx as ILBPlayerContextClient;
                }
                return m_playerCtxClient;
            }
        }

        /// <summary>
        /// 获取信号影响到驻守任务的虚拟Buff描述
        /// </summary>
        /// <param name="signalInfo"></param>
        /// <returns></returns>
        public List<VirtualBuffDesc> GetVirtualBuffsInfluenceToDelegateMission(LBSignalDelegateBase signalInfo)
        {
            // Holds at most two entries, pool count first and guild reward second; it is empty
            // when neither applies.
            List<VirtualBuffDesc> result = new List<VirtualBuffDesc>();
            
            //星系信号等级减少的Buff
            var basicVirtualBuff = GetVirtualBuffDescForDelegateMissionPoolCount(signalInfo.GetSignalType(), GetDelegateMissionPoolCountInfoForSignal(signalInfo));
            if (basicVirtualBuff != null)
            {
                result.Add(basicVirtualBuff);
            }

            //军团主权增加的任务收益
            var guildVirtualBuff = GetVirtualBuffDescForSolarSystemDelegateMissionRewardMulti(signalInfo.GetSolarSystemId());
            if (guildVirtualBuff != null)
            {
                result.Add(guildVirtualBuff);
            }
            
            return result;
        }

        private ConfigDataSolarSystemDelegateMissionPoolCountInfo GetDelegateMissionPoolCountInfoForSignal(
            LBSignalDelegateBase signalInfo)
        {
            ConfigDataSolarSystemDelegateMissionPoolCountInfo poolCountInfo;
            // Returns null when the solar system has no pool-count config; the pool-count buff
            // method then returns null as well.
            if (!PlayerCtxClient.GetLBSolarSystemPoolInfo().TryGetSolarSystemDelegateMissionPoolCountInfo(
                    signalInfo.GetSolarSystemId(), out poolCountInfo))
            {
                return null;
            }

            return poolCountInfo;
        }

        public VirtualBuffDesc GetVirtualBuffDescForDelegateMissionPoolCount(SignalType signalType,
            ConfigDataSolarSystemDelegateMissionPoolCountInfo poolCountInfo)
        {
            // A null config means no pool-count entry for this system.
            if (poolCountInfo == null)
                return null;

            float poolCountReduce = 0f;
            // Signal types other than fight, mineral and transport leave the reduction at 0, which
            // produces no buff.
            switch (signalType)
            {
                case SignalType.SignalType_DelegateFight:
                    poolCountReduce = poolCountInfo.FightSignalReduce;
                    break;
                case SignalType.SignalType_DelegateMineral:
                    poolCountReduce = poolCountInfo.MineralSignalReduce;
                    break;
                case SignalType.SignalType_DelegateTransport:
                    poolCountReduce = poolCountInfo.TransportSignalReduce;
                    break;
            }

            // Values within 0.00001 of zero are treated as zero, so a float that is nearly zero
            // does not produce an empty buff row.
            if (Math.Abs(poolCountReduce) > 0.00001)
            {
                var info = new VirtualBuffDesc()
                {
                    m_bufType = VirtualBufType.DelegateMissionPoolCount,
                    m_bufTitleText = ConfigDataHelper.StringTableProvider
                        .GetStringInDefaultStringTable(poolCountInfo.NameStrKey),
                    m_bufDetailDesc = ConfigDataHelper.StringTableProvider
                        .GetStringInDefaultStringTable(poolCountInfo.DescStrKey)
                };
                var formatStrKey = CommonLogicUtil.GetStringKeyInStringTableWithId(
                    StringTableId.StringTableId_QuestRewardBonus);
                info.m_bufEffectFormatStrList.Add(ConfigDataHelper
                    .StringTableProvider.GetStringInDefaultStringTable(formatStrKey));

                //客户端这里是+-的百分比值
                info.m_bufEffectValueList.Add(-poolCountReduce / 100);

                info.m_bufIconPath = CommonLogicUtil.GetIconSpriteResFullPath(
                    "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/", poolCountInfo.IconResString);

                return info;
            }
            return null;
        }

        public VirtualBuffDesc GetVirtualBuffDescForSolarSystemDelegateMissionRewardMulti(int solarSystemId)
        {
            // Requires the guild block to be a LogicBlockGuildClient; any other type makes this
            // cast throw.
            var reward =
                ((LogicBlockGuildClient)PlayerCtxClient.GetLBGuild()).GetGuildSolarSystemDelegateMissionRewardMulti(
                    solarSystemId);
            if (Math.Abs(reward) > 0.00001)
            {
                var info = new VirtualBuffDesc()
                {
                    m_bufType = VirtualBufType.PlayerSovereignty
                };
                var title = CommonLogicUtil.GetStringKeyInStringTableWithId(
                    StringTableId.StringTableId_PlayerSovereigntyReward);
                info.m_bufTitleText = ConfigDataHelper
                    .StringTableProvider.GetStringInDefaultStringTable(title);
                var desc = CommonLogicUtil.GetStringKeyInStringTableWithId(
                    StringTableId.StringTableId_PlayerSovereigntyRewardDesc);
                info.m_bufDetailDesc = ConfigDataHelper
                    .StringTableProvider.GetStringInDefaultStringTable(desc);

                var formatStrKey = CommonLogicUtil.GetStringKeyInStringTableWithId(
                    StringTableId.StringTableId_QuestRewardBonus);
                info.m_bufEffectFormatStrList.Add(ConfigDataHelper
                    .StringTableProvider.GetStringInDefaultStringTable(formatStrKey));

                //客户端这里是+-的百分比值
                info.m_bufEffectValueList.Add(reward);

                info.m_bufIconPath =
                    "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_VirtualBuff_PlayerSovereignty.png@Icon_VirtualBuff_PlayerSovereignty";

                return info;
            }
            return null;
        }
    }
}
