/*
 * Protobuf-net message of thirteen fields, holding a nested DSVersionNtf, five DS counts, the
 * NeedCreateCharactor and OnlyCheckDSVerion flags, a nested ProPlayerBasicStaticInfo, an int
 * Result, a long ServerCurrTime, and server realm and site ids.
 */
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class PlayerInfoInitAck
    {
        /// <summary>
        /// Nested message that stays null unless the sender sets it.
        /// </summary>
        [ProtoMember(1)]
        public DSVersionNtf DSVersion { get; set; }

        [ProtoMember(2)]
        public int HiredCaptainDSCount { get; set; }

        [ProtoMember(3)]
        public int ItemStoreDSCount { get; set; }

        [ProtoMember(4)]
        public int KillRecordDSCount { get; set; }

        [ProtoMember(5)]
        public int MailDSCount { get; set; }

        [ProtoMember(6)]
        public bool NeedCreateCharactor { get; set; }

        /// <summary>
        /// Has the same name as PlayerInfoInitReq's flag, but sits here at tag 7 rather than tag
        /// 36.
        /// </summary>
        [ProtoMember(7)]
        public bool OnlyCheckDSVerion { get; set; }

        [ProtoMember(8)]
        public ProPlayerBasicStaticInfo PlayerBasicStaticInfo { get; set; }

        [ProtoMember(9)]
        public int Result { get; set; }

        [ProtoMember(10)]
        public long ServerCurrTime { get; set; }

        [ProtoMember(11)]
        public int ServerRealmId { get; set; }

        [ProtoMember(12)]
        public int ServerSiteId { get; set; }

        [ProtoMember(13)]
        public int ShipHangarsDSCount { get; set; }
    }
}
