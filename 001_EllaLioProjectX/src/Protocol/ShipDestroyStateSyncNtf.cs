/*
 * Protobuf-net notice pairing an int destroy state with the ship's 64-bit instance id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ShipDestroyStateSyncNtf
    {
        [ProtoMember(1)]
        public int ShipDestroyState { get; set; }

        [ProtoMember(2)]
        public ulong ShipInstanceId { get; set; }
    }
}
