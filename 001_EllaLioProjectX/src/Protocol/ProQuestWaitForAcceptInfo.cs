/*
 * Describes a quest waiting for acceptance: its id, faction, level and solar system, and whether
 * the offer came from cancelling a quest.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProQuestWaitForAcceptInfo
    {
        [ProtoMember(1)]
        public bool FromQuestCancel { get; set; }

        [ProtoMember(2)]
        public int QuestFactionId { get; set; }

        [ProtoMember(3)]
        public int QuestId { get; set; }

        [ProtoMember(4)]
        public int QuestLevel { get; set; }

        [ProtoMember(5)]
        public int QuestSolarSystemId { get; set; }
    }
}
