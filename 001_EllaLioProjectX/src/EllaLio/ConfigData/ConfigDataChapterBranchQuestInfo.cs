/*
 * Defines a protobuf-net record with a required int ID and a RelativeChapterGoalQuestId int, each
 * property only getting or setting its field.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataChapterBranchQuestInfo")]
    [Serializable]
    public class ConfigDataChapterBranchQuestInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Only the number is stored, and 0 is omitted on write. Nothing here confirms that the
        /// value matches any quest record.
        /// </summary>
        private int _RelativeChapterGoalQuestId;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"RelativeChapterGoalQuestId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int RelativeChapterGoalQuestId
        {
            get { return _RelativeChapterGoalQuestId; }
            set { _RelativeChapterGoalQuestId = value; }
        }
    }
}
