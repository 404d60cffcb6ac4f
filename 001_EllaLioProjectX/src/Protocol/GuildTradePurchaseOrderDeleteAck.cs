/*
 * Protobuf-net message returning a ulong instance id, an int result and an int solar system id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildTradePurchaseOrderDeleteAck
    {
        [ProtoMember(1)]
        public ulong InstanceId { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public int SolarSystemId { get; set; }
    }
}
