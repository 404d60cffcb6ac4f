/*
 * Protobuf acknowledgement carrying an integer result and a list of string parameters, the list
 * starting empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GMClientProtocolAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }

        [ProtoMember(2)]
        public List<string> CmdParameterList { get; set; } = new List<string>();
    }
}
