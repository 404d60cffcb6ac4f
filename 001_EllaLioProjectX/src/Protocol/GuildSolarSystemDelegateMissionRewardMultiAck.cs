/*
 * Protobuf-net message returning an int result, an int solar system id and a float RewardMulti
 * value.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildSolarSystemDelegateMissionRewardMultiAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public int SolarSystemId { get; set; }

        [ProtoMember(3)]
        public float RewardMulti { get; set; }
    }
}
