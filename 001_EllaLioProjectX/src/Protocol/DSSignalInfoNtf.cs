/*
 * Signal state split into delegate, emergency and manual lists of ProSignalInfo, plus PVP signals,
 * scan probes and a Version.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSSignalInfoNtf
    {
        /// <summary>
        /// The first three lists share ProSignalInfo, the same type EmergencySignalAddNtf carries
        /// as a single signal.
        /// </summary>
        [ProtoMember(1)]
        public List<ProSignalInfo> DelegateSignalList { get; set; } = new List<ProSignalInfo>();

        [ProtoMember(2)]
        public List<ProSignalInfo> EmergencySignalList { get; set; } = new List<ProSignalInfo>();

        [ProtoMember(3)]
        public List<ProSignalInfo> ManualSignalList { get; set; } = new List<ProSignalInfo>();

        [ProtoMember(4)]
        public List<ProPVPSignalInfo> PVPSignalList { get; set; } = new List<ProPVPSignalInfo>();

        [ProtoMember(5)]
        public List<ProScanProbeInfo> ScanProbeList { get; set; } = new List<ProScanProbeInfo>();

        [ProtoMember(6)]
        public int Version { get; set; }
    }
}
