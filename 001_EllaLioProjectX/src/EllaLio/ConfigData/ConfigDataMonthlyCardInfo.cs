/*
 * One row of the monthly card table as a protobuf-net contract. It holds display strings, a bonus
 * total, a payment type enum and three lists of nested messages: daily rewards, one-time rewards
 * and privileges. Each list starts empty and is filled on load in stored order. Properties only
 * wrap their backing fields.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataMonthlyCardInfo")]
    [Serializable]
    public class ConfigDataMonthlyCardInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _BgIconPath;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BgIconPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string BgIconPath
        {
            get { return _BgIconPath; }
            set { _BgIconPath = value; }
        }

        private int _BonusTotalValue;
        /// <summary>
        /// Varint integer. Nothing here ties it to the reward lists below.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"BonusTotalValue", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int BonusTotalValue
        {
            get { return _BonusTotalValue; }
            set { _BonusTotalValue = value; }
        }

        private List<QuestRewardInfo> _DailyRewardContent = new List<QuestRewardInfo>();
        /// <summary>
        /// Nested QuestRewardInfo messages under tag 4. OnceRewardContent uses the same type under
        /// tag 6, so the two lists are kept apart only by their tag numbers.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"DailyRewardContent", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<QuestRewardInfo> DailyRewardContent
        {
            get { return _DailyRewardContent; }
            set { _DailyRewardContent = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private List<QuestRewardInfo> _OnceRewardContent = new List<QuestRewardInfo>();
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"OnceRewardContent", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<QuestRewardInfo> OnceRewardContent
        {
            get { return _OnceRewardContent; }
            set { _OnceRewardContent = value; }
        }

        private MonthlyCardPaymentType _PaymentType;
        /// <summary>
        /// Enum stored by numeric value. A row without this field loads as the enum's zero value.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"PaymentType", DataFormat = ProtoBuf.DataFormat.Default)]
        public MonthlyCardPaymentType PaymentType
        {
            get { return _PaymentType; }
            set { _PaymentType = value; }
        }

        private List<MonthlyCardPriviledgeInfo> _PriviledgeList = new List<MonthlyCardPriviledgeInfo>();
        /// <summary>
        /// Each entry is a nested MonthlyCardPriviledgeInfo message, loaded in stored order.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"PriviledgeList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<MonthlyCardPriviledgeInfo> PriviledgeList
        {
            get { return _PriviledgeList; }
            set { _PriviledgeList = value; }
        }
    }
}
