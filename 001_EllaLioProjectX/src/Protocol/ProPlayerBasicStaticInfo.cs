/*
 * Holds a player's basic data: age, avatar, character name, game user id, platform auth id,
 * gender, motherland and profession. It also holds the creation time, the disconnect timeout time,
 * and the next daily and weekly refresh times.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProPlayerBasicStaticInfo
    {
        [ProtoMember(1)]
        public int Age { get; set; }

        [ProtoMember(2)]
        public int AvatarId { get; set; }

        /// <summary>
        /// CharactorPlayerName keeps its spelling. The encoding uses tag 3, not the name, so
        /// renaming the property would not change the wire format.
        /// </summary>
        [ProtoMember(3)]
        public string CharactorPlayerName { get; set; }

        [ProtoMember(4)]
        public long CreateTime { get; set; }

        [ProtoMember(5)]
        public long DisconnectTimeoutTime { get; set; }

        [ProtoMember(6)]
        public string GameUserId { get; set; }

        [ProtoMember(7)]
        public int Gender { get; set; }

        [ProtoMember(8)]
        public int MotherLand { get; set; }

        [ProtoMember(9)]
        public long NextDailyRefreshTime { get; set; }

        [ProtoMember(10)]
        public long NextWeeklyRefreshTime { get; set; }

        [ProtoMember(11)]
        public string PlatformAuthId { get; set; }

        [ProtoMember(12)]
        public int Profession { get; set; }
    }
}
