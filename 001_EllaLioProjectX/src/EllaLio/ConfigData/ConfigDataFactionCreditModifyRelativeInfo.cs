/*
 * Pairs a required ID with a list of FactionCreditModifyRelativeInfoFactionFactorList entries for
 * protobuf-net. The list starts empty, each entry is a separate record under tag 2, and nothing
 * here checks for duplicate entries.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataFactionCreditModifyRelativeInfo")]
    [Serializable]
    public class ConfigDataFactionCreditModifyRelativeInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private List<FactionCreditModifyRelativeInfoFactionFactorList> _FactionFactorList = new List<FactionCreditModifyRelativeInfoFactionFactorList>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"FactionFactorList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<FactionCreditModifyRelativeInfoFactionFactorList> FactionFactorList
        {
            get { return _FactionFactorList; }
            set { _FactionFactorList = value; }
        }
    }
}
