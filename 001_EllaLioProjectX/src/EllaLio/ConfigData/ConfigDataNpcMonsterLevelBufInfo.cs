/*
 * Holds one NPC monster level buf row for protobuf-net: an ID, a list of int buf entries, and an
 * end level and a start level.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcMonsterLevelBufInfo")]
    [Serializable]
    public class ConfigDataNpcMonsterLevelBufInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Starts empty and keeps stored order; an absent list reads back empty rather than null.
        /// </summary>
        private List<int> _BufList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BufList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> BufList
        {
            get { return _BufList; }
            set { _BufList = value; }
        }

        /// <summary>
        /// EndLevel at tag 3 comes before StartLevel at tag 4 only because tags follow alphabetical
        /// order; this class does not require StartLevel to be at most EndLevel, and both default
        /// to 0 when absent.
        /// </summary>
        private int _EndLevel;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"EndLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int EndLevel
        {
            get { return _EndLevel; }
            set { _EndLevel = value; }
        }

        private int _StartLevel;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"StartLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int StartLevel
        {
            get { return _StartLevel; }
            set { _StartLevel = value; }
        }
    }
}
