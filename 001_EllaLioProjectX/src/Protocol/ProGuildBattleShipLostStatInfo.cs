/*
 * Holds losses for one ShipId in one Group: an int SelfLostCount and a SelfLostBindMoney double.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGuildBattleShipLostStatInfo
    {
        [ProtoMember(1)]
        public int Group { get; set; }

        [ProtoMember(2)]
        public double SelfLostBindMoney { get; set; }

        [ProtoMember(3)]
        public int SelfLostCount { get; set; }

        [ProtoMember(4)]
        public int ShipId { get; set; }
    }
}
