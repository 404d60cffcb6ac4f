/*
 * Protobuf acknowledgement returning a list of guild action infos, empty by default, and an
 * integer result under tag 2.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildActionInfoAck
    {
        [ProtoMember(1)]
        public List<ProGuildActionInfo> GuildActionList { get; set; } = new List<ProGuildActionInfo>();

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
