/*
 * Reply to the wing ship enable request, holding only an int Result.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class FightWingShipEableAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
