/*
 * Space signals grouped per solar system as ProSolarSystemSpaceSignalInfo records, plus a Version
 * number.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSSpaceSignalInfoNtf
    {
        [ProtoMember(1)]
        public List<ProSolarSystemSpaceSignalInfo> SolarSystemSpaceSignalInfoList { get; set; } = new List<ProSolarSystemSpaceSignalInfo>();

        [ProtoMember(2)]
        public int Version { get; set; }
    }
}
