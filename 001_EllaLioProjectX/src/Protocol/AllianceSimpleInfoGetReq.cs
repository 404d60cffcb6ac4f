/*
 * Lists unsigned alliance ids to look up; the list starts empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceSimpleInfoGetReq
    {
        [ProtoMember(1)]
        public List<uint> AllianceIdList { get; set; } = new List<uint>();
    }
}
