/*
 * Protobuf-net contract with a DailogIdList of ints, initialized empty, and a nested ProNpcDNId.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class InSpaceNpcTalkerChatNtf
    {
        [ProtoMember(1)]
        public List<int> DailogIdList { get; set; } = new List<int>();

        [ProtoMember(2)]
        public ProNpcDNId ReplaceNpc { get; set; }
    }
}
