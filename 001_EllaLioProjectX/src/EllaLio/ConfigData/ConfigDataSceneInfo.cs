/*
 * Holds one scene's configuration as a protobuf-net contract. It has a required integer ID,
 * display strings, PVP and ship-destroy flags, a SceneType enum, a list of allowed ship types, a
 * random-name flag, two integer target-list settings and a WingShipSetting member. Each value is a
 * private field behind a get/set property, and tags 1 to 11 fix its place in the serialized data.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSceneInfo")]
    [Serializable]
    public class ConfigDataSceneInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        /// <summary>
        /// The three flags are varints 0 or 1. A false flag is not written under protobuf-net's
        /// default skipping and reads back as false.
        /// </summary>
        private bool _PVPEnable;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"PVPEnable", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool PVPEnable
        {
            get { return _PVPEnable; }
            set { _PVPEnable = value; }
        }

        private bool _PlayerShipDestroy;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"PlayerShipDestroy", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool PlayerShipDestroy
        {
            get { return _PlayerShipDestroy; }
            set { _PlayerShipDestroy = value; }
        }

        /// <summary>
        /// The enum is written as the varint of its underlying number, so the stored value depends
        /// on the enum's numbering, not on its names.
        /// </summary>
        private SceneType _SceneType;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"SceneType", DataFormat = ProtoBuf.DataFormat.Default)]
        public SceneType SceneType
        {
            get { return _SceneType; }
            set { _SceneType = value; }
        }

        /// <summary>
        /// The list starts empty so that loading appends ship types into an existing list. A scene
        /// with no limits therefore reads back as an empty list, not null.
        /// </summary>
        private List<ShipType> _ShipTypeLimit = new List<ShipType>();
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"ShipTypeLimit", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ShipType> ShipTypeLimit
        {
            get { return _ShipTypeLimit; }
            set { _ShipTypeLimit = value; }
        }

        private bool _ShowRandomName;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"ShowRandomName", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool ShowRandomName
        {
            get { return _ShowRandomName; }
            set { _ShowRandomName = value; }
        }

        /// <summary>
        /// TargetListFilter and TargetListPriority are plain ints with no range check here; their
        /// meaning is decided by whatever code reads them.
        /// </summary>
        private int _TargetListFilter;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"TargetListFilter", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int TargetListFilter
        {
            get { return _TargetListFilter; }
            set { _TargetListFilter = value; }
        }

        private int _TargetListPriority;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"TargetListPriority", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int TargetListPriority
        {
            get { return _TargetListPriority; }
            set { _TargetListPriority = value; }
        }

        /// <summary>
        /// No default instance is created, so after loading a row without tag 11 this property is
        /// null.
        /// </summary>
        private SceneWingShipSetting _WingShipSetting;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"WingShipSetting", DataFormat = ProtoBuf.DataFormat.Default)]
        public SceneWingShipSetting WingShipSetting
        {
            get { return _WingShipSetting; }
            set { _WingShipSetting = value; }
        }
    }
}
