/*
 * A config record whose ID, tag 1, owns a list of NpcShipInfoShipTemplateInfo entries under tag 2,
 * serialized through protobuf-net. Only the ID must be present.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcShipInfo")]
    [Serializable]
    public class ConfigDataNpcShipInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Each entry is written as its own nested record under tag 2, in list order. The list
        /// starts empty rather than null on a newly built record.
        /// </summary>
        private List<NpcShipInfoShipTemplateInfo> _ShipTemplateInfo = new List<NpcShipInfoShipTemplateInfo>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ShipTemplateInfo", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<NpcShipInfoShipTemplateInfo> ShipTemplateInfo
        {
            get { return _ShipTemplateInfo; }
            set { _ShipTemplateInfo = value; }
        }
    }
}
