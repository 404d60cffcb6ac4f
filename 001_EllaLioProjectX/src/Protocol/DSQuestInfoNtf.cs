/*
 * Quest state: a daily free completion count, processing and wait-for-accept quests, quest
 * environments, completed quest ids and a Version.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSQuestInfoNtf
    {
        [ProtoMember(1)]
        public int DailyFreeQuestCompleteCount { get; set; }

        [ProtoMember(2)]
        public List<ProQuestProcessingInfo> ProcessingList { get; set; } = new List<ProQuestProcessingInfo>();

        [ProtoMember(3)]
        public int Version { get; set; }

        [ProtoMember(4)]
        public List<ProQuestWaitForAcceptInfo> WaitForAcceptList { get; set; } = new List<ProQuestWaitForAcceptInfo>();

        [ProtoMember(5)]
        public List<ProQuestEnvirmentInfo> EnvList { get; set; } = new List<ProQuestEnvirmentInfo>();

        /// <summary>
        /// Despite the Set in its name this is a List, so the type itself does not reject duplicate
        /// ids.
        /// </summary>
        [ProtoMember(6)]
        public List<ulong> QuestCompletionSet { get; set; } = new List<ulong>();
    }
}
