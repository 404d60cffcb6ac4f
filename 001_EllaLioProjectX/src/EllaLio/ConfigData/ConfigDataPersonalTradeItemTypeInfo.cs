/*
 * Holds one configuration record with an ID, a FactionID and two strings, mapped to protobuf-net
 * fields 1 to 4 and also marked [Serializable]. Each property only reads or writes its backing
 * field, with no checks.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataPersonalTradeItemTypeInfo")]
    [Serializable]
    public class ConfigDataPersonalTradeItemTypeInfo
    {
        private int _ID;
        /// <summary>
        /// IsRequired makes protobuf-net write ID even when it is 0. The other members are left off
        /// the wire whenever they hold 0 or null, and they read back as those same defaults.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _FactionID;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"FactionID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FactionID
        {
            get { return _FactionID; }
            set { _FactionID = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }
    }
}
