/*
 * A protobuf-net row for a development project: a required ID, a description key, an icon string,
 * two int filter ids and three lists holding cost item lists, cost entries and result ranges.
 * Every list starts empty, and the int fields stay 0 when their tags are absent.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataDevelopmentProjectInfo")]
    [Serializable]
    public class ConfigDataDevelopmentProjectInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private List<DevelopmentCostItemList> _DevelopmentCostItemFilterList = new List<DevelopmentCostItemList>();
        /// <summary>
        /// Holds DevelopmentCostItemList entries, kept apart from DevelopmentCostList on tag 4.
        /// Nothing in this class links the two lists by index.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"DevelopmentCostItemFilterList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<DevelopmentCostItemList> DevelopmentCostItemFilterList
        {
            get { return _DevelopmentCostItemFilterList; }
            set { _DevelopmentCostItemFilterList = value; }
        }

        private List<CostInfo> _DevelopmentCostList = new List<CostInfo>();
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"DevelopmentCostList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CostInfo> DevelopmentCostList
        {
            get { return _DevelopmentCostList; }
            set { _DevelopmentCostList = value; }
        }

        private int _FilterID;
        /// <summary>
        /// Plain ints, not typed references. Nothing here checks that a matching filter row exists,
        /// and a missing tag gives 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"FilterID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FilterID
        {
            get { return _FilterID; }
            set { _FilterID = value; }
        }

        private int _MaterialFilterID;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"MaterialFilterID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int MaterialFilterID
        {
            get { return _MaterialFilterID; }
            set { _MaterialFilterID = value; }
        }

        private string _NameIcon;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"NameIcon", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameIcon
        {
            get { return _NameIcon; }
            set { _NameIcon = value; }
        }

        private List<ResultRange> _ResultRange = new List<ResultRange>();
        /// <summary>
        /// The property has the same name as its element type. In the type argument, the name still
        /// resolves to the type, because only types are looked up there.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"ResultRange", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ResultRange> ResultRange
        {
            get { return _ResultRange; }
            set { _ResultRange = value; }
        }
    }
}
