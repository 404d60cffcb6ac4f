/*
 * A protobuf-net row contract with a required int ID and two char lists, StartChar and EndChar.
 * Both lists start empty, so a row with no stored chars gives empty lists rather than null.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataCharRangeInfo")]
    [Serializable]
    public class ConfigDataCharRangeInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private List<char> _EndChar = new List<char>();
        /// <summary>
        /// Nothing here ties EndChar to StartChar by index or length; any pairing is left to
        /// readers.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"EndChar", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<char> EndChar
        {
            get { return _EndChar; }
            set { _EndChar = value; }
        }

        private List<char> _StartChar = new List<char>();
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"StartChar", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<char> StartChar
        {
            get { return _StartChar; }
            set { _StartChar = value; }
        }
    }
}
