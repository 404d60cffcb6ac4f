using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GDBSpaceStationNpcTalkerInfo")]
    [Serializable]
    public class GDBSpaceStationNpcTalkerInfo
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

        private int _FirstNameId;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"FirstNameId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FirstNameId
        {
            get { return _FirstNameId; }
            set { _FirstNameId = value; }
        }

        private int _FunctionType;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"FunctionType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FunctionType
        {
            get { return _FunctionType; }
            set { _FunctionType = value; }
        }

        private int _Gender;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"Gender", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Gender
        {
            get { return _Gender; }
            set { _Gender = value; }
        }

        private int _HelloDialogId;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"HelloDialogId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int HelloDialogId
        {
            get { return _HelloDialogId; }
            set { _HelloDialogId = value; }
        }

        private List<int> _HelloDialogIdToCompletedMainQuestInfoList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"HelloDialogIdToCompletedMainQuestInfoList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> HelloDialogIdToCompletedMainQuestInfoList
        {
            get { return _HelloDialogIdToCompletedMainQuestInfoList; }
            set { _HelloDialogIdToCompletedMainQuestInfoList = value; }
        }

        private bool _IsGlobalNpc;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"IsGlobalNpc", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsGlobalNpc
        {
            get { return _IsGlobalNpc; }
            set { _IsGlobalNpc = value; }
        }

        private bool _IsStatic;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"IsStatic", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsStatic
        {
            get { return _IsStatic; }
            set { _IsStatic = value; }
        }

        private int _LastNameId;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"LastNameId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LastNameId
        {
            get { return _LastNameId; }
            set { _LastNameId = value; }
        }

        private string _NpcName;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"NpcName", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NpcName
        {
            get { return _NpcName; }
            set { _NpcName = value; }
        }

        private int _PersonalityType;
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"PersonalityType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int PersonalityType
        {
            get { return _PersonalityType; }
            set { _PersonalityType = value; }
        }

        private int _ResId;
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"ResId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ResId
        {
            get { return _ResId; }
            set { _ResId = value; }
        }

        private int _RoomType;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"RoomType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int RoomType
        {
            get { return _RoomType; }
            set { _RoomType = value; }
        }

        private int _ScriptParam;
        [ProtoBuf.ProtoMemberAttribute(15, Name = @"ScriptParam", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ScriptParam
        {
            get { return _ScriptParam; }
            set { _ScriptParam = value; }
        }

        private int _ScriptType;
        [ProtoBuf.ProtoMemberAttribute(16, Name = @"ScriptType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ScriptType
        {
            get { return _ScriptType; }
            set { _ScriptType = value; }
        }
    }
}
