/*
 * Reply to the wing ship disable request, with only an int Result.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class FightWingShipDisableAck
    {
        [ProtoMember(1)]
        public int Result { get; set; }
    }
}
