/*
 * Protobuf message holding one string, Key, as field 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class AllianceSearchReq
    {
        [ProtoMember(1)]
        public string Key { get; set; }
    }
}
