/*
 * Holds a record that pairs an ID with a flat ParamList of ints, kept in the order they were read.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataQuestCompleteCondParamEx")]
    [Serializable]
    public class ConfigDataQuestCompleteCondParamEx
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Not packed, so every element carries its own field 2 tag. Duplicates and negative values
        /// are kept as given.
        /// </summary>
        private List<int> _ParamList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ParamList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> ParamList
        {
            get { return _ParamList; }
            set { _ParamList = value; }
        }
    }
}
