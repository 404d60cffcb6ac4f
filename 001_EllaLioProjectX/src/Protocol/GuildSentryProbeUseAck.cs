/*
 * Protobuf-net message returning an int result, an int solar system id and a long next-available
 * time.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildSentryProbeUseAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int SolarSystemId { get; set; }

        [ProtoMember(3)]
        public long NextAvailableTime { get; set; }
    }
}
