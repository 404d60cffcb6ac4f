/*
 * Holds one level row as a protobuf-net contract: a required ID plus two integer lists, DailyGrow
 * and NeedFlourishValue. Both lists start empty, so a row without entries reads back with empty
 * lists rather than null.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSolarSystemFlourishLevelInfo")]
    [Serializable]
    public class ConfigDataSolarSystemFlourishLevelInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private List<int> _DailyGrow = new List<int>();
        /// <summary>
        /// Not marked packed, so each int is written with its own tag-2 key. Nothing here ties the
        /// lengths of the two lists together, so code that pairs them by index must check both
        /// counts.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DailyGrow", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> DailyGrow
        {
            get { return _DailyGrow; }
            set { _DailyGrow = value; }
        }

        private List<int> _NeedFlourishValue = new List<int>();
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"NeedFlourishValue", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public List<int> NeedFlourishValue
        {
            get { return _NeedFlourishValue; }
            set { _NeedFlourishValue = value; }
        }
    }
}
