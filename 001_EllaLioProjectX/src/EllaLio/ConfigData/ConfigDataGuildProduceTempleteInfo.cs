/*
 * Holds one configuration row for a production template, grouping what it costs, what and how much
 * it yields, how it is categorized and shown, and how long it takes. protobuf-net maps each
 * property to a field number from 1 to 13. Only the ID is marked required, so every other field
 * missing from the data keeps its C# default of zero, null or the enum's zero value, while
 * CostList keeps its empty list.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGuildProduceTempleteInfo")]
    [Serializable]
    public class ConfigDataGuildProduceTempleteInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Created empty so that a template with no costs reads back as an empty list instead of
        /// null; each CostInfo entry is written as its own repeated field 2 element.
        /// </summary>
        private List<CostInfo> _CostList = new List<CostInfo>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"CostList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CostInfo> CostList
        {
            get { return _CostList; }
            set { _CostList = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        /// <summary>
        /// Two different enums sit side by side in this row: ProduceCategory uses StoreItemType,
        /// while TempleteCategory at field 11 uses GuildProduceCategory, so their values are not
        /// interchangeable.
        /// </summary>
        private StoreItemType _ProduceCategory;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"ProduceCategory", DataFormat = ProtoBuf.DataFormat.Default)]
        public StoreItemType ProduceCategory
        {
            get { return _ProduceCategory; }
            set { _ProduceCategory = value; }
        }

        /// <summary>
        /// The only 64-bit number in the row; as a varint, values up to 127 take one byte and any
        /// negative value takes ten.
        /// </summary>
        private long _ProductCount;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"ProductCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long ProductCount
        {
            get { return _ProductCount; }
            set { _ProductCount = value; }
        }

        private int _ProductId;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"ProductId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ProductId
        {
            get { return _ProductId; }
            set { _ProductId = value; }
        }

        private int _SovereignGalaxyCount;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"SovereignGalaxyCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SovereignGalaxyCount
        {
            get { return _SovereignGalaxyCount; }
            set { _SovereignGalaxyCount = value; }
        }

        private SubRankType _SubRankType;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"SubRankType", DataFormat = ProtoBuf.DataFormat.Default)]
        public SubRankType SubRankType
        {
            get { return _SubRankType; }
            set { _SubRankType = value; }
        }

        private GuildProduceCategory _TempleteCategory;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"TempleteCategory", DataFormat = ProtoBuf.DataFormat.Default)]
        public GuildProduceCategory TempleteCategory
        {
            get { return _TempleteCategory; }
            set { _TempleteCategory = value; }
        }

        /// <summary>
        /// TempleteType is a plain int rather than an enum, so any integer passes through
        /// serialization unchecked.
        /// </summary>
        private int _TempleteType;
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"TempleteType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int TempleteType
        {
            get { return _TempleteType; }
            set { _TempleteType = value; }
        }

        /// <summary>
        /// TimeCost carries no unit in this class; its meaning is set by the code that consumes the
        /// row.
        /// </summary>
        private int _TimeCost;
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"TimeCost", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int TimeCost
        {
            get { return _TimeCost; }
            set { _TimeCost = value; }
        }
    }
}
