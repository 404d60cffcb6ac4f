/*
 * Hired captain records and 64-bit wingman ids; unlike most DS messages here, this one has no
 * Version field of its own.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DSHiredCaptainManagmentNtf
    {
        [ProtoMember(1)]
        public List<ProHiredCaptainDSInfo> CaptainList { get; set; } = new List<ProHiredCaptainDSInfo>();

        [ProtoMember(2)]
        public List<ulong> WingManList { get; set; } = new List<ulong>();
    }
}
