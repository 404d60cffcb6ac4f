/*
 * Protobuf-net message sending two ushort versions, purchase at tag 1 and transport at tag 3,
 * around an int solar system id at tag 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildTradePortTradeInfoReq
    {
        [ProtoMember(1)]
        public ushort PurchaseVersion { get; set; }

        [ProtoMember(2)]
        public int SolarSystemId { get; set; }

        [ProtoMember(3)]
        public ushort TransportVersion { get; set; }
    }
}
