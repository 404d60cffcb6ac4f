/*
 * Describes one level entry for a guild building as a protobuf-net row. It holds a required ID,
 * icon and star-map model paths, a description key, deploy and recycle settings, a flourish-level
 * value, and three lists of nested types. BuildingRequire holds ConfIdLevelInfo entries, while
 * GuildLogicEffectList and RecycleItem hold their own element types, each written as a nested
 * message. Everything is plain storage with no validation.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGuildBuildingLevelDetailInfo")]
    [Serializable]
    public class ConfigDataGuildBuildingLevelDetailInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _BigDisplayIconResPath;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BigDisplayIconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string BigDisplayIconResPath
        {
            get { return _BigDisplayIconResPath; }
            set { _BigDisplayIconResPath = value; }
        }

        /// <summary>
        /// Initialized empty. A level with no requirements writes nothing under tag 3 and reads
        /// back as an empty list.
        /// </summary>
        private List<ConfIdLevelInfo> _BuildingRequire = new List<ConfIdLevelInfo>();
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"BuildingRequire", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ConfIdLevelInfo> BuildingRequire
        {
            get { return _BuildingRequire; }
            set { _BuildingRequire = value; }
        }

        private int _DeployItemId;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"DeployItemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DeployItemId
        {
            get { return _DeployItemId; }
            set { _DeployItemId = value; }
        }

        /// <summary>
        /// DeployTime and RecycleTime are bare ints with no unit fixed by this class. The value 0
        /// is omitted on write and reads back as 0.
        /// </summary>
        private int _DeployTime;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"DeployTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DeployTime
        {
            get { return _DeployTime; }
            set { _DeployTime = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        /// <summary>
        /// Each element is a GuildBuildingLevelDetailInfoGuildLogicEffectList object written as a
        /// nested message under tag 7, kept in stream order.
        /// </summary>
        private List<GuildBuildingLevelDetailInfoGuildLogicEffectList> _GuildLogicEffectList = new List<GuildBuildingLevelDetailInfoGuildLogicEffectList>();
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"GuildLogicEffectList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<GuildBuildingLevelDetailInfoGuildLogicEffectList> GuildLogicEffectList
        {
            get { return _GuildLogicEffectList; }
            set { _GuildLogicEffectList = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        private string _ModelInStarMapResPath;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"ModelInStarMapResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ModelInStarMapResPath
        {
            get { return _ModelInStarMapResPath; }
            set { _ModelInStarMapResPath = value; }
        }

        /// <summary>
        /// Nested RecycleItem entries keep their stream order, and like the other lists this one
        /// starts empty instead of null.
        /// </summary>
        private List<GuildBuildingLevelDetailInfoRecycleItem> _RecycleItem = new List<GuildBuildingLevelDetailInfoRecycleItem>();
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"RecycleItem", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<GuildBuildingLevelDetailInfoRecycleItem> RecycleItem
        {
            get { return _RecycleItem; }
            set { _RecycleItem = value; }
        }

        private int _RecycleTime;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"RecycleTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int RecycleTime
        {
            get { return _RecycleTime; }
            set { _RecycleTime = value; }
        }

        /// <summary>
        /// A plain int that is compared nowhere in this class. Under TwosComplement a negative
        /// value would still encode, at ten bytes each.
        /// </summary>
        private int _SolarSystemFlourishLevel;
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"SolarSystemFlourishLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SolarSystemFlourishLevel
        {
            get { return _SolarSystemFlourishLevel; }
            set { _SolarSystemFlourishLevel = value; }
        }
    }
}
