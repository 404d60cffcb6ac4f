using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcTalkerInfo")]
    [Serializable]
    public class ConfigDataNpcTalkerInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private List<int> _AcceptableQuestIdList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"AcceptableQuestIdList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> AcceptableQuestIdList
        {
            get { return _AcceptableQuestIdList; }
            set { _AcceptableQuestIdList = value; }
        }

        private NpcFunctionType _FunctionType;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"FunctionType", DataFormat = ProtoBuf.DataFormat.Default)]
        public NpcFunctionType FunctionType
        {
            get { return _FunctionType; }
            set { _FunctionType = value; }
        }

        private string _Gender;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"Gender", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Gender
        {
            get { return _Gender; }
            set { _Gender = value; }
        }

        private int _HelloDialogId;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"HelloDialogId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int HelloDialogId
        {
            get { return _HelloDialogId; }
            set { _HelloDialogId = value; }
        }

        private List<int> _HelloDialogIdByCompletedMainQuest = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"HelloDialogIdByCompletedMainQuest", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> HelloDialogIdByCompletedMainQuest
        {
            get { return _HelloDialogIdByCompletedMainQuest; }
            set { _HelloDialogIdByCompletedMainQuest = value; }
        }

        private bool _IsStatic;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"IsStatic", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsStatic
        {
            get { return _IsStatic; }
            set { _IsStatic = value; }
        }

        private string _Name;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"Name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }

        private string _PersonalityType;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"PersonalityType", DataFormat = ProtoBuf.DataFormat.Default)]
        public string PersonalityType
        {
            get { return _PersonalityType; }
            set { _PersonalityType = value; }
        }

        private int _ResId;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"ResId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ResId
        {
            get { return _ResId; }
            set { _ResId = value; }
        }

        private string _RoomType;
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"RoomType", DataFormat = ProtoBuf.DataFormat.Default)]
        public string RoomType
        {
            get { return _RoomType; }
            set { _RoomType = value; }
        }

        private int _ScriptParam;
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"ScriptParam", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ScriptParam
        {
            get { return _ScriptParam; }
            set { _ScriptParam = value; }
        }

        private NpcTalkerScriptType _ScriptType;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"ScriptType", DataFormat = ProtoBuf.DataFormat.Default)]
        public NpcTalkerScriptType ScriptType
        {
            get { return _ScriptType; }
            set { _ScriptType = value; }
        }

        private int _SortOrder;
        [ProtoBuf.ProtoMemberAttribute(15, Name = @"SortOrder", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SortOrder
        {
            get { return _SortOrder; }
            set { _SortOrder = value; }
        }
    }
}
