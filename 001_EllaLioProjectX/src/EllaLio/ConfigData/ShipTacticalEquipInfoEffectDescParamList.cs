/*
 * Pairs a name with a float value for an effect description, under protobuf tags 1 and 2.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// A named value the equipment's effect description shows.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"ShipTacticalEquipInfoEffectDescParamList")]
    [Serializable]
    public class ShipTacticalEquipInfoEffectDescParamList
    {
        private string _Name;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"Name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private float _Value;
        /// <summary>
        /// FixedSize stores the float as four bytes, the usual protobuf form for a float; Name
        /// stays null until set.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Value", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
    }
}
