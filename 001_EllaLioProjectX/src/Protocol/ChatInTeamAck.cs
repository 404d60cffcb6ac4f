/*
 * Carries only a Result code.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ChatInTeamAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
