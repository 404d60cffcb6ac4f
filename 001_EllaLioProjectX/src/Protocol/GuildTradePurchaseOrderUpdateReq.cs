/*
 * Protobuf-net message sending an int count, a ulong instance id, a long price, an int solar
 * system id and a ushort version at tags 1 to 5.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildTradePurchaseOrderUpdateReq
    {
        [ProtoMember(1)]
        public int Count { get; set; }

        [ProtoMember(2)]
        public ulong InstanceId { get; set; }

        [ProtoMember(3)]
        public long Price { get; set; }

        [ProtoMember(4)]
        public int SolarSystemId { get; set; }

        [ProtoMember(5)]
        public ushort Version { get; set; }
    }
}
