/*
 * Starts driving assessments and applies driving license upgrades sent by the server.
 * SendDrivingAssessmentStartReq returns false only when SendMessage fails. A successful start ack
 * records the assessment in m_lbDrivingLicense, then converts the ack's quest data and accepts
 * that quest through m_lbQuest, so the assessment runs as a quest. Upgrade notifications carry no
 * result code and are always applied before their event fires.
 */
using System;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        public bool SendDrivingAssessmentStartReq(int skillId, int level)
        {
            Debug.Log($"SendMessage send SendDrivingAssessmentStartReq,skillId:{skillId},level:{level}");
            var reqMsg = new DrivingAssessmentStartReq();
            reqMsg.SkillId = skillId;
            reqMsg.Level = level;
            var ret = m_networkClient.SendMessage(reqMsg);
            if (!ret)
            {
                Debug.LogError($"SendMessage send SendDrivingAssessmentStartReq fail");
                return false;
            }
            return true;
        }
        private void OnDrivingLicenseUpgradeNtf(DrivingLicenseUpgradeNtf ntf)
        {
            Debug.Log($"OnDrivingLicenseGetRewardAck SkillId== {ntf.SkillId} Level={ntf.Level}");
            m_lbDrivingLicense.DrivingLicenseUpgradeNtf(ntf.SkillId, ntf.Level);
            EventOnDrivingLicenseUpgradeNtf?.Invoke(ntf.SkillId, ntf.Level);
        }
        private void OnDrivingAssessmentStartAck(DrivingAssessmentStartAck ack)
        {
            // Stays 0 when the ack reports an error, so EventOnDrivingAssessmentStartAck then
            // receives 0 as the quest instance id.
            int questInstanceId = 0;
            if (ack.Result != 0)
            {
                Debug.LogError($"OnDrivingAssessmentStartAck error : msg.Result == {ack.Result}");
            }
            else
            {
                m_lbDrivingLicense.DrivingAssessmentStart(ack.SkillId, ack.Level);
                QuestProcessingInfo questProcessingInfo = CommonLogicUtil.Convert2QuestProcessingInfo(ack.QuestInfo);
                QuestEnvirmentInfo questEnvinfo = null;
                // Environment info is optional; when the ack has none, QuestAccept receives null.
                if (ack.QuestEnvInfo != null)
                {
                    questEnvinfo = new QuestEnvirmentInfo();
                    questEnvinfo.m_envTypeId = ack.QuestEnvInfo.EnvTypeId;
                    questEnvinfo.m_envInstanceId = ack.QuestEnvInfo.EnvInstanceId;
                }
                m_lbQuest.QuestAccept(questProcessingInfo, questEnvinfo);
                questInstanceId = ack.QuestInfo.InstanceId;
                // Raised only on success, before the general start event below, which fires for
                // every result.
                EventOnDrivingAssessmentStartQuestResultAck?.Invoke(ack.Result, questInstanceId);
            }
            Debug.Log($"OnDrivingAssessmentStartAck msg.Result == {ack.Result} SkillId == {ack.SkillId} Level == {ack.Level} questInsId == {questInstanceId}");
            EventOnDrivingAssessmentStartAck?.Invoke(ack.Result, questInstanceId);
        }
        #region Event

        public event Action<int /*skillId*/, int /*level*/> EventOnDrivingLicenseUpgradeNtf;
        public event Action<int /*result*/ ,int /*questInstanceId*/> EventOnDrivingAssessmentStartAck;

        #endregion
    }
}
