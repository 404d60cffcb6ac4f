/*
 * Holds two int lists, counts and property ids, each starting empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CharBasicPropertiesAddReq
    {
        [ProtoMember(1)]
        public List<int> CountList { get; set; } = new List<int>();

        [ProtoMember(2)]
        public List<int> PropertiesIdList { get; set; } = new List<int>();
    }
}
