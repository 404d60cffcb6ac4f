using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// Quests: accepting (from a giver or by hand), cancelling, failing and retrying, the waiting
    /// list and quest environments, completion conditions, completion and its confirmation, the
    /// puzzle game, and leaving the station for a quest.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// Result and the accepted quest's instance id.
        /// </summary>
        public event Action<int, int> EventOnQuestAcceptAck;

        /// <summary>
        /// Result and the accepted quest's instance id.
        /// </summary>
        public event Action<int, int> EventOnManualQuestAcceptAck;

        /// <summary>
        /// Result, the quest's config id, its rewards and whether the return-to-station notice is
        /// left out.
        /// </summary>
        public event Action<int, int, List<QuestRewardInfo>, bool> EventOnQuestCompleteConfirmAck;

        /// <summary>
        /// Result and the cancelled quest's config id.
        /// </summary>
        public event Action<int, int> EventOnQuestCancelAck;

        /// <summary>
        /// The instance id of the quest whose conditions are all met.
        /// </summary>
        public event Action<int> EventOnQuestCompleteWaitNtf;

        public event Action<int> EventOnQuestPuzzleGameComplete;

        /// <summary>
        /// The result and the quest instance that was to be tried again.
        /// </summary>
        public event Action<int, int> EventOnQuestRetryOnFailAck;

        /// <summary>
        /// The config id of the quest that failed.
        /// </summary>
        public event Action<int> EventQuestFailNtf;

        /// <summary>
        /// The result and the quest instance the ship left the station for.
        /// </summary>
        public event Action<int, int> EventOnLeaveStationForQuestAck;

        private static QuestEnvirmentInfo Convert2QuestEnvirmentInfo(ProQuestEnvirmentInfo proEnv)
        {
            if (proEnv == null)
            {
                return null;
            }
            return new QuestEnvirmentInfo() { m_envTypeId = proEnv.EnvTypeId, m_envInstanceId = proEnv.EnvInstanceId };
        }

        // An accepted quest (plain or manual) joins the processing list: its instance id, else 0.
        private int AcceptQuest(int result, ProQuestProcessingInfo proQuestInfo, ProQuestEnvirmentInfo proEnv)
        {
            if (result != 0 || proQuestInfo == null)
            {
                return 0;
            }
            QuestProcessingInfo questInfo = CommonLogicUtil.Convert2QuestProcessingInfo(proQuestInfo);
            m_lbQuest.QuestAccept(questInfo, Convert2QuestEnvirmentInfo(proEnv));
            return questInfo.m_instanceId;
        }

        public void OnQuestAcceptAck(QuestAcceptAck ack)
        {
            Debug.Log(string.Format("OnQuestAcceptAck Result:{0}", ack.Result));
            // The quest is taken whether or not anything listens (a quest the server gives).
            var instanceId = AcceptQuest(ack.Result, ack.QuestInfo, ack.EnvInfo);
            EventOnQuestAcceptAck?.Invoke(ack.Result, instanceId);
        }

        public void OnManualQuestAcceptAck(ManualQuestAcceptAck ack)
        {
            Debug.Log(string.Format("OnManualQuestAcceptAck Result:{0}", ack.Result));
            var instanceId = AcceptQuest(ack.Result, ack.QuestInfo, ack.EnvInfo);
            EventOnManualQuestAcceptAck?.Invoke(ack.Result, instanceId);
        }

        /// <summary>
        /// A confirmed quest leaves the processing list; its rewards go to the listeners.
        /// </summary>
        public void OnQuestCompleteConfirmAck(QuestCompleteConfirmAck ack)
        {
            Debug.Log(string.Format("OnQuestCompleteConfirmAck Result:{0} QuestInstanceId:{1}", ack.Result, ack.QuestInstanceId));
            List<QuestRewardInfo> rewardList = new List<QuestRewardInfo>();
            if (ack.Result == 0)
            {
                if (m_lbQuest.GetProcessingQuestByInstanceId(ack.QuestInstanceId) != null)
                {
                    m_lbQuest.OnQuestCompleteConfirm(ack.QuestInstanceId);
                }
                foreach (ProQuestRewardInfo proReward in ack.RewardList)
                {
                    rewardList.Add(proReward.Convert2QuestRewardInfo());
                }
            }
            EventOnQuestCompleteConfirmAck?.Invoke(ack.Result, ack.QuestId, rewardList, ack.DisableReturnStationNotice);
        }

        public void OnQuestCancelAck(QuestCancelAck ack)
        {
            Debug.Log(string.Format("OnQuestCancelAck Result:{0} QuestInstanceId:{1}", ack.Result, ack.QuestInstanceId));
            if (ack.Result == 0)
            {
                m_lbQuest.QuestCancel(ack.QuestInstanceId);
            }
            EventOnQuestCancelAck?.Invoke(ack.Result, ack.QuestId);
        }

        public void OnQuestFailNtf(QuestFailNtf ntf)
        {
            Debug.Log(string.Format("OnQuestFailNtf QuestInstanceId:{0}", ntf.QuestInstanceId));
            // The quest's config id is read before the quest block lets the failed quest go.
            LBProcessingQuestBase quest = m_lbQuest.GetProcessingQuestByInstanceId(ntf.QuestInstanceId);
            int questConfigId = quest != null && quest.GetConfInfo() != null ? quest.GetConfInfo().ID : 0;
            m_lbQuest.QuestFail(ntf.QuestInstanceId);
            EventQuestFailNtf?.Invoke(questConfigId);
        }

        public void OnQuestRetryOnFailAck(QuestRetryOnFailAck ack)
        {
            Debug.Log(string.Format("OnQuestRetryOnFailAck Result:{0} QuestInstanceId:{1}", ack.Result, ack.QuestInstanceId));
            if (ack.Result == 0)
            {
                m_lbQuest.QuestRetryOnFail(ack.QuestInstanceId);
            }
            EventOnQuestRetryOnFailAck?.Invoke(ack.Result, ack.QuestInstanceId);
        }

        public void OnQuestWaitForAcceptListAddNtf(QuestWaitForAcceptListAddNtf ntf)
        {
            Debug.Log(string.Format("OnQuestWaitForAcceptListAddNtf QuestId:{0}", ntf.QuestId));
            m_lbQuest.QuestWaitForAcceptListAdd(ntf.QuestId, Convert2QuestEnvirmentInfo(ntf.EnvInfo));
        }

        public void OnQuestEnvOpenNtf(QuestEnvOpenNtf ntf)
        {
            if (ntf.EnvInfo == null)
            {
                Debug.LogError("OnQuestEnvOpenNtf without an environment");
                return;
            }
            m_lbQuest.QuestEnvOpen(Convert2QuestEnvirmentInfo(ntf.EnvInfo));
        }

        public void OnQuestCompleteWaitNtf(QuestCompleteWaitNtf ntf)
        {
            Debug.Log(string.Format("OnQuestCompleteWaitNtf QuestInstanceId:{0}", ntf.QuestInstanceId));
            m_lbQuest.OnQuestCompleteWait(ntf.QuestInstanceId);
            EventOnQuestCompleteWaitNtf?.Invoke(ntf.QuestInstanceId);
        }

        public void OnQuestCompleteCondParamUpdateNtf(QuestCompleteCondParamUpdateNtf ntf)
        {
            m_lbQuest.OnQuestCompleteCondParamUpdate(ntf.QuestInstanceId, ntf.CondIndex, ntf.Param);
        }

        public void OnQuestPuzzleGameCompleteAck(QuestPuzzleGameCompelteAck ack)
        {
            Debug.Log(string.Format("OnQuestPuzzleGameCompleteAck Result:{0} QuestInstanceId:{1}", ack.Result, ack.QuestInstanceId));
            EventOnQuestPuzzleGameComplete?.Invoke(ack.Result);
        }

        /// <summary>
        /// A refusal is only logged; on success SpaceEnterNtf follows.
        /// </summary>
        public void OnSpaceStationLeaveForQuestAck(SpaceStationLeaveForQuestAck ack)
        {
            Debug.Log(string.Format("OnSpaceStationLeaveForQuestAck Result:{0} QuestInstanceId:{1}", ack.Result, ack.QuestInstanceId));
            if (ack.Result != 0)
            {
                Debug.LogError(string.Format("OnSpaceStationLeaveForQuestAck error : Result == {0}", ack.Result));
            }
            EventOnLeaveStationForQuestAck?.Invoke(ack.Result, ack.QuestInstanceId);
        }
    }
}
