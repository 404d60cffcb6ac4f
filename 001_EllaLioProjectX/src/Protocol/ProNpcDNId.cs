/*
 * Identifies an NPC by its NPC id together with its solar system and space station ids.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProNpcDNId
    {
        [ProtoMember(1)]
        public int NpcId { get; set; }

        [ProtoMember(2)]
        public int SolarSystemId { get; set; }

        [ProtoMember(3)]
        public int SpaceStationId { get; set; }
    }
}
