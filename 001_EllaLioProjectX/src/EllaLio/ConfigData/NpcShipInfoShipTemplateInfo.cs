/*
 * Holds a level range and a ship template id as three optional integer fields for protobuf-net.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"NpcShipInfoShipTemplateInfo")]
    [Serializable]
    public class NpcShipInfoShipTemplateInfo
    {
        /// <summary>
        /// LvMax is field 1 and LvMin field 2, so the maximum comes first in the data; the setters
        /// do not check that LvMin is at most LvMax.
        /// </summary>
        private int _LvMax;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"LvMax", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LvMax
        {
            get { return _LvMax; }
            set { _LvMax = value; }
        }

        private int _LvMin;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"LvMin", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int LvMin
        {
            get { return _LvMin; }
            set { _LvMin = value; }
        }

        private int _ShipTemplateId;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"ShipTemplateId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ShipTemplateId
        {
            get { return _ShipTemplateId; }
            set { _ShipTemplateId = value; }
        }
    }
}
