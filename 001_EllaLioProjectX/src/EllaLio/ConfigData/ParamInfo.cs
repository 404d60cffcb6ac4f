/*
 * Pairs a string name with an integer value as two optional protobuf-net fields.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ParamInfo")]
    [Serializable]
    public class ParamInfo
    {
        /// <summary>
        /// Field 1; stays null if the data holds no name.
        /// </summary>
        private string _Name;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"Name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Field 2; a value absent from the data reads as 0.
        /// </summary>
        private int _Value;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Value", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
    }
}
