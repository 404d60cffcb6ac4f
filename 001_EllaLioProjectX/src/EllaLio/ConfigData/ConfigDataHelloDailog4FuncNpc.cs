/*
 * Holds one configuration row linking a HelloDialogId to a combination of function type, gender,
 * GrandFaction and personality type, serialized by protobuf-net as fields 1 to 6, with only the ID
 * required.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataHelloDailog4FuncNpc")]
    [Serializable]
    public class ConfigDataHelloDailog4FuncNpc
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// FunctionType, Gender and PersonalityType are plain strings, not enums, so a lookup that
        /// uses C#'s default string equality matches them only on exact, case-sensitive text, and a
        /// value missing from the data stays null.
        /// </summary>
        private string _FunctionType;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"FunctionType", DataFormat = ProtoBuf.DataFormat.Default)]
        public string FunctionType
        {
            get { return _FunctionType; }
            set { _FunctionType = value; }
        }

        private string _Gender;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Gender", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Gender
        {
            get { return _Gender; }
            set { _Gender = value; }
        }

        /// <summary>
        /// GrandFaction is the only enum in this row and uses protobuf-net's Default enum encoding.
        /// </summary>
        private GrandFaction _GrandFaction;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"GrandFaction", DataFormat = ProtoBuf.DataFormat.Default)]
        public GrandFaction GrandFaction
        {
            get { return _GrandFaction; }
            set { _GrandFaction = value; }
        }

        /// <summary>
        /// An absent HelloDialogId reads back as 0.
        /// </summary>
        private int _HelloDialogId;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"HelloDialogId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int HelloDialogId
        {
            get { return _HelloDialogId; }
            set { _HelloDialogId = value; }
        }

        private string _PersonalityType;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"PersonalityType", DataFormat = ProtoBuf.DataFormat.Default)]
        public string PersonalityType
        {
            get { return _PersonalityType; }
            set { _PersonalityType = value; }
        }
    }
}
