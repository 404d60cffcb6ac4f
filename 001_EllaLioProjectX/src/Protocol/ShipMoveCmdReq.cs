/*
 * Protobuf-net request wrapping a single move command object under tag 1.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ShipMoveCmdReq
    {
        [ProtoMember(1)]
        public ProShipMoveCmdInfo MoveCmd { get; set; }
    }
}
