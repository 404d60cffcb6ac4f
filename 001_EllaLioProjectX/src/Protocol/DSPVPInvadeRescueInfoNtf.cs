/*
 * A Version number plus a list of PVP invade rescue records; the list starts empty rather than
 * null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSPVPInvadeRescueInfoNtf
    {
        [ProtoMember(1)]
        public int Version { get; set; }

        [ProtoMember(2)]
        public List<ProPVPInvadeRescueInfo> InfoList { get; set; } = new List<ProPVPInvadeRescueInfo>();
    }
}
