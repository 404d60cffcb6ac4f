/*
 * Holds one row of NPC captain ship component data for protobuf-net, keyed by ID, with two lists
 * of ShipCompListConfInfo entries under tags 2 and 3.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcCaptainShipCompInfo")]
    [Serializable]
    public class ConfigDataNpcCaptainShipCompInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Both lists start as empty instances, so a row with no entries reads back with an empty
        /// list rather than null; protobuf-net adds decoded items to the existing list, and only
        /// assigning null through the setter leaves it null.
        /// </summary>
        private List<ShipCompListConfInfo> _ShipCompList4Repaire = new List<ShipCompListConfInfo>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ShipCompList4Repaire", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ShipCompListConfInfo> ShipCompList4Repaire
        {
            get { return _ShipCompList4Repaire; }
            set { _ShipCompList4Repaire = value; }
        }

        private List<ShipCompListConfInfo> _ShipCompList4Unlock = new List<ShipCompListConfInfo>();
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"ShipCompList4Unlock", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<ShipCompListConfInfo> ShipCompList4Unlock
        {
            get { return _ShipCompList4Unlock; }
            set { _ShipCompList4Unlock = value; }
        }
    }
}
