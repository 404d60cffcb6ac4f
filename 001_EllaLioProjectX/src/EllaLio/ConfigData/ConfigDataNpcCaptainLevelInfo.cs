/*
 * Holds one row of NPC captain level data for protobuf-net: an ID plus a total experience, a
 * per-level experience and a player level requirement, each a settable value with no validation.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcCaptainLevelInfo")]
    [Serializable]
    public class ConfigDataNpcCaptainLevelInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// LevelTotalExp is a long while LevelUpExp is an int, so a running total can pass
        /// int.MaxValue (2,147,483,647) even though no single step can; casting the total to int
        /// would overflow.
        /// </summary>
        private long _LevelTotalExp;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"LevelTotalExp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long LevelTotalExp
        {
            get { return _LevelTotalExp; }
            set { _LevelTotalExp = value; }
        }

        private int _LevelUpExp;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"LevelUpExp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LevelUpExp
        {
            get { return _LevelUpExp; }
            set { _LevelUpExp = value; }
        }

        private int _NeedPlayerLevel;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"NeedPlayerLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NeedPlayerLevel
        {
            get { return _NeedPlayerLevel; }
            set { _NeedPlayerLevel = value; }
        }
    }
}
