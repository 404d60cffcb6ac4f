/*
 * Protobuf-net message whose only field, tag 1, holds a ProPVPInvadeRescueInfo.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildMemberInvadedStartNtf
    {
        [ProtoMember(1)]
        public ProPVPInvadeRescueInfo RescueInfo { get; set; }
    }
}
