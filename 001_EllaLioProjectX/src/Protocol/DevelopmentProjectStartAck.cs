/*
 * Reply to a development project start: store item updates for additions and deletions, currency
 * updates, the project id and an int Result.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class DevelopmentProjectStartAck
    {
        /// <summary>
        /// Added and deleted items come in separate lists of the same ProStoreItemUpdateInfo type,
        /// at tags 1 and 3.
        /// </summary>
        [ProtoMember(1)]
        public List<ProStoreItemUpdateInfo> AddUpdateItemInfos { get; set; } = new List<ProStoreItemUpdateInfo>();

        [ProtoMember(2)]
        public List<ProCurrencyUpdateInfo> CurrencyUpdateInfo { get; set; } = new List<ProCurrencyUpdateInfo>();

        [ProtoMember(3)]
        public List<ProStoreItemUpdateInfo> DelUpdateItemInfos { get; set; } = new List<ProStoreItemUpdateInfo>();

        [ProtoMember(4)]
        public int ProjectID { get; set; }

        [ProtoMember(5)]
        public int Result { get; set; }
    }
}
