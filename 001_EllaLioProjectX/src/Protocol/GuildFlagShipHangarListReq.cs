/*
 * Protobuf request listing hangar version infos under tag 1; the list starts empty rather than
 * null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipHangarListReq
    {
        [ProtoMember(1)]
        public List<ProGuildFlagShipHangarVersionInfo> HangarVersionInfoList { get; set; } = new List<ProGuildFlagShipHangarVersionInfo>();
    }
}
