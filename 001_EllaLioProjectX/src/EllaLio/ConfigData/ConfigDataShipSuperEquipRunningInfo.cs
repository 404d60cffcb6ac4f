/*
 * Carries one super-equipment running-info row for protobuf-net: a required int ID, a description
 * string key and a list of ShipSuperEquipRunningInfoParams messages, with plain accessors and no
 * logic.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataShipSuperEquipRunningInfo")]
    [Serializable]
    public class ConfigDataShipSuperEquipRunningInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        /// <summary>
        /// Initialized empty, so an absent tag 3 reads back as an empty list; decoded messages are
        /// appended in order.
        /// </summary>
        private List<ShipSuperEquipRunningInfoParams> _Params = new List<ShipSuperEquipRunningInfoParams>();
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Params", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ShipSuperEquipRunningInfoParams> Params
        {
            get { return _Params; }
            set { _Params = value; }
        }
    }
}
