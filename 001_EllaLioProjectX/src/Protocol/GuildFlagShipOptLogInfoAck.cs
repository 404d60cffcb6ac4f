/*
 * Protobuf reply with a result code and a list of flagship operation log infos, initialized empty
 * rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipOptLogInfoAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProGuildFlagShipOptLogInfo> FlagShipOptLogInfo { get; set; } = new List<ProGuildFlagShipOptLogInfo>();
    }
}
