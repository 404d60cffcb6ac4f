/*
 * PVP info as one nested message, null if absent, and a Version.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPlayerPVPInfoNtf
    {
        [ProtoMember(1)]
        public ProPlayerPVPInfo PVPInfo { get; set; }

        [ProtoMember(2)]
        public int Version { get; set; }
    }
}
