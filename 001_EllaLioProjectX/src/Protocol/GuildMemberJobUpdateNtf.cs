/*
 * Protobuf-net message carrying a list of job ints at tag 1. The list starts empty, so an absent
 * field never reads as null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMemberJobUpdateNtf
    {
        [ProtoMember(1)]
        public List<int> Jobs { get; set; } = new List<int>();
    }
}
