/*
 * Protobuf-net message returning a config id and item type, an int result, a
 * ProGuildTradePurchaseInfo list at tag 4, and a RemoveList of ulong ids at tag 5.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class GuildTradePurchaseOrderListInfoAck
    {
        [ProtoMember(1)]
        public int ConfigId { get; set; }

        [ProtoMember(2)]
        public int ItemType { get; set; }

        [ProtoMember(3)]
        public int Result { get; set; }

        [ProtoMember(4)]
        public List<ProGuildTradePurchaseInfo> GuildTradePurchaseInfoList { get; set; } = new List<ProGuildTradePurchaseInfo>();

        /// <summary>
        /// This list starts empty like the info list, so an absent tag 5 yields zero ids rather
        /// than null.
        /// </summary>
        [ProtoMember(5)]
        public List<ulong> RemoveList { get; set; } = new List<ulong>();
    }
}
