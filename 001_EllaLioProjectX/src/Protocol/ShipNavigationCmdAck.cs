/*
 * Protobuf-net reply carrying only an int result under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ShipNavigationCmdAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
