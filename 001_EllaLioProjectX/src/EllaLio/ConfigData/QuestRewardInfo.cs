/*
 * Describes one quest reward as a QuestRewardType plus three integer parameters P1, P2 and P3,
 * serialized under protobuf tags 1 to 4. The class gives the parameters no meaning of its own.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"QuestRewardInfo")]
    [Serializable]
    public class QuestRewardInfo
    {
        private int _P1;
        /// <summary>
        /// The three parameters are independent varints; any of them left unset reads back as 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"P1", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int P1
        {
            get { return _P1; }
            set { _P1 = value; }
        }

        private int _P2;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"P2", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int P2
        {
            get { return _P2; }
            set { _P2 = value; }
        }

        private int _P3;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"P3", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int P3
        {
            get { return _P3; }
            set { _P3 = value; }
        }

        private QuestRewardType _RewardType;
        /// <summary>
        /// RewardType takes tag 4, after the parameters. Moving properties around in source changes
        /// nothing on the wire, but changing a tag number does.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"RewardType", DataFormat = ProtoBuf.DataFormat.Default)]
        public QuestRewardType RewardType
        {
            get { return _RewardType; }
            set { _RewardType = value; }
        }
    }
}
