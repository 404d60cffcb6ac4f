/*
 * Protobuf-net message sending a ulong instance id, an int solar system id and a ushort version.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildTradePurchaseOrderDeleteReq
    {
        [ProtoMember(1)]
        public ulong InstanceId { get; set; }

        [ProtoMember(2)]
        public int SolarSystemId { get; set; }

        [ProtoMember(3)]
        public ushort Version { get; set; }
    }
}
