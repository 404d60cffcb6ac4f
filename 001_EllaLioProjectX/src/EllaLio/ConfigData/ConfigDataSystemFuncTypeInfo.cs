/*
 * Holds one entry keyed by ID with an ErrorCode, a LockTipsKey string, a SystemFuncType value and
 * an UnlockQuestId, mapped to protobuf-net tags 1 to 5. Only the ID is required, so the others
 * fall back to 0, null or the enum's zero value when absent.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSystemFuncTypeInfo")]
    [Serializable]
    public class ConfigDataSystemFuncTypeInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _ErrorCode;
        /// <summary>
        /// ErrorCode is a signed varint: a negative code costs ten bytes on the wire, while a zero
        /// code is omitted entirely.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ErrorCode", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ErrorCode
        {
            get { return _ErrorCode; }
            set { _ErrorCode = value; }
        }

        private string _LockTipsKey;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"LockTipsKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string LockTipsKey
        {
            get { return _LockTipsKey; }
            set { _LockTipsKey = value; }
        }

        private SystemFuncType _SystemFuncType;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"SystemFuncType", DataFormat = ProtoBuf.DataFormat.Default)]
        public SystemFuncType SystemFuncType
        {
            get { return _SystemFuncType; }
            set { _SystemFuncType = value; }
        }

        private int _UnlockQuestId;
        /// <summary>
        /// UnlockQuestId is stored as a plain int; this class checks nothing about it, and a value
        /// of 0 is not written.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"UnlockQuestId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int UnlockQuestId
        {
            get { return _UnlockQuestId; }
            set { _UnlockQuestId = value; }
        }
    }
}
