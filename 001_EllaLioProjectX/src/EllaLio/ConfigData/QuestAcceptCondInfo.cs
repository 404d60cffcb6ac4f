/*
 * Holds one quest accept condition as a protobuf-net contract: an enum condition kind plus three
 * integer parameters, each property a plain wrapper over its backing field. Tags 1 to 4 identify
 * the values in stored data, so renumbering them breaks existing data while renaming properties
 * does not.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"QuestAcceptCondInfo")]
    [Serializable]
    public class QuestAcceptCondInfo
    {
        private QuestAcceptCondType _CondType;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"CondType", DataFormat = ProtoBuf.DataFormat.Default)]
        public QuestAcceptCondType CondType
        {
            get { return _CondType; }
            set { _CondType = value; }
        }

        private int _P1;
        /// <summary>
        /// TwosComplement writes the int as a plain varint, so negative values take ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"P1", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int P1
        {
            get { return _P1; }
            set { _P1 = value; }
        }

        private int _P2;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"P2", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int P2
        {
            get { return _P2; }
            set { _P2 = value; }
        }

        private int _P3;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"P3", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int P3
        {
            get { return _P3; }
            set { _P3 = value; }
        }
    }
}
