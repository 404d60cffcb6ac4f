/*
 * Groups, for one FactionCreditLevel, a list of CreditRewardInfo and a list of
 * CreditRewardItemInfo for protobuf-net. Both lists start empty, so neither getter returns null
 * unless a caller assigns null. Each entry is written as a separate record under its tag: tag 2
 * for rewards and tag 4 for store items.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataFactionCreditQuestWeeklyRewardLevelInfo")]
    [Serializable]
    public class ConfigDataFactionCreditQuestWeeklyRewardLevelInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private List<CreditRewardInfo> _CreditRewardList = new List<CreditRewardInfo>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"CreditRewardList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CreditRewardInfo> CreditRewardList
        {
            get { return _CreditRewardList; }
            set { _CreditRewardList = value; }
        }

        /// <summary>
        /// Level sits between the two lists only because tags follow the alphabetical order of the
        /// names. The order of fields on the wire does not affect how protobuf-net reads them back.
        /// </summary>
        private FactionCreditLevel _Level;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Level", DataFormat = ProtoBuf.DataFormat.Default)]
        public FactionCreditLevel Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        private List<CreditRewardItemInfo> _StoreItemList = new List<CreditRewardItemInfo>();
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"StoreItemList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CreditRewardItemInfo> StoreItemList
        {
            get { return _StoreItemList; }
            set { _StoreItemList = value; }
        }
    }
}
