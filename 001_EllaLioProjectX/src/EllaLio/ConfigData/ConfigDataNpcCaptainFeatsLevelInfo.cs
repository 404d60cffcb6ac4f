/*
 * One row of the NPC captain feats level table as a protobuf-net contract. It holds integer
 * references and scores plus one double rate, each a plain property over its backing field. Tags 1
 * to 7 fix each field's place in stored data.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcCaptainFeatsLevelInfo")]
    [Serializable]
    public class ConfigDataNpcCaptainFeatsLevelInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _DependIndexInGrowthLine;
        /// <summary>
        /// Stored as a varint integer. Nothing in this class checks it against any list length, and
        /// a negative index would take ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DependIndexInGrowthLine", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DependIndexInGrowthLine
        {
            get { return _DependIndexInGrowthLine; }
            set { _DependIndexInGrowthLine = value; }
        }

        private int _FeatsScore;
        /// <summary>
        /// Varint integer. Zero equals the default and loads back as 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"FeatsScore", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FeatsScore
        {
            get { return _FeatsScore; }
            set { _FeatsScore = value; }
        }

        private int _NpcCaptainShipInfoId;
        /// <summary>
        /// Plain integer reference. Nothing here resolves it.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"NpcCaptainShipInfoId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NpcCaptainShipInfoId
        {
            get { return _NpcCaptainShipInfoId; }
            set { _NpcCaptainShipInfoId = value; }
        }

        private int _PassiveSkillId;
        /// <summary>
        /// Skill ID and level are kept as two independent varint integers under tags 5 and 6.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"PassiveSkillId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int PassiveSkillId
        {
            get { return _PassiveSkillId; }
            set { _PassiveSkillId = value; }
        }

        private int _PassiveSkillLevel;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"PassiveSkillLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int PassiveSkillLevel
        {
            get { return _PassiveSkillLevel; }
            set { _PassiveSkillLevel = value; }
        }

        private double _RetireReserveFeatRate;
        /// <summary>
        /// Eight-byte double, unlike the four-byte floats elsewhere, so 0.3 keeps double precision
        /// (about 15 significant digits).
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"RetireReserveFeatRate", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double RetireReserveFeatRate
        {
            get { return _RetireReserveFeatRate; }
            set { _RetireReserveFeatRate = value; }
        }
    }
}
