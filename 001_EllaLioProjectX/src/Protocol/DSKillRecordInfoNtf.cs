/*
 * Wraps a single kill record info message, null when tag 1 is absent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSKillRecordInfoNtf
    {
        [ProtoMember(1)]
        public ProDSKillRecordInfo DSKillRecordInfo { get; set; }
    }
}
