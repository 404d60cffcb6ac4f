/*
 * Holds a single item id as an optional protobuf-net varint field.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// An item recycling the building gives back.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"GuildBuildingLevelDetailInfoRecycleItem")]
    [Serializable]
    public class GuildBuildingLevelDetailInfoRecycleItem
    {
        /// <summary>
        /// The only member; when field 1 is absent, itemId reads back as 0.
        /// </summary>
        private int _itemId;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"itemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }
    }
}
