/*
 * Protobuf request holding ItemDSVersionList, a list of unsigned ints that starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildItemStoreInfoReq
    {
        [ProtoMember(1)]
        public List<uint> ItemDSVersionList { get; set; } = new List<uint>();
    }
}
