/*
 * For one solar system, the counts of its quest pool and its delegate mission pool.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSolarSystemPoolCountInfo
    {
        [ProtoMember(1)]
        public int DelegateMissionPoolCount { get; set; }

        [ProtoMember(2)]
        public int QuestPoolCount { get; set; }

        [ProtoMember(3)]
        public int SolarSystemId { get; set; }
    }
}
