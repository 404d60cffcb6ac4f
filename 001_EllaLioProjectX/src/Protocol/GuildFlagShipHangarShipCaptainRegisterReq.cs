/*
 * Protobuf request identifying a hangar ship by hangar index and instance id for captain
 * registration.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipHangarShipCaptainRegisterReq
    {
        [ProtoMember(1)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(2)]
        public ulong InstanceId { get; set; }
    }
}
