/*
 * Protobuf-net notice pairing an int teleport effect code with an unsigned target object id.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class SolarSystemTeleportPrepareNtf
    {
        [ProtoMember(1)]
        public int TeleportEffect { get; set; }

        [ProtoMember(2)]
        public uint TargetObjId { get; set; }
    }
}
