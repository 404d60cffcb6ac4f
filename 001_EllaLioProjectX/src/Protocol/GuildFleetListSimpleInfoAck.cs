/*
 * Protobuf reply with a result code and a list of fleet simple infos that starts empty rather than
 * null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFleetListSimpleInfoAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<ProGuildFleetSimpleInfo> FleetList { get; set; } = new List<ProGuildFleetSimpleInfo>();
    }
}
