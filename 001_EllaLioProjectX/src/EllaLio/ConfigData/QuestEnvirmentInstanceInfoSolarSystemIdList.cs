/*
 * Pairs a list index with a solar system id as a protobuf-net contract under tags 1 and 2, with
 * properties that only wrap their fields.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// A solar system of the quest environment under its index.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"QuestEnvirmentInstanceInfoSolarSystemIdList")]
    [Serializable]
    public class QuestEnvirmentInstanceInfoSolarSystemIdList
    {
        private int _index;
        /// <summary>
        /// Nothing here keeps index values unique or ordered, so duplicates deserialize as given.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"index", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        private int _id;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
