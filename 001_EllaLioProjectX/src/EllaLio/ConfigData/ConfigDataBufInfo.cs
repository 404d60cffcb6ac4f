using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataBufInfo")]
    [Serializable]
    public class ConfigDataBufInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _BufEffectID;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BufEffectID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int BufEffectID
        {
            get { return _BufEffectID; }
            set { _BufEffectID = value; }
        }

        private float _BufParam1;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"BufParam1", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float BufParam1
        {
            get { return _BufParam1; }
            set { _BufParam1 = value; }
        }

        private uint _BufPower;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"BufPower", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint BufPower
        {
            get { return _BufPower; }
            set { _BufPower = value; }
        }

        private int _ContinueBuf;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"ContinueBuf", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ContinueBuf
        {
            get { return _ContinueBuf; }
            set { _ContinueBuf = value; }
        }

        private int _DisplayPriorityLevel;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"DisplayPriorityLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DisplayPriorityLevel
        {
            get { return _DisplayPriorityLevel; }
            set { _DisplayPriorityLevel = value; }
        }

        private ShipFightBufType _FightBufType;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"FightBufType", DataFormat = ProtoBuf.DataFormat.Default)]
        public ShipFightBufType FightBufType
        {
            get { return _FightBufType; }
            set { _FightBufType = value; }
        }

        private uint _Flag;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"Flag", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint Flag
        {
            get { return _Flag; }
            set { _Flag = value; }
        }

        private int _GamePlayFlag;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"GamePlayFlag", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int GamePlayFlag
        {
            get { return _GamePlayFlag; }
            set { _GamePlayFlag = value; }
        }

        private int _GroupId;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"GroupId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int GroupId
        {
            get { return _GroupId; }
            set { _GroupId = value; }
        }

        private bool _InSpaceBuf;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"InSpaceBuf", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool InSpaceBuf
        {
            get { return _InSpaceBuf; }
            set { _InSpaceBuf = value; }
        }

        private int _LevelInGroup;
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"LevelInGroup", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LevelInGroup
        {
            get { return _LevelInGroup; }
            set { _LevelInGroup = value; }
        }

        private int _LifeTime;
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"LifeTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LifeTime
        {
            get { return _LifeTime; }
            set { _LifeTime = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private bool _NotDisplayOnBufInfoPanel;
        [ProtoBuf.ProtoMemberAttribute(15, Name = @"NotDisplayOnBufInfoPanel", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool NotDisplayOnBufInfoPanel
        {
            get { return _NotDisplayOnBufInfoPanel; }
            set { _NotDisplayOnBufInfoPanel = value; }
        }

        private List<int> _PropertiesDescPropertyList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(16, Name = @"PropertiesDescPropertyList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> PropertiesDescPropertyList
        {
            get { return _PropertiesDescPropertyList; }
            set { _PropertiesDescPropertyList = value; }
        }

        private string _PropertiesDescStrKey;
        [ProtoBuf.ProtoMemberAttribute(17, Name = @"PropertiesDescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string PropertiesDescStrKey
        {
            get { return _PropertiesDescStrKey; }
            set { _PropertiesDescStrKey = value; }
        }

        private List<CommonPropertyInfo> _PropertiesList = new List<CommonPropertyInfo>();
        [ProtoBuf.ProtoMemberAttribute(18, Name = @"PropertiesList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CommonPropertyInfo> PropertiesList
        {
            get { return _PropertiesList; }
            set { _PropertiesList = value; }
        }

        private BufType _Type;
        [ProtoBuf.ProtoMemberAttribute(19, Name = @"Type", DataFormat = ProtoBuf.DataFormat.Default)]
        public BufType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
    }
}
