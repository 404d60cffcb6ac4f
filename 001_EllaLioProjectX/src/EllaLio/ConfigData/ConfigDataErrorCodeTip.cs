/*
 * Holds one error-code row for protobuf-net: the code as ID, an InternalError string, an
 * IsDSUnSync flag and a ValueStrKey string key, each a plain wrapped field.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataErrorCodeTip")]
    [Serializable]
    public class ConfigDataErrorCodeTip
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// InternalError and ValueStrKey default to null. A row missing either tag keeps null after
        /// reading, so callers see null rather than an empty string.
        /// </summary>
        private string _InternalError;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"InternalError", DataFormat = ProtoBuf.DataFormat.Default)]
        public string InternalError
        {
            get { return _InternalError; }
            set { _InternalError = value; }
        }

        private bool _IsDSUnSync;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"IsDSUnSync", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsDSUnSync
        {
            get { return _IsDSUnSync; }
            set { _IsDSUnSync = value; }
        }

        private string _ValueStrKey;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ValueStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ValueStrKey
        {
            get { return _ValueStrKey; }
            set { _ValueStrKey = value; }
        }
    }
}
