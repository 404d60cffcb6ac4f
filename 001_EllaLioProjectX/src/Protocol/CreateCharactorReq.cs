using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CreateCharactorReq
    {
        [ProtoMember(1)]
        public int AvatarId { get; set; }

        [ProtoMember(2)]
        public string CharactorPlayerName { get; set; }

        [ProtoMember(3)]
        public int Gender { get; set; }

        [ProtoMember(4)]
        public int GrandFaction { get; set; }

        [ProtoMember(5)]
        public int Profession { get; set; }
    }
}
