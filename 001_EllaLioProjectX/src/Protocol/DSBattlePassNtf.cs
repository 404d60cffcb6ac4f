/*
 * Battle pass state as a protobuf-net contract: challenge quest counters and group index,
 * experience, the period id, an upgraded flag, a Version number, and three lists of 64-bit ids.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSBattlePassNtf
    {
        [ProtoMember(1)]
        public int ChallangeQuestAccRewardBalanced { get; set; }

        [ProtoMember(2)]
        public int ChallangeQuestCompletedCount { get; set; }

        [ProtoMember(3)]
        public int ChallangeQuestGroupIndex { get; set; }

        [ProtoMember(4)]
        public int Exp { get; set; }

        [ProtoMember(5)]
        public int PeriodId { get; set; }

        [ProtoMember(6)]
        public bool Upgraded { get; set; }

        [ProtoMember(7)]
        public int Version { get; set; }

        /// <summary>
        /// Each list property starts empty, so a message with no entries for this tag reads back as
        /// an empty list, not null.
        /// </summary>
        [ProtoMember(8)]
        public List<ulong> CompleteQuest { get; set; } = new List<ulong>();

        [ProtoMember(9)]
        public List<ulong> RewardBalanced { get; set; } = new List<ulong>();

        [ProtoMember(10)]
        public List<ulong> UpgradeRewardBalanced { get; set; } = new List<ulong>();
    }
}
