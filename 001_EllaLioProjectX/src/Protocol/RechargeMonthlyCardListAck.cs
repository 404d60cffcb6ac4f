using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    /// <summary>
    /// Reply listing monthly cards with a Result and an int Version matching the request's Version
    /// field.
    /// </summary>
    [ProtoContract]
    public class RechargeMonthlyCardListAck
    {
        /// <summary>
        /// The card list starts empty, so an empty reply reads as an empty list, not null.
        /// </summary>
        [ProtoMember(1)]
        public List<ProRechargeMonthlyCard> RechargeMonthlyCardList { get; set; } = new List<ProRechargeMonthlyCard>();

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public int Version { get; set; }
    }
}
