/*
 * Protobuf request carrying its command parameters as one string under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GMClientProtocolReq
    {
        [ProtoMember(1)]
        public string CmdParameterList { get; set; }
    }
}
