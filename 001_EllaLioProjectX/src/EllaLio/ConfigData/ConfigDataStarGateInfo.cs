/*
 * Holds a row ID, an integer ArroundDistance and an ArtResource string under protobuf-net tags 1
 * to 3. Only the ID is required, so the other two are omitted while they hold 0 or null.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataStarGateInfo")]
    [Serializable]
    public class ConfigDataStarGateInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _ArroundDistance;
        /// <summary>
        /// ArroundDistance is an int varint, so a negative value is accepted and takes ten bytes on
        /// the wire.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ArroundDistance", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ArroundDistance
        {
            get { return _ArroundDistance; }
            set { _ArroundDistance = value; }
        }

        private string _ArtResource;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"ArtResource", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ArtResource
        {
            get { return _ArtResource; }
            set { _ArtResource = value; }
        }
    }
}
