/*
 * Associates an integer ID with a list of integers named UserGuideStepList, serialized by
 * protobuf-net under tags 1 and 2.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataUserGuideTriggerPointInfo")]
    [Serializable]
    public class ConfigDataUserGuideTriggerPointInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Each entry is written as its own unpacked tag 2 varint, so order and duplicates survive
        /// a round trip. An absent tag leaves the initial empty list.
        /// </summary>
        private List<int> _UserGuideStepList = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"UserGuideStepList", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> UserGuideStepList
        {
            get { return _UserGuideStepList; }
            set { _UserGuideStepList = value; }
        }
    }
}
