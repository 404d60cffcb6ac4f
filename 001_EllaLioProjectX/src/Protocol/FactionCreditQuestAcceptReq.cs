/*
 * Accepts a faction credit quest, given by quest faction, quest id, level and the solar system of
 * its scene.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class FactionCreditQuestAcceptReq
    {
        [ProtoMember(1)]
        public int QuestFactionId { get; set; }

        [ProtoMember(2)]
        public int QuestId { get; set; }

        [ProtoMember(3)]
        public int QuestLevel { get; set; }

        [ProtoMember(4)]
        public int SceneSolarSysytemId { get; set; }
    }
}
