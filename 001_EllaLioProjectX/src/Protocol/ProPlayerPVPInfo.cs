/*
 * Carries a player's PVP state as a protobuf-net message. The two timeouts are 64-bit while the
 * two last-event times are 32-bit unsigned, so values move between them only with a conversion.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProPlayerPVPInfo
    {
        [ProtoMember(1)]
        public long CriminalHunterTimeOut { get; set; }

        [ProtoMember(2)]
        public float CriminalLevel { get; set; }

        [ProtoMember(3)]
        public bool IsCriminalHunter { get; set; }

        [ProtoMember(4)]
        public bool IsJustCrime { get; set; }

        [ProtoMember(5)]
        public long JustCrimeTimeOut { get; set; }

        [ProtoMember(6)]
        public uint LastAidLeaveSolarSystemLimitTargetTime { get; set; }

        [ProtoMember(7)]
        public uint LastPVPFireTime { get; set; }
    }
}
