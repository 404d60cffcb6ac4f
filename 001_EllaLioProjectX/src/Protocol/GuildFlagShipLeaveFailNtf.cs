/*
 * Protobuf notification carrying only a result code under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildFlagShipLeaveFailNtf
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
