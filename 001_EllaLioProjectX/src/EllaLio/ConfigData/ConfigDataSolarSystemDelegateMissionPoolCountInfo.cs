/*
 * Holds one pool-count row as a protobuf-net contract: a required ID, three string keys for name,
 * description and icon, and three float reduce values for fight, mineral and transport signals.
 * The floats are FixedSize and take four bytes each when non-zero. Any field left at 0 or null is
 * not written, so readers get those defaults back. Tags 1 to 7 identify the fields in the bytes
 * and must keep their numbers for stored rows to stay readable.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSolarSystemDelegateMissionPoolCountInfo")]
    [Serializable]
    public class ConfigDataSolarSystemDelegateMissionPoolCountInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private float _FightSignalReduce;
        /// <summary>
        /// The reduce values are kept as raw floats. Nothing in this class clamps or checks their
        /// range, so a negative value or one above 1 in the data reaches callers unchanged.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"FightSignalReduce", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float FightSignalReduce
        {
            get { return _FightSignalReduce; }
            set { _FightSignalReduce = value; }
        }

        private string _IconResString;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"IconResString", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResString
        {
            get { return _IconResString; }
            set { _IconResString = value; }
        }

        private float _MineralSignalReduce;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"MineralSignalReduce", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float MineralSignalReduce
        {
            get { return _MineralSignalReduce; }
            set { _MineralSignalReduce = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private float _TransportSignalReduce;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"TransportSignalReduce", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float TransportSignalReduce
        {
            get { return _TransportSignalReduce; }
            set { _TransportSignalReduce = value; }
        }
    }
}
