/*
 * Holds a config record made of a required ID, an AgeType string, a CanBePlayer flag, a Gender
 * enum and a ResPath string. It also has four lists: two of raw ints (FunctionTypeList,
 * PersonalityList) and two of enums (ProfessionList of ProfessionType, RaceList of GrandFaction).
 * The fields after the ID are numbered 2 to 9 in name order for protobuf-net, and all of them are
 * optional.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcTalkerResInfo")]
    [Serializable]
    public class ConfigDataNpcTalkerResInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// AgeType is free text here, not an enum, so this class enforces no set of allowed values.
        /// </summary>
        private string _AgeType;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"AgeType", DataFormat = ProtoBuf.DataFormat.Default)]
        public string AgeType
        {
            get { return _AgeType; }
            set { _AgeType = value; }
        }

        /// <summary>
        /// A bool that reads back as false when tag 3 is absent, since false is not written.
        /// </summary>
        private bool _CanBePlayer;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"CanBePlayer", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool CanBePlayer
        {
            get { return _CanBePlayer; }
            set { _CanBePlayer = value; }
        }

        /// <summary>
        /// Function types are plain ints in this list, whereas ConfigDataNpcTalkerInfo keeps a
        /// single NpcFunctionType enum. This class does no conversion between them.
        /// </summary>
        private List<int> _FunctionTypeList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"FunctionTypeList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> FunctionTypeList
        {
            get { return _FunctionTypeList; }
            set { _FunctionTypeList = value; }
        }

        private GenderType _Gender;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"Gender", DataFormat = ProtoBuf.DataFormat.Default)]
        public GenderType Gender
        {
            get { return _Gender; }
            set { _Gender = value; }
        }

        private List<int> _PersonalityList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"PersonalityList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> PersonalityList
        {
            get { return _PersonalityList; }
            set { _PersonalityList = value; }
        }

        /// <summary>
        /// A list of enums: each element is written as its integer value under tag 7, with one
        /// tagged entry per element.
        /// </summary>
        private List<ProfessionType> _ProfessionList = new List<ProfessionType>();
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"ProfessionList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ProfessionType> ProfessionList
        {
            get { return _ProfessionList; }
            set { _ProfessionList = value; }
        }

        /// <summary>
        /// GrandFaction values kept in stored order with duplicates intact. The list is empty on a
        /// newly built record.
        /// </summary>
        private List<GrandFaction> _RaceList = new List<GrandFaction>();
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"RaceList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<GrandFaction> RaceList
        {
            get { return _RaceList; }
            set { _RaceList = value; }
        }

        /// <summary>
        /// A path string kept exactly as read, and null when tag 9 is absent.
        /// </summary>
        private string _ResPath;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"ResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ResPath
        {
            get { return _ResPath; }
            set { _ResPath = value; }
        }
    }
}
