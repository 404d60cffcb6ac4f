/*
 * Protobuf-net message sending a list of uint guild ids, empty by default.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildSimpleInfoGetReq
    {
        [ProtoMember(1)]
        public List<uint> GuildIdList { get; set; } = new List<uint>();
    }
}
