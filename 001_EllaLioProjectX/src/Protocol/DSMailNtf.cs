/*
 * Wraps a single ProDSMailInfo, which stays null if it is not sent.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSMailNtf
    {
        [ProtoMember(1)]
        public ProDSMailInfo DSMailInfo { get; set; }
    }
}
