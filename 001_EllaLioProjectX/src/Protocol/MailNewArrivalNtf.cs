/*
 * Protobuf-net message with one list of ProStoredMailInfo under tag 1, initialised empty rather
 * than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class MailNewArrivalNtf
    {
        [ProtoMember(1)]
        public List<ProStoredMailInfo> NewMailInfo { get; set; } = new List<ProStoredMailInfo>();
    }
}
