using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProShipMoveStateSnapshot
    {
        [ProtoMember(1)]
        public ProBaseMoveStateSnapshot Basic { get; set; }
    }
}
