/*
 * Protobuf reply carrying the resulting hangar lock flag and a result code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipHangarLockingAck
    {
        [ProtoMember(1)]
        public bool IsLocked { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
