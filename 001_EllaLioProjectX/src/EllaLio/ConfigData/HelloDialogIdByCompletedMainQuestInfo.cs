/*
 * Pairs a hello dialog id with a quest id, stored as two optional protobuf-net varints.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"HelloDialogIdByCompletedMainQuestInfo")]
    [Serializable]
    public class HelloDialogIdByCompletedMainQuestInfo
    {
        private int _HelloDialogId;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"HelloDialogId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int HelloDialogId
        {
            get { return _HelloDialogId; }
            set { _HelloDialogId = value; }
        }

        /// <summary>
        /// Field 2; like HelloDialogId, it reads as 0 when the data does not contain it.
        /// </summary>
        private int _QuestId;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"QuestId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int QuestId
        {
            get { return _QuestId; }
            set { _QuestId = value; }
        }
    }
}
