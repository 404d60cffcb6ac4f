/*
 * Protobuf request carrying a single hangar lock flag under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipHangarLockingReq
    {
        [ProtoMember(1)]
        public bool IsLocked { get; set; }
    }
}
