/*
 * Protobuf message with Result and TechId, plus two lists: currency updates and store item
 * updates.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class TechUpgradeCancelAck
    {
        /// <summary>
        /// Both lists start empty, so readers need no null check when nothing was sent.
        /// </summary>
        [ProtoMember(1)]
        public List<ProCurrencyUpdateInfo> CurrencyUpdateList { get; set; } = new List<ProCurrencyUpdateInfo>();

        [ProtoMember(2)]
        public int Result { get; set; }

        [ProtoMember(3)]
        public int TechId { get; set; }

        [ProtoMember(4)]
        public List<ProStoreItemUpdateInfo> UpdateItemList { get; set; } = new List<ProStoreItemUpdateInfo>();
    }
}
