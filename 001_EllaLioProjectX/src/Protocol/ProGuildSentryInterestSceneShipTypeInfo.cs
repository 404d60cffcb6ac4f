/*
 * Pairs a ship count with a ship type, both ints.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildSentryInterestSceneShipTypeInfo
    {
        [ProtoMember(1)]
        public int ShipCount { get; set; }

        [ProtoMember(2)]
        public int ShipType { get; set; }
    }
}
