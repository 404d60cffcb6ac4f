/*
 * Protobuf-net message with a float CriminalLevel and two bool-and-long pairs at tags 1 to 5:
 * IsJustCrime with JustCrimeEndTime, and IsCriminalHunter with CriminalHunterEndTime.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerPVPInfoUpdateNtf
    {
        [ProtoMember(1)]
        public float CriminalLevel { get; set; }

        [ProtoMember(2)]
        public bool IsJustCrime { get; set; }

        [ProtoMember(3)]
        public long JustCrimeEndTime { get; set; }

        [ProtoMember(4)]
        public bool IsCriminalHunter { get; set; }

        [ProtoMember(5)]
        public long CriminalHunterEndTime { get; set; }
    }
}
