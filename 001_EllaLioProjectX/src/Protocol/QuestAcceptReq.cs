/*
 * Request to accept a quest, naming QuestId with its QuestFactionId, SceneSolarSystemId and Level,
 * all plain ints.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class QuestAcceptReq
    {
        [ProtoMember(1)]
        public int QuestId { get; set; }

        [ProtoMember(2)]
        public int QuestFactionId { get; set; }

        [ProtoMember(3)]
        public int SceneSolarSystemId { get; set; }

        [ProtoMember(4)]
        public int Level { get; set; }
    }
}
