/*
 * Holds an ID, an AmmoId and a float LaunchCostFuel for protobuf-net under tags 1 to 3. It has the
 * same shape as the equip-relative row, with AmmoId inserted between its two members.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataFlagShipWeaponRelativeInfo")]
    [Serializable]
    public class ConfigDataFlagShipWeaponRelativeInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _AmmoId;
        /// <summary>
        /// AmmoId takes tag 2, so LaunchCostFuel sits at tag 3 here, unlike the equip-relative type
        /// where it is tag 2. The two types therefore do not share a wire layout.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"AmmoId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int AmmoId
        {
            get { return _AmmoId; }
            set { _AmmoId = value; }
        }

        private float _LaunchCostFuel;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"LaunchCostFuel", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float LaunchCostFuel
        {
            get { return _LaunchCostFuel; }
            set { _LaunchCostFuel = value; }
        }
    }
}
