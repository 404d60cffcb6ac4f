/*
 * Protobuf-net message carrying one long CharacterAFKExp under field tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerDailyRereshNtf
    {
        [ProtoMember(1)]
        public long CharacterAFKExp { get; set; }
    }
}
