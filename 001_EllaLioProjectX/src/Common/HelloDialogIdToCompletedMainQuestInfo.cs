/*
 * Protobuf message pairing a hello dialog id with a quest id. Each int is written under its own
 * tag (1 and 2) as a twos-complement varint, so a negative id costs ten bytes on the wire.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"HelloDialogIdToCompletedMainQuestInfo")]
    [Serializable]
    public class HelloDialogIdToCompletedMainQuestInfo
    {
        private int _HelloDialogId;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"HelloDialogId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int HelloDialogId
        {
            get { return _HelloDialogId; }
            set { _HelloDialogId = value; }
        }

        private int _QuestId;
        /// <summary>
        /// The tag numbers, not the names, identify fields when decoding; changing them breaks
        /// reading data already encoded.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"QuestId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int QuestId
        {
            get { return _QuestId; }
            set { _QuestId = value; }
        }
    }
}
