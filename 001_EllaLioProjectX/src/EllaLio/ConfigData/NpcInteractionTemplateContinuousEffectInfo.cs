/*
 * Pairs an NpcInteractionContinuousEffectType with a float parameter as two optional protobuf-net
 * fields.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// An effect an interaction has over time, and its amount a second.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"NpcInteractionTemplateContinuousEffectInfo")]
    [Serializable]
    public class NpcInteractionTemplateContinuousEffectInfo
    {
        /// <summary>
        /// The enum is marked TwosComplement and written as its number in field 1.
        /// </summary>
        private NpcInteractionContinuousEffectType _effectType;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"effectType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public NpcInteractionContinuousEffectType effectType
        {
            get { return _effectType; }
            set { _effectType = value; }
        }

        /// <summary>
        /// Four fixed bytes in field 2; absent, it reads as 0.
        /// </summary>
        private float _effectParam;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"effectParam", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float effectParam
        {
            get { return _effectParam; }
            set { _effectParam = value; }
        }
    }
}
