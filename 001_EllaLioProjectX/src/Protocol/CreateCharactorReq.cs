using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class CreateCharactorReq
    {
        /// <summary>
        /// The answer CreateCharactorAck.Result carries on success; failures carry the player-name
        /// and create-character codes of ErrorCode (-150 to -157).
        /// </summary>
        public enum CreateCharactorResult
        {
            OKResult = 0,
        }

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
