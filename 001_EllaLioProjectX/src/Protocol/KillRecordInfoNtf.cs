/*
 * Protobuf-net contract wrapping one nested ProKillRecordInfo, which is null when absent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class KillRecordInfoNtf
    {
        [ProtoMember(1)]
        public ProKillRecordInfo KillRecordInfo { get; set; }
    }
}
