/*
 * Protobuf notification carrying only the boolean IsAuto flag under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCompensationSetAutoNtf
    {
        [ProtoMember(1)]
        public bool IsAuto { get; set; }
    }
}
