/*
 * Holds one guild logic effect for protobuf-net: an integer P1, a float P2 and a
 * GuildLogicEffectType.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GuildBuildingLevelDetailInfoGuildLogicEffectList")]
    [Serializable]
    public class GuildBuildingLevelDetailInfoGuildLogicEffectList
    {
        private int _P1;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"P1", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int P1
        {
            get { return _P1; }
            set { _P1 = value; }
        }

        /// <summary>
        /// Written as four fixed bytes, unlike P1 beside it, which is a varint.
        /// </summary>
        private float _P2;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"P2", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float P2
        {
            get { return _P2; }
            set { _P2 = value; }
        }

        /// <summary>
        /// Field 3 stores the GuildLogicEffectType as its number; absent, it reads as that enum's
        /// zero value.
        /// </summary>
        private GuildLogicEffectType _type;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"type", DataFormat = ProtoBuf.DataFormat.Default)]
        public GuildLogicEffectType type
        {
            get { return _type; }
            set { _type = value; }
        }
    }
}
