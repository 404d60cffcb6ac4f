/*
 * Same shape as the continuous-effect record but typed with NpcInteractionOnceEffectType: an enum
 * and a float, both optional protobuf-net fields.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// An effect an interaction has once, and its amount.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"NpcInteractionTemplateOnceEffectInfo")]
    [Serializable]
    public class NpcInteractionTemplateOnceEffectInfo
    {
        /// <summary>
        /// Field 1, the enum's number, marked TwosComplement like its continuous counterpart.
        /// </summary>
        private NpcInteractionOnceEffectType _effectType;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"effectType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public NpcInteractionOnceEffectType effectType
        {
            get { return _effectType; }
            set { _effectType = value; }
        }

        /// <summary>
        /// Written as four fixed bytes; the setter keeps any float, including negatives.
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
