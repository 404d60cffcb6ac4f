/*
 * Describes one quest as a flat protobuf-net contract with fields 1 to 38. It holds lists of
 * accept, visible and complete conditions, and NPC references split into NpcId, SolarSystemId and
 * SpaceStationId ints. It also holds reward and post-event lists, format-string parameter lists,
 * display strings, and assorted numeric and flag settings. Every property is a plain get/set over
 * its backing field, so the class enforces no range, pairing or cross-field rule. All list fields
 * start as empty lists, and only ID is required on the wire; the rest are omitted while they hold
 * their default value.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataQuestInfo")]
    [Serializable]
    public class ConfigDataQuestInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// AcceptCondList and VisibleCondList (field 37) share the QuestAcceptCondInfo type but are
        /// separate lists. Both start empty and are not checked here.
        /// </summary>
        private List<QuestAcceptCondInfo> _AcceptCondList = new List<QuestAcceptCondInfo>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"AcceptCondList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<QuestAcceptCondInfo> AcceptCondList
        {
            get { return _AcceptCondList; }
            set { _AcceptCondList = value; }
        }

        /// <summary>
        /// AcceptNpcDialogStart pairs with AcceptNpcDialogEnd, which is field 38 at the end of the
        /// class. The class does not check that the two form a valid range.
        /// </summary>
        private int _AcceptNpcDialogStart;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"AcceptNpcDialogStart", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int AcceptNpcDialogStart
        {
            get { return _AcceptNpcDialogStart; }
            set { _AcceptNpcDialogStart = value; }
        }

        /// <summary>
        /// The accept NPC is given as three ints in fields 4 to 6: NpcId, SolarSystemId and
        /// SpaceStationId. Each one left at 0 is omitted when written and reads back as 0.
        /// </summary>
        private int _AcceptNpcNDIdNpcId;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"AcceptNpcNDIdNpcId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int AcceptNpcNDIdNpcId
        {
            get { return _AcceptNpcNDIdNpcId; }
            set { _AcceptNpcNDIdNpcId = value; }
        }

        private int _AcceptNpcNDIdSolarSystemId;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"AcceptNpcNDIdSolarSystemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int AcceptNpcNDIdSolarSystemId
        {
            get { return _AcceptNpcNDIdSolarSystemId; }
            set { _AcceptNpcNDIdSolarSystemId = value; }
        }

        private int _AcceptNpcNDIdSpaceStationId;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"AcceptNpcNDIdSpaceStationId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int AcceptNpcNDIdSpaceStationId
        {
            get { return _AcceptNpcNDIdSpaceStationId; }
            set { _AcceptNpcNDIdSpaceStationId = value; }
        }

        /// <summary>
        /// A plain int id; this record holds only the number, and no lookup happens here.
        /// </summary>
        private int _AdditionRewardListId;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"AdditionRewardListId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int AdditionRewardListId
        {
            get { return _AdditionRewardListId; }
            set { _AdditionRewardListId = value; }
        }

        /// <summary>
        /// Starts empty, and protobuf-net adds each decoded QuestCompleteCondInfo to this list in
        /// the order it was written.
        /// </summary>
        private List<QuestCompleteCondInfo> _CompleteCondList = new List<QuestCompleteCondInfo>();
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"CompleteCondList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<QuestCompleteCondInfo> CompleteCondList
        {
            get { return _CompleteCondList; }
            set { _CompleteCondList = value; }
        }

        /// <summary>
        /// Uses the same three-int layout as the accept NPC, in fields 9 to 11. The two groups are
        /// independent, so they may hold the same values or different ones.
        /// </summary>
        private int _CompleteCondNpcNDIdNpcId;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"CompleteCondNpcNDIdNpcId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int CompleteCondNpcNDIdNpcId
        {
            get { return _CompleteCondNpcNDIdNpcId; }
            set { _CompleteCondNpcNDIdNpcId = value; }
        }

        private int _CompleteCondNpcNDIdSolarSystemId;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"CompleteCondNpcNDIdSolarSystemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int CompleteCondNpcNDIdSolarSystemId
        {
            get { return _CompleteCondNpcNDIdSolarSystemId; }
            set { _CompleteCondNpcNDIdSolarSystemId = value; }
        }

        private int _CompleteCondNpcNDIdSpaceStationId;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"CompleteCondNpcNDIdSpaceStationId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int CompleteCondNpcNDIdSpaceStationId
        {
            get { return _CompleteCondNpcNDIdSpaceStationId; }
            set { _CompleteCondNpcNDIdSpaceStationId = value; }
        }

        /// <summary>
        /// DefaultFactionId and the other int ids here hold raw numbers. After reading, a missing
        /// field and an explicit 0 cannot be told apart.
        /// </summary>
        private int _DefaultFactionId;
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"DefaultFactionId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DefaultFactionId
        {
            get { return _DefaultFactionId; }
            set { _DefaultFactionId = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        /// <summary>
        /// Like the other id ints, EnvTypeId is only stored here and is never resolved by this
        /// class.
        /// </summary>
        private int _EnvTypeId;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"EnvTypeId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int EnvTypeId
        {
            get { return _EnvTypeId; }
            set { _EnvTypeId = value; }
        }

        /// <summary>
        /// FormatStringParamInfoList and FormatStringParamTypeList are separate fields (15 and 16)
        /// with different element types. Nothing here keeps their counts equal, so a record may
        /// carry three infos and two types.
        /// </summary>
        private List<FormatStringParamInfo> _FormatStringParamInfoList = new List<FormatStringParamInfo>();
        [ProtoBuf.ProtoMemberAttribute(15, Name = @"FormatStringParamInfoList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<FormatStringParamInfo> FormatStringParamInfoList
        {
            get { return _FormatStringParamInfoList; }
            set { _FormatStringParamInfoList = value; }
        }

        private List<CommonFormatStringParamType> _FormatStringParamTypeList = new List<CommonFormatStringParamType>();
        [ProtoBuf.ProtoMemberAttribute(16, Name = @"FormatStringParamTypeList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CommonFormatStringParamType> FormatStringParamTypeList
        {
            get { return _FormatStringParamTypeList; }
            set { _FormatStringParamTypeList = value; }
        }

        /// <summary>
        /// Stores GrandFaction enum values as numbers. It starts empty, and how an empty list is
        /// treated is left to the code that reads the record.
        /// </summary>
        private List<GrandFaction> _GrandFactionLimit = new List<GrandFaction>();
        [ProtoBuf.ProtoMemberAttribute(17, Name = @"GrandFactionLimit", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<GrandFaction> GrandFactionLimit
        {
            get { return _GrandFactionLimit; }
            set { _GrandFactionLimit = value; }
        }

        private string _IconResPath;
        [ProtoBuf.ProtoMemberAttribute(18, Name = @"IconResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string IconResPath
        {
            get { return _IconResPath; }
            set { _IconResPath = value; }
        }

        /// <summary>
        /// Level and LevelMulti are independent ints, and no product or other value is derived from
        /// them in this class.
        /// </summary>
        private int _Level;
        [ProtoBuf.ProtoMemberAttribute(19, Name = @"Level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        private int _LevelMulti;
        [ProtoBuf.ProtoMemberAttribute(20, Name = @"LevelMulti", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LevelMulti
        {
            get { return _LevelMulti; }
            set { _LevelMulti = value; }
        }

        /// <summary>
        /// Like the other string keys, LimitEffectKey is written only when it is not null.
        /// </summary>
        private string _LimitEffectKey;
        [ProtoBuf.ProtoMemberAttribute(21, Name = @"LimitEffectKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string LimitEffectKey
        {
            get { return _LimitEffectKey; }
            set { _LimitEffectKey = value; }
        }

        /// <summary>
        /// This bool is left off the wire while false, so absent and false load the same.
        /// </summary>
        private bool _MultiAccept;
        [ProtoBuf.ProtoMemberAttribute(22, Name = @"MultiAccept", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool MultiAccept
        {
            get { return _MultiAccept; }
            set { _MultiAccept = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(23, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        /// <summary>
        /// Starts empty; QuestPostEventInfo entries keep the order in which they were written.
        /// </summary>
        private List<QuestPostEventInfo> _PostEventList = new List<QuestPostEventInfo>();
        [ProtoBuf.ProtoMemberAttribute(24, Name = @"PostEventList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<QuestPostEventInfo> PostEventList
        {
            get { return _PostEventList; }
            set { _PostEventList = value; }
        }

        /// <summary>
        /// Kept as a raw int rather than an enum, so no set of allowed values is enforced here.
        /// </summary>
        private int _QuestFlag;
        [ProtoBuf.ProtoMemberAttribute(25, Name = @"QuestFlag", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int QuestFlag
        {
            get { return _QuestFlag; }
            set { _QuestFlag = value; }
        }

        /// <summary>
        /// QuestSceneId and QuestSceneSolarSystemId are separate ints; the class does not check
        /// them against each other.
        /// </summary>
        private int _QuestSceneId;
        [ProtoBuf.ProtoMemberAttribute(26, Name = @"QuestSceneId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int QuestSceneId
        {
            get { return _QuestSceneId; }
            set { _QuestSceneId = value; }
        }

        /// <summary>
        /// QuestSceneSolarSystemId is field 27 and TakeQuestSceneSolarSystemIdAsEnvIndex is field
        /// 36. This class stores both and does not act on the flag.
        /// </summary>
        private int _QuestSceneSolarSystemId;
        [ProtoBuf.ProtoMemberAttribute(27, Name = @"QuestSceneSolarSystemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int QuestSceneSolarSystemId
        {
            get { return _QuestSceneSolarSystemId; }
            set { _QuestSceneSolarSystemId = value; }
        }

        private QuestType _QuestType;
        [ProtoBuf.ProtoMemberAttribute(28, Name = @"QuestType", DataFormat = ProtoBuf.DataFormat.Default)]
        public QuestType QuestType
        {
            get { return _QuestType; }
            set { _QuestType = value; }
        }

        private List<RecommendItemInfo> _RecommendItemInfoList = new List<RecommendItemInfo>();
        [ProtoBuf.ProtoMemberAttribute(29, Name = @"RecommendItemInfoList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<RecommendItemInfo> RecommendItemInfoList
        {
            get { return _RecommendItemInfoList; }
            set { _RecommendItemInfoList = value; }
        }

        /// <summary>
        /// RecommendShipType holds one ShipType at field 30, while ShipTypeLimit at field 34 holds
        /// any number of them. The two are unrelated in this class.
        /// </summary>
        private ShipType _RecommendShipType;
        [ProtoBuf.ProtoMemberAttribute(30, Name = @"RecommendShipType", DataFormat = ProtoBuf.DataFormat.Default)]
        public ShipType RecommendShipType
        {
            get { return _RecommendShipType; }
            set { _RecommendShipType = value; }
        }

        /// <summary>
        /// FixedSize writes this float as four bytes regardless of its value.
        /// </summary>
        private float _ReduceCriminalLevel;
        [ProtoBuf.ProtoMemberAttribute(31, Name = @"ReduceCriminalLevel", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float ReduceCriminalLevel
        {
            get { return _ReduceCriminalLevel; }
            set { _ReduceCriminalLevel = value; }
        }

        /// <summary>
        /// Starts empty and uses the same QuestRewardInfo element type as the RewardList of
        /// ConfigDataQuestAdditionRewardInfo.
        /// </summary>
        private List<QuestRewardInfo> _RewardList = new List<QuestRewardInfo>();
        [ProtoBuf.ProtoMemberAttribute(32, Name = @"RewardList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<QuestRewardInfo> RewardList
        {
            get { return _RewardList; }
            set { _RewardList = value; }
        }

        private string _SceneEventCompleteCondDescStrKey;
        [ProtoBuf.ProtoMemberAttribute(33, Name = @"SceneEventCompleteCondDescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string SceneEventCompleteCondDescStrKey
        {
            get { return _SceneEventCompleteCondDescStrKey; }
            set { _SceneEventCompleteCondDescStrKey = value; }
        }

        /// <summary>
        /// Starts empty; each ShipType entry is stored as its number under its own field 34 tag.
        /// </summary>
        private List<ShipType> _ShipTypeLimit = new List<ShipType>();
        [ProtoBuf.ProtoMemberAttribute(34, Name = @"ShipTypeLimit", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ShipType> ShipTypeLimit
        {
            get { return _ShipTypeLimit; }
            set { _ShipTypeLimit = value; }
        }

        /// <summary>
        /// A plain int that nothing in this class bounds.
        /// </summary>
        private int _StorageIndex;
        [ProtoBuf.ProtoMemberAttribute(35, Name = @"StorageIndex", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int StorageIndex
        {
            get { return _StorageIndex; }
            set { _StorageIndex = value; }
        }

        /// <summary>
        /// Written only when true, so a missing field loads as false.
        /// </summary>
        private bool _TakeQuestSceneSolarSystemIdAsEnvIndex;
        [ProtoBuf.ProtoMemberAttribute(36, Name = @"TakeQuestSceneSolarSystemIdAsEnvIndex", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool TakeQuestSceneSolarSystemIdAsEnvIndex
        {
            get { return _TakeQuestSceneSolarSystemIdAsEnvIndex; }
            set { _TakeQuestSceneSolarSystemIdAsEnvIndex = value; }
        }

        /// <summary>
        /// Shares its element type with AcceptCondList but is read and written as a separate field
        /// 37.
        /// </summary>
        private List<QuestAcceptCondInfo> _VisibleCondList = new List<QuestAcceptCondInfo>();
        [ProtoBuf.ProtoMemberAttribute(37, Name = @"VisibleCondList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<QuestAcceptCondInfo> VisibleCondList
        {
            get { return _VisibleCondList; }
            set { _VisibleCondList = value; }
        }

        /// <summary>
        /// Declared after field 37 with number 38. protobuf-net identifies fields by number, so
        /// moving this declaration changes nothing on the wire, while changing 38 would stop
        /// existing data from loading into it.
        /// </summary>
        private int _AcceptNpcDialogEnd;
        [ProtoBuf.ProtoMemberAttribute(38, Name = @"AcceptNpcDialogEnd", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int AcceptNpcDialogEnd
        {
            get { return _AcceptNpcDialogEnd; }
            set { _AcceptNpcDialogEnd = value; }
        }
    }
}
