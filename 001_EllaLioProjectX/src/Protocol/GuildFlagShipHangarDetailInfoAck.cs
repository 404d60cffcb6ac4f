/*
 * Protobuf message returning a result code, one hangar's detail info and the hangar lock master's
 * user id under tags 1 to 3.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipHangarDetailInfoAck
    {
        [ProtoMember(1)]
        public string HangarLockMasterUserId { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public ProGuildFlagShipHangarDetailInfo HangarDetailInfo { get; set; }
    }
}
