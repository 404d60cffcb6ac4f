/*
 * Protobuf reply for registering a hangar ship's captain: the ship's hangar index and instance id
 * plus a result code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipHangarShipCaptainRegisterAck
    {
        [ProtoMember(1)]
        public int HangarShipIndex { get; set; }

        [ProtoMember(2)]
        public ulong InstanceId { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }
    }
}
