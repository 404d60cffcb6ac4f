/*
 * Holds only the id of the solar system a wormhole gate leads to, as a single protobuf-net field
 * under tag 1; a value of 0 may be left off the wire and still reads back as 0.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GDBWormholeGateInfo")]
    [Serializable]
    public class GDBWormholeGateInfo
    {
        private int _DestSolarSystemId;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"DestSolarSystemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DestSolarSystemId
        {
            get { return _DestSolarSystemId; }
            set { _DestSolarSystemId = value; }
        }
    }
}
