/*
 * Pairs an ID with a single-precision LaunchCostFuel, both read and written through protobuf-net
 * under tags 1 and 2.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataFlagShipEquipRelativeInfo")]
    [Serializable]
    public class ConfigDataFlagShipEquipRelativeInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private float _LaunchCostFuel;
        /// <summary>
        /// FixedSize stores the float as four raw bytes rather than a varint, so any value,
        /// fractions included, round-trips exactly.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"LaunchCostFuel", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float LaunchCostFuel
        {
            get { return _LaunchCostFuel; }
            set { _LaunchCostFuel = value; }
        }
    }
}
