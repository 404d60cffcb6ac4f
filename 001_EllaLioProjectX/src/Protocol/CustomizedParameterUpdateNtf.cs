/*
 * Holds a list of customized parameter entries that starts empty rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CustomizedParameterUpdateNtf
    {
        [ProtoMember(1)]
        public List<ProCustomizedParameterInfo> ParameterList { get; set; } = new List<ProCustomizedParameterInfo>();
    }
}
