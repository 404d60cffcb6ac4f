/*
 * Tracks which space scene the local player is in and the quest, signal, PVP setting and extra
 * data tied to it. Initialize must run first, because quest binding reads the quest block it
 * stores. Entering a scene stores the ids, loads the scene config, binds a quest and raises
 * events. Leaving clears the scene fields and raises the leave event. A nullable scene instance id
 * marks whether the player is in a scene, and the getters derive ship-type limits and PVP state
 * from the stored fields.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common.Client
{
    public class LogicBlockSpaceSceneClient
    {
        public event Action<int, uint, int> EventOnEnterScene;
        public event Action<int, uint> EventOnLeaveScene;
        public event Action EventOnSceneBindQuest;

        protected ILBPlayerContext m_playerCtx;
        protected LogicBlockQuestBase m_lbQuest;

        /// <summary>
        /// Null means not in a scene; ClearPlayerSceneInfo sets both back to null.
        /// </summary>
        protected uint? m_spaceSceneInstanceId;
        protected int? m_spaceSceneId;
        protected int m_relativeQuestId;
        protected int m_relativeQuestInstanceId;
        protected int m_solarSystemId;
        protected int m_relativeSignalId;
        List<int> m_relativeCtxParamList;

        /// <summary>
        /// Combined by OR with the scene config's PVPEnable flag, and kept across
        /// ClearPlayerSceneInfo.
        /// </summary>
        bool m_pvpEnableSetByServer;

        protected ConfigDataSceneInfo m_spaceSceneConf;
        protected SpaceSceneExtraDataNtf m_spaceSceneExtraData;

        public LogicBlockSpaceSceneClient()
        {
        }

        public bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_playerCtx = lbPlayerCtx;
            m_lbQuest = m_playerCtx.GetLBQuest();
            return true;
        }

        public void OnPlayerEnterScene(uint spaceSceneInstanceId, int spaceSceneId, int relativeQuestInstanceId, int relativeQuestId, int solarSystemId, int relativeSignalId, bool pvpEnable = false, List<int> relativeCtxParamList = null)
        {
            m_spaceSceneId = spaceSceneId;
            m_spaceSceneInstanceId = spaceSceneInstanceId;
            m_solarSystemId = solarSystemId;
            m_relativeSignalId = relativeSignalId;
            m_pvpEnableSetByServer = pvpEnable;
            m_relativeCtxParamList = relativeCtxParamList;

            m_spaceSceneConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneInfo(spaceSceneId);

            // Quest binding raises EventOnSceneBindQuest before EventOnEnterScene fires below.
            OnSceneBindQuest(relativeQuestInstanceId, relativeQuestId);

            if (EventOnEnterScene != null)
            {
                EventOnEnterScene(spaceSceneId, spaceSceneInstanceId, relativeSignalId);
            }
        }

        public void OnPlayerLeaveScene(int solarSystemId, uint sceneInstanceId)
        {
            // A leave is ignored when it is for another solar system or when no scene is stored.
            // The scene instance id argument is not compared and is only forwarded to handlers.
            if (solarSystemId != m_solarSystemId)
            {
                return;
            }

            if (m_spaceSceneId == null)
            {
                return;
            }
            // The id is read before ClearPlayerSceneInfo nulls it.
            int spaceSceneId = (int)m_spaceSceneId;

            ClearPlayerSceneInfo();

            if (EventOnLeaveScene != null)
            {
                EventOnLeaveScene(spaceSceneId, sceneInstanceId);
            }
        }

        /// <summary>
        /// Solar system id, server PVP flag, context parameter list and extra data are left as they
        /// are.
        /// </summary>
        public void ClearPlayerSceneInfo()
        {
            m_spaceSceneInstanceId = null;
            m_spaceSceneId = null;
            m_spaceSceneConf = null;
            m_relativeQuestId = 0;
            m_relativeQuestInstanceId = 0;
            m_relativeSignalId = 0;
        }

        public void OnSceneBindQuest(int relativeQuestInstanceId, int relativeQuestId)
        {
            // An instance found with a different quest id binds nothing and skips the config-id
            // fallback. When no quest is found either way, the previous relative quest ids stay.
            var lbQuest = m_lbQuest.GetProcessingQuestByInstanceId(relativeQuestInstanceId);
            if (lbQuest != null)
            {
                if (lbQuest.GetQuestId() == relativeQuestId)
                {
                    m_relativeQuestInstanceId = relativeQuestInstanceId;
                    m_relativeQuestId = relativeQuestId;
                }
            }
            else
            {
                lbQuest = m_lbQuest.GetFirstProcessingQuestByConfigId(relativeQuestId);
                if (lbQuest != null)
                {
                    m_relativeQuestInstanceId = lbQuest.GetInstanceId();
                    m_relativeQuestId = relativeQuestId;
                }
            }

            // Raised on every call, whether or not a quest was bound.
            if (EventOnSceneBindQuest != null)
            {
                EventOnSceneBindQuest();
            }
        }

        public void OnSpaceSceneExtraDataNtf(SpaceSceneExtraDataNtf ntf)
        {
            // 如果是第二次收到，覆盖
            m_spaceSceneExtraData = ntf;
        }

        public void SetScenePVPEnable(uint sceneInsId, bool isPVPEnable)
        {
            // Updates only for the scene currently entered; a notice for another instance is
            // dropped.
            if (m_spaceSceneInstanceId != null && m_spaceSceneInstanceId == sceneInsId)
            {
                m_pvpEnableSetByServer = isPVPEnable;
            }
        }

        public SpaceSceneExtraDataNtf GetSpaceSceneExtraData()
        {
            return m_spaceSceneExtraData;
        }

        public bool IsInScene()
        {
            return m_spaceSceneInstanceId != null;
        }

        public int? GetSpaceSceneId()
        {
            return m_spaceSceneId;
        }

        public ConfigDataSceneInfo GetSpaceSceneConfInfo()
        {
            return m_spaceSceneConf;
        }
        
        public uint GetSpaceSceneInstanceId()
        {
            // Returns 0 when not in a scene.
            return m_spaceSceneInstanceId != null ? (uint)m_spaceSceneInstanceId : 0;
        }

        public int GetRelativeQuestId()
        {
            return m_relativeQuestId;
        }

        public int GetRelativeQuestInstanceId()
        {
            return m_relativeQuestInstanceId;
        }

        public List<ShipType> GetCurrSceneShipTypeLimit()
        {
            // Priority is quest, then signal, then scene config. With quest id 0 and signal id 5,
            // the signal's list is returned; null is returned when none applies.
            if (m_relativeQuestId != 0)
            {
                return LBProcessingQuestBase.GetValidShipTypeList(m_relativeQuestId);
            }

            if (m_relativeSignalId != 0)
            {
                return LBSignalDelegateBase.GetValidShipTypeList(m_relativeSignalId);
            }

            if (m_spaceSceneConf != null)
            {
                return m_spaceSceneConf.ShipTypeLimit;
            }

            return null;
        }

        public LBProcessingQuestBase GetRelativeQuest()
        {
            // Null when no quest is bound; otherwise the quest is looked up by the bound instance
            // id.
            if (m_relativeQuestId == 0)
            {
                return null;
            }

            return m_lbQuest.GetProcessingQuestByInstanceId(m_relativeQuestInstanceId);
        }

        public bool IsPVPEnable ()
        {
            if(m_spaceSceneConf != null)
            {
                return m_spaceSceneConf.PVPEnable|| m_pvpEnableSetByServer;
            }
            // With no scene config, such as outside a scene, PVP counts as enabled.
            return true;
        }

        public List<int> GetRelativeCtxParamList()
        {
            return m_relativeCtxParamList;
        }
    }
}
