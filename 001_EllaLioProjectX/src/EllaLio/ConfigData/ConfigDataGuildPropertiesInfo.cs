/*
 * Holds one configuration row for a guild property and exposes it through the IPropertiesInfo
 * interface, so property calculation code can read its ID, group and algorithm without knowing
 * this type. The six stored fields are serialized by protobuf-net. The three interface properties
 * only forward to those fields and have no setters or serialization attributes, so they add
 * nothing to the wire data.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGuildPropertiesInfo")]
    [Serializable]
    public class ConfigDataGuildPropertiesInfo : EllaLio.PropertiesCalculater.IPropertiesInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _Algorithm;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Algorithm", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Algorithm
        {
            get { return _Algorithm; }
            set { _Algorithm = value; }
        }

        private int _Group;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Group", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Group
        {
            get { return _Group; }
            set { _Group = value; }
        }

        private bool _IsPropertyActive;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"IsPropertyActive", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsPropertyActive
        {
            get { return _IsPropertyActive; }
            set { _IsPropertyActive = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private PropertyViewType _ViewType;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"ViewType", DataFormat = ProtoBuf.DataFormat.Default)]
        public PropertyViewType ViewType
        {
            get { return _ViewType; }
            set { _ViewType = value; }
        }

        /// <summary>
        /// Returns ID, so the interface's property id and the row's key are always the same number.
        /// </summary>
        public int PropertyId
        {
            get { return ID; }
        }

        public int PropertyGroup
        {
            get { return Group; }
        }

        /// <summary>
        /// Casts the stored Algorithm integer straight to PropertiesALG with no range check, so for
        /// example an Algorithm of 3 yields PropertiesALG value 3 whether or not the enum declares
        /// that value.
        /// </summary>
        public EllaLio.PropertiesCalculater.PropertiesALG CalcAlgorithm
        {
            get { return (EllaLio.PropertiesCalculater.PropertiesALG)Algorithm; }
        }
    }
}
