/*
 * Pairs a quest post event kind with a single integer parameter P1, serialized by protobuf-net
 * under tags 2 and 1.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"QuestPostEventInfo")]
    [Serializable]
    public class QuestPostEventInfo
    {
        private int _P1;
        /// <summary>
        /// P1 is a varint under tag 1, and it reads as 0 when it was never set or is missing from
        /// the data.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"P1", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int P1
        {
            get { return _P1; }
            set { _P1 = value; }
        }

        private QuestPostEventType _PostEventType;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"PostEventType", DataFormat = ProtoBuf.DataFormat.Default)]
        public QuestPostEventType PostEventType
        {
            get { return _PostEventType; }
            set { _PostEventType = value; }
        }
    }
}
