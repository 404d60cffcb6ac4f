/*
 * Pairs a FileName string with an MD5 string under protobuf fields 1 and 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProConfigFileMD5Info
    {
        [ProtoMember(1)]
        public string FileName { get; set; }

        [ProtoMember(2)]
        public string MD5 { get; set; }
    }
}
