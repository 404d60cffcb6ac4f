/*
 * Wraps one read-only PVP invade rescue record and turns its serialized source signal into a live
 * signal object when it is built. Most getters hand back the record's fields unchanged. Signal
 * type, destination solar system and allowed ship types come from that signal while it reports a
 * nonzero instance id. Otherwise they fall back to the record's manual quest data.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public class LBPVPInvadeRescue
    {
        protected PVPInvadeRescueInfo m_readOnlyRescueInfo;
        /// <summary>
        /// Built by the constructor. It is null when the factory result is not an
        /// LBSignalDelegateBase, and GetInstanceId guards against that.
        /// </summary>
        protected LBSignalDelegateBase m_sourceSignal;

        public LBPVPInvadeRescue(PVPInvadeRescueInfo pvpInvadeRescue)
        {
            m_readOnlyRescueInfo = pvpInvadeRescue;
            m_sourceSignal = LBSignalFactory.CreateLBSignal(pvpInvadeRescue.m_sourceSignal) as LBSignalDelegateBase;
        }

        /// <summary>
        /// Returns 0 when there is no signal. The other getters use 0 to mean the rescue came from
        /// a manual quest.
        /// </summary>
        public ulong GetInstanceId()
        {
            if (m_sourceSignal != null)
            {
                return m_sourceSignal.GetInstanceId();
            }

            return 0;
        }

        public int GetManualQuestSolarSystemId()
        {
            return m_readOnlyRescueInfo.m_manualQuestSolarsystemId;
        }

        public uint GetManualQuestSceneInstanceId()
        {
            return m_readOnlyRescueInfo.m_manualQuestSceneInstanceId;
        }

        public LBSignalDelegateBase GetSourceSignal()
        {
            return m_sourceSignal;
        }

        public System.DateTime GetInvadeStartTime()
        {
            return m_readOnlyRescueInfo.m_invadeStartTime;
        }

        public List<NpcCaptainStaticInfo> GetCaptainList()
        {
            return m_readOnlyRescueInfo.m_captainStaticList;
        }

        public List<ulong> GetDestroyCaptainList()
        {
            return m_readOnlyRescueInfo.m_destroyCaptainInstanceIdList;
        }

        /// <summary>
        /// If the instance id is 0, the signal is not used and the type is reported as a manual
        /// quest.
        /// </summary>
        public SignalType GetSourceSignalType()
        {
            if (this.GetInstanceId() != 0)
            {
                return m_sourceSignal.GetSignalType();
            }

            return SignalType.SignalType_ManualQuest;
        }

        public int GetDestSolarSystemId()
        {
            if (this.GetInstanceId() != 0)
            {
                return m_sourceSignal.GetSolarSystemId();
            }

            return this.GetManualQuestSolarSystemId();
        }

        public List<ShipType> GetValidShipTypeList()
        {
            if (this.GetInstanceId() != 0)
            {
                return m_sourceSignal.GetValidShipTypeList();
            }

            // Manual quest path: the ship limits come from the quest config looked up by
            // m_manualQuestId. The method returns null when that quest is not in the config.
            var questInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(m_readOnlyRescueInfo.m_manualQuestId);
            if (questInfo != null)
            {
                return questInfo.ShipTypeLimit;
            }

            return null;
        }

        public List<NpcCaptainSimpleDynamicInfo> GetCaptainDynamicList()
        {
            return m_readOnlyRescueInfo.m_captainDynamicList;
        }

        public PlayerSimpleInfo GetInvadePlayerInfo()
        {
            return m_readOnlyRescueInfo.m_invadePlayerInfo;
        }

        public PlayerSimpleInfo GetSourcePlayerInfo()
        {
            return m_readOnlyRescueInfo.m_sourcePlayerInfo;
        }
    }
}
