/*
 * Protobuf message carrying a result code, the hangar lock master's user id and a list of hangar
 * detail infos.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipHangarListAck
    {
        [ProtoMember(1)]
        public string HangarLockMasterUserId { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }

        /// <summary>
        /// Starts empty, so a reply with zero entries reads back as an empty list, not null.
        /// </summary>
        [ProtoMember(3)]
        public List<ProGuildFlagShipHangarDetailInfo> HangarDetailInfoList { get; set; } = new List<ProGuildFlagShipHangarDetailInfo>();
    }
}
