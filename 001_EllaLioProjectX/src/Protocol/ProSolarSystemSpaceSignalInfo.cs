/*
 * Collects a solar system's space signal results as a list of ProSpaceSignalResultInfo, empty by
 * default rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProSolarSystemSpaceSignalInfo
    {
        [ProtoMember(1)]
        public int SolarSystemId { get; set; }

        [ProtoMember(2)]
        public List<ProSpaceSignalResultInfo> SpaceSignalResultInfoList { get; set; } = new List<ProSpaceSignalResultInfo>();
    }
}
