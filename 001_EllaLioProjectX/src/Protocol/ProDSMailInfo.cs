/*
 * Holds a list of ProStoredMailInfo with an int StartIndex and a Version. MailList is created
 * empty, so code reading a mail-less instance gets an empty list rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProDSMailInfo
    {
        [ProtoMember(1)]
        public List<ProStoredMailInfo> MailList { get; set; } = new List<ProStoredMailInfo>();

        [ProtoMember(2)]
        public int StartIndex { get; set; }

        [ProtoMember(3)]
        public int Version { get; set; }
    }
}
