/*
 * Declares quest state storage in four parts: quests waiting to be accepted, removed by quest id;
 * quest environments, removed by env type id; processing quests, keyed by quest instance id, with
 * per-instance condition params, bound scene and complete-wait state; and completion records plus
 * a daily free quest count.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IQuestDataContainer
    {
        List<QuestWaitForAcceptInfo> GetQuestWaitForAcceptList();
        void QuestWaitForAcceptListAdd(int questId, int questFactionId, bool fromQuestCancel, int questLevel, int questSolarSystemId);
        void QuestWaitForAcceptListRemove(int questId);
        IEnumerable<QuestEnvirmentInfo> GetQuestEnvList();
        void QuestEnvAdd(QuestEnvirmentInfo env);
        void QuestEnvRemove(int envTypeId);
        List<QuestProcessingInfo> GetProcessingQuestList();
        void ProcessingQuestAdd(QuestProcessingInfo questProcessingInfo);
        void ProcessingQuestRemove(int questInstanceId);
        void ProcessingQuestCompleteCondParamSet(int questInstanceId, int condIndex, int value);
        void ProcessingQuestBindScene(int questInstanceId, uint sceneInstanceId);
        void ProcessingQuestSetCompleteWait(int questInstanceId);

        bool IsQuestCompleted(int questId);
        void SetQuestCompleted(int questId);
        /// <summary>
        /// Failure is set by quest instance id, while IsQuestCompleted and SetQuestCompleted use
        /// the quest id.
        /// </summary>
        void SetQuestFail(int questInstanceId, bool isFail);
        int GetDailyFreeQuestCompleteCount();
        void UpdateDailyFreeQuestCompleteCount(int count);
    }
}
