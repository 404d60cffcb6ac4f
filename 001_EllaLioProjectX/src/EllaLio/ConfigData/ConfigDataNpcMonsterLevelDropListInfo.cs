/*
 * Holds one NPC monster level drop list row for protobuf-net: an ID and an ordered list of int
 * entries, matching the level buf list row in shape and tag numbers.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcMonsterLevelDropListInfo")]
    [Serializable]
    public class ConfigDataNpcMonsterLevelDropListInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Starts empty, so an absent list reads back empty rather than null; entries keep their
        /// stored order and may repeat.
        /// </summary>
        private List<int> _LevelDropInfoList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"LevelDropInfoList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> LevelDropInfoList
        {
            get { return _LevelDropInfoList; }
            set { _LevelDropInfoList = value; }
        }
    }
}
