/*
 * Holds one config record, an ID with a list of integer ids, for protobuf-net to read and write by
 * the tag numbers in its attributes. Only the ID is required; the list is an optional repeated
 * field.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcMonsterTeamInfo")]
    [Serializable]
    public class ConfigDataNpcMonsterTeamInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Starts empty, so a freshly built record never hands out a null list. The setter can
        /// still store null. Entries keep their stored order and duplicates are kept.
        /// </summary>
        private List<int> _NpcMonsterIdList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"NpcMonsterIdList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> NpcMonsterIdList
        {
            get { return _NpcMonsterIdList; }
            set { _NpcMonsterIdList = value; }
        }
    }
}
