/*
 * A protobuf-net record of one user guide condition: a condition type and two integer parameters,
 * read and written under field numbers 1, 2 and 3.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"UserGuideConditionInfo")]
    [Serializable]
    public class UserGuideConditionInfo
    {
        private UserGuideConditionType _ConditionType;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"ConditionType", DataFormat = ProtoBuf.DataFormat.Default)]
        public UserGuideConditionType ConditionType
        {
            get { return _ConditionType; }
            set { _ConditionType = value; }
        }

        private int _Param1;
        /// <summary>
        /// TwosComplement writes a plain varint, so a negative value takes ten bytes; a field
        /// absent from the data leaves 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Param1", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Param1
        {
            get { return _Param1; }
            set { _Param1 = value; }
        }

        private int _Param2;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Param2", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Param2
        {
            get { return _Param2; }
            set { _Param2 = value; }
        }
    }
}
