/*
 * Protobuf-net contract with the same fields and tags as the set-current-ship ack: captain, ship
 * id and result.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class HiredCaptainUnlockShipAck
    {
        [ProtoMember(1)]
        public ulong CaptainInstanceId { get; set; }

        [ProtoMember(2)]
        public int CaptainShipId { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }
    }
}
