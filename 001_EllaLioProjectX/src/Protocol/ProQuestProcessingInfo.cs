/*
 * Holds the progress of one accepted quest for protobuf-net: accept time, condition values,
 * completion and failure flags, level, faction, source type, reward multipliers and scene
 * location.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProQuestProcessingInfo
    {
        [ProtoMember(1)]
        public long AcceptTime { get; set; }

        /// <summary>
        /// CompleteCondParamList starts empty, so a quest with no condition values reads back as an
        /// empty list, not null.
        /// </summary>
        [ProtoMember(2)]
        public List<int> CompleteCondParamList { get; set; } = new List<int>();

        [ProtoMember(3)]
        public bool CompletedWaitConfirm { get; set; }

        [ProtoMember(4)]
        public int CurrQuestPoolCount { get; set; }

        [ProtoMember(5)]
        public float GuildRewardMulti { get; set; }

        [ProtoMember(6)]
        public int InstanceId { get; set; }

        [ProtoMember(7)]
        public bool IsFail { get; set; }

        [ProtoMember(8)]
        public int Level { get; set; }

        [ProtoMember(9)]
        public int QuestFactionId { get; set; }

        [ProtoMember(10)]
        public int QuestId { get; set; }

        [ProtoMember(11)]
        public int QuestSrcType { get; set; }

        /// <summary>
        /// Both multipliers are floats; an unset one reads back as 0, not 1.
        /// </summary>
        [ProtoMember(12)]
        public float RewardBonusMulti { get; set; }

        [ProtoMember(13)]
        public ProVectorDouble SceneLocation { get; set; }

        [ProtoMember(14)]
        public int SceneSolarSystemId { get; set; }
    }
}
