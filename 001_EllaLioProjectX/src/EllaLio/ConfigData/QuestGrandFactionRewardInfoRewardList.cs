/*
 * Holds one reward entry for a grand faction: the faction, plus an item given by its store type,
 * id and count. protobuf-net reads and writes the four properties by their tags 1 to 4, so a tag
 * must not be changed or reused once data exists.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"QuestGrandFactionRewardInfoRewardList")]
    [Serializable]
    public class QuestGrandFactionRewardInfoRewardList
    {
        private GrandFaction _GrandFaction;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"GrandFaction", DataFormat = ProtoBuf.DataFormat.Default)]
        public GrandFaction GrandFaction
        {
            get { return _GrandFaction; }
            set { _GrandFaction = value; }
        }

        private int _ItemCount;
        /// <summary>
        /// TwosComplement writes the int as a plain varint, so a small positive count takes one
        /// byte and a negative count takes ten.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ItemCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ItemCount
        {
            get { return _ItemCount; }
            set { _ItemCount = value; }
        }

        private int _ItemId;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"ItemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ItemId
        {
            get { return _ItemId; }
            set { _ItemId = value; }
        }

        private StoreItemType _ItemType;
        /// <summary>
        /// Left unset, ItemType is 0, which StoreItemType names StoreItemType_Ship.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ItemType", DataFormat = ProtoBuf.DataFormat.Default)]
        public StoreItemType ItemType
        {
            get { return _ItemType; }
            set { _ItemType = value; }
        }
    }
}
