/*
 * Carries only a Version number for customized parameters, under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSCustomizedParameterNtf
    {
        [ProtoMember(1)]
        public int Version { get; set; }
    }
}
