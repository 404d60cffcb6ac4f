/*
 * Pairs a required ID with a Progress integer for protobuf-net. Progress is a plain varint, so 0
 * is not written and reads back as 0, and a negative value takes ten bytes.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataFactionCreditQuestWeeklyRewardInfo")]
    [Serializable]
    public class ConfigDataFactionCreditQuestWeeklyRewardInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _Progress;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Progress", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Progress
        {
            get { return _Progress; }
            set { _Progress = value; }
        }
    }
}
