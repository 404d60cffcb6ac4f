// Stand-in for the game server: the quests a character is offered, has in progress and has completed.
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class PlayerCharacter
    {
        // The quests offered and not taken yet, and those in progress, by instance id; instance
        // ids count from 1 for each character. Offered once, at the character's first init.
        public readonly List<ProQuestWaitForAcceptInfo> QuestWaitForAcceptList = new List<ProQuestWaitForAcceptInfo>();
        public readonly List<ProQuestProcessingInfo> QuestProcessingList = new List<ProQuestProcessingInfo>();
        public int LastQuestInstanceId;
        public bool QuestsOffered;
        // The chapter goal quest whose cutscene the client plays; 0 for none.
        public int ChapterCutsceneQuestId;

        /// <summary>
        /// A completed quest is the bit of its storage index (ConfigDataQuestInfo.StorageIndex) in
        /// the completion set, as the client reads it; a quest without one (0) is not recorded.
        /// </summary>
        public bool IsQuestCompleted(int storageIndex)
        {
            return storageIndex > 0 && storageIndex / 64 < QuestCompletionSet.Count && (QuestCompletionSet[storageIndex / 64] & (1UL << (storageIndex % 64))) != 0;
        }

        public void SetQuestCompleted(int storageIndex)
        {
            if (storageIndex <= 0)
            {
                return;
            }
            while (QuestCompletionSet.Count <= storageIndex / 64)
            {
                QuestCompletionSet.Add(0);
            }
            QuestCompletionSet[storageIndex / 64] |= 1UL << (storageIndex % 64);
            // The functions a quest unlocks open with it (SystemFunctionUnlocks.BuildOpenState).
            FunctionOpenStateVersion++;
        }

        public ProQuestProcessingInfo FindProcessingQuest(int instanceId)
        {
            return QuestProcessingList.Find(q => q.InstanceId == instanceId);
        }

        /// <summary>
        /// The value the server counts for a goal of the quest: the character's level for a level
        /// goal; the days it logged in this battle pass challenge week for an active days goal; 0
        /// for the goals the client reports (an item handed in, a dialog, a kill ...).
        /// </summary>
        public int CountQuestCond(QuestCompleteCondInfo cond)
        {
            return cond.CondType == QuestCompleteCondType.QuestCompleteCondType_Level ? Level
                : cond.CondType == QuestCompleteCondType.QuestCompleteCondType_ActiveDays ? BattlePassActiveDays.Count : 0;
        }

        /// <summary>
        /// A goal is met once its count reaches its target (P1 for a level or active days, P3 for items handed in).
        /// </summary>
        public static bool IsQuestCondMet(QuestCompleteCondInfo cond, int param)
        {
            switch (cond.CondType)
            {
                case QuestCompleteCondType.QuestCompleteCondType_Level:
                case QuestCompleteCondType.QuestCompleteCondType_ActiveDays:
                    return param >= cond.P1;
                case QuestCompleteCondType.QuestCompleteCondType_CommitItem:
                    return param >= cond.P3;
                default:
                    return param > 0;
            }
        }
    }
}
