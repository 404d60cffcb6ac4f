/*
 * Protobuf-net contract pairing a captain's ulong instance id with an int captain ship id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HiredCaptainSetCurrShipReq
    {
        [ProtoMember(1)]
        public ulong CaptainInstanceId { get; set; }

        [ProtoMember(2)]
        public int CaptainShipId { get; set; }
    }
}
