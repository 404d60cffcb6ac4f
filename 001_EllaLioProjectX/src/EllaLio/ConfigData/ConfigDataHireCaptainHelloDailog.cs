/*
 * Holds one configuration row that groups a list of HireCaptainHelloDailogHelloDailogList entries
 * under an integer ID, serialized by protobuf-net.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataHireCaptainHelloDailog")]
    [Serializable]
    public class ConfigDataHireCaptainHelloDailog
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Initialized to an empty list, so a row without dialog entries yields Count 0 instead of
        /// null; each entry is written as a separate field 2 message.
        /// </summary>
        private List<HireCaptainHelloDailogHelloDailogList> _HelloDailogList = new List<HireCaptainHelloDailogHelloDailogList>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"HelloDailogList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<HireCaptainHelloDailogHelloDailogList> HelloDailogList
        {
            get { return _HelloDailogList; }
            set { _HelloDailogList = value; }
        }
    }
}
