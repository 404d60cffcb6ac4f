/*
 * Protobuf acknowledgement returning the boolean IsAuto flag with an integer result, tags 1 and 2.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildCompensationSetAutoAck
    {
        [ProtoMember(1)]
        public bool IsAuto { get; set; }

        [ProtoMember(2)]
        public int Result { get; set; }
    }
}
