/*
 * Holds one NPC monster level buf list row for protobuf-net: an ID and an ordered list of int
 * entries.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcMonsterLevelBufListInfo")]
    [Serializable]
    public class ConfigDataNpcMonsterLevelBufListInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Starts as an empty list, so a row with no entries reads back empty rather than null;
        /// order and duplicates are kept as stored.
        /// </summary>
        private List<int> _LevelBufInfoList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"LevelBufInfoList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> LevelBufInfoList
        {
            get { return _LevelBufInfoList; }
            set { _LevelBufInfoList = value; }
        }
    }
}
