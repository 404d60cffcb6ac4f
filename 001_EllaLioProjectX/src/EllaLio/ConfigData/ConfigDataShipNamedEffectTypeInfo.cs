/*
 * Carries one named-effect-type row for protobuf-net, mapping a required int ID to a
 * ShipNamedEffectType enum value and a name string, with no lookup or validation in the class.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataShipNamedEffectTypeInfo")]
    [Serializable]
    public class ConfigDataShipNamedEffectTypeInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Stored as a varint of the enum's underlying value; the default value is left out when
        /// written.
        /// </summary>
        private ShipNamedEffectType _EffectType;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"EffectType", DataFormat = ProtoBuf.DataFormat.Default)]
        public ShipNamedEffectType EffectType
        {
            get { return _EffectType; }
            set { _EffectType = value; }
        }

        private string _Name;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
    }
}
