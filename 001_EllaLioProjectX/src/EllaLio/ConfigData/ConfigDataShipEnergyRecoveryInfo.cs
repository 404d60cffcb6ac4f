/*
 * Carries one energy-recovery configuration row for protobuf-net: an integer ID, an integer modify
 * parameter and a float percentage, with no logic beyond get/set.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataShipEnergyRecoveryInfo")]
    [Serializable]
    public class ConfigDataShipEnergyRecoveryInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _EnergyModifyParam;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"EnergyModifyParam", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int EnergyModifyParam
        {
            get { return _EnergyModifyParam; }
            set { _EnergyModifyParam = value; }
        }

        /// <summary>
        /// FixedSize writes the float as a fixed 4-byte field; the value is stored as given, with
        /// no range check on the percentage.
        /// </summary>
        private float _EnergyPercent;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"EnergyPercent", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float EnergyPercent
        {
            get { return _EnergyPercent; }
            set { _EnergyPercent = value; }
        }
    }
}
