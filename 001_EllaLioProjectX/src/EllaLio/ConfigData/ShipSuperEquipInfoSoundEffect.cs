/*
 * Maps an effect name to a sound cue name: two strings under protobuf tags 1 and 2.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// The sound cue the super equipment plays for one of its effects.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"ShipSuperEquipInfoSoundEffect")]
    [Serializable]
    public class ShipSuperEquipInfoSoundEffect
    {
        private string _EffectName;
        /// <summary>
        /// Both strings are null in a new instance. protobuf-net writes no field for a null string,
        /// so one left unset reads back as null, not as an empty string.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"EffectName", DataFormat = ProtoBuf.DataFormat.Default)]
        public string EffectName
        {
            get { return _EffectName; }
            set { _EffectName = value; }
        }

        private string _CueName;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"CueName", DataFormat = ProtoBuf.DataFormat.Default)]
        public string CueName
        {
            get { return _CueName; }
            set { _CueName = value; }
        }
    }
}
