/*
 * Carries only a Version number under tag 1, no other state.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPlayerDevelopmentInfoNtf
    {
        [ProtoMember(1)]
        public int Version { get; set; }
    }
}
