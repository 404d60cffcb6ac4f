/*
 * Holds one configuration row for a hired captain sub rank: its scores, retirement experience and
 * two retirement probabilities, a name key and the SubRank number. protobuf-net maps them to
 * fields 1 to 8, with only the ID marked required.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataHiredCaptainSubRankInfo")]
    [Serializable]
    public class ConfigDataHiredCaptainSubRankInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// BasicScore and LevelScore are stored separately; how they combine into a captain's score
        /// is not decided in this class.
        /// </summary>
        private int _BasicScore;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BasicScore", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int BasicScore
        {
            get { return _BasicScore; }
            set { _BasicScore = value; }
        }

        private int _LevelScore;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"LevelScore", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LevelScore
        {
            get { return _LevelScore; }
            set { _LevelScore = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private int _RetireExp;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"RetireExp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int RetireExp
        {
            get { return _RetireExp; }
            set { _RetireExp = value; }
        }

        /// <summary>
        /// Both probabilities are doubles written with FixedSize, so each takes eight raw bytes on
        /// the wire and keeps its exact binary value; nothing here limits them to the range 0 to 1.
        /// </summary>
        private double _RetireExpDoubleProbability;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"RetireExpDoubleProbability", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double RetireExpDoubleProbability
        {
            get { return _RetireExpDoubleProbability; }
            set { _RetireExpDoubleProbability = value; }
        }

        private double _RetireReserveFeatProbability;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"RetireReserveFeatProbability", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double RetireReserveFeatProbability
        {
            get { return _RetireReserveFeatProbability; }
            set { _RetireReserveFeatProbability = value; }
        }

        /// <summary>
        /// SubRank is an integer separate from ID, so the row's key and its sub rank number need
        /// not be equal.
        /// </summary>
        private int _SubRank;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"SubRank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SubRank
        {
            get { return _SubRank; }
            set { _SubRank = value; }
        }
    }
}
