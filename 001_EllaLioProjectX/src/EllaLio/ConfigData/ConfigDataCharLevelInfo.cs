/*
 * A protobuf-net contract for one row of per-level character data: an int ID plus five numeric
 * fields, each bound to a fixed wire tag. Readers get a plain mutable object, and nothing here
 * checks ranges or links rows together.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataCharLevelInfo")]
    [Serializable]
    public class ConfigDataCharLevelInfo
    {
        private int _ID;
        /// <summary>
        /// IsRequired makes the ID get written even when it is zero. Stored data is matched by tag
        /// number, not by name, and tags 2 to 6 follow the alphabetical order of the other names,
        /// so renumbering them would misread existing rows.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private float _AFKExpLimit;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"AFKExpLimit", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float AFKExpLimit
        {
            get { return _AFKExpLimit; }
            set { _AFKExpLimit = value; }
        }

        private int _CharacterScore;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"CharacterScore", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int CharacterScore
        {
            get { return _CharacterScore; }
            set { _CharacterScore = value; }
        }

        private float _DailyExpLimit;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"DailyExpLimit", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float DailyExpLimit
        {
            get { return _DailyExpLimit; }
            set { _DailyExpLimit = value; }
        }

        private long _LevelUpExp;
        /// <summary>
        /// A long with varint encoding, so values above int.MaxValue (2,147,483,647) fit. The float
        /// fields in this class use the fixed four-byte form instead.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"LevelUpExp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long LevelUpExp
        {
            get { return _LevelUpExp; }
            set { _LevelUpExp = value; }
        }

        private float _ServerLevelFactor;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"ServerLevelFactor", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float ServerLevelFactor
        {
            get { return _ServerLevelFactor; }
            set { _ServerLevelFactor = value; }
        }
    }
}
