using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class FactionCreditLevelRewardAck
    {
        [ProtoMember(1)]
        public int GrandFaction { get; set; }

        [ProtoMember(2)]
        public int Id { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }
    }
}
