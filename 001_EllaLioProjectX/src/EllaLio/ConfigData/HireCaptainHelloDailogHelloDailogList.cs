/*
 * Pairs an NpcPersonalityType with a hello dialog id as two optional protobuf-net fields.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// The hello dialog of captains of one personality.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"HireCaptainHelloDailogHelloDailogList")]
    [Serializable]
    public class HireCaptainHelloDailogHelloDailogList
    {
        /// <summary>
        /// The enum is declared with TwosComplement where the other enum fields in these files
        /// mostly use Default; its value is written as a number in field 1.
        /// </summary>
        private NpcPersonalityType _Personality;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"Personality", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public NpcPersonalityType Personality
        {
            get { return _Personality; }
            set { _Personality = value; }
        }

        private int _HelloDialogId;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"HelloDialogId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int HelloDialogId
        {
            get { return _HelloDialogId; }
            set { _HelloDialogId = value; }
        }
    }
}
