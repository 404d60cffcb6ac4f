/*
 * Holds one row as a protobuf-net contract: a required ID, a CompleteChallangeQuestCount, a
 * RewardItemId, a TemplateId and an UpgradedRewardItemId. All five are ints written as varints
 * under tags 1 to 5 in declaration order. The type only stores these values and does not relate
 * them to each other.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataBattlePassChallangeQuestAccRewardInfo")]
    [Serializable]
    public class ConfigDataBattlePassChallangeQuestAccRewardInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _CompleteChallangeQuestCount;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"CompleteChallangeQuestCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int CompleteChallangeQuestCount
        {
            get { return _CompleteChallangeQuestCount; }
            set { _CompleteChallangeQuestCount = value; }
        }

        private int _RewardItemId;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"RewardItemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int RewardItemId
        {
            get { return _RewardItemId; }
            set { _RewardItemId = value; }
        }

        private int _TemplateId;
        /// <summary>
        /// TemplateId is a plain int with no typed reference. Any link to another record rests only
        /// on matching id values.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"TemplateId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int TemplateId
        {
            get { return _TemplateId; }
            set { _TemplateId = value; }
        }

        private int _UpgradedRewardItemId;
        /// <summary>
        /// Except ID, none of these fields is required. Under protobuf-net's usual handling of zero
        /// defaults, a reader of the bytes cannot tell an explicit 0 from a field that was never
        /// set.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"UpgradedRewardItemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int UpgradedRewardItemId
        {
            get { return _UpgradedRewardItemId; }
            set { _UpgradedRewardItemId = value; }
        }
    }
}
