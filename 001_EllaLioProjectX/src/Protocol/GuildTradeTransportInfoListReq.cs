/*
 * Protobuf-net message whose one field, tag 1, is a TrasnportVersions list of ProUInt64IdValueInfo
 * entries, empty by default.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildTradeTransportInfoListReq
    {
        [ProtoMember(1)]
        public List<ProUInt64IdValueInfo> TrasnportVersions { get; set; } = new List<ProUInt64IdValueInfo>();
    }
}
