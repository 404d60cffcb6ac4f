/*
 * Pairs a building type with a PVector3D position as a two-field protobuf-net message.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Where a guild building of a type stands in the solar system.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"GuildBuildingLocationInfo")]
    [Serializable]
    public class GuildBuildingLocationInfo
    {
        /// <summary>
        /// A plain int rather than the GuildBuildingType enum that GuildBase takes, so any int is
        /// accepted and a cast is needed to compare the two.
        /// </summary>
        private int _BuildingType;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"BuildingType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int BuildingType
        {
            get { return _BuildingType; }
            set { _BuildingType = value; }
        }

        private PVector3D _Location;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Location", DataFormat = ProtoBuf.DataFormat.Default)]
        public PVector3D Location
        {
            get { return _Location; }
            set { _Location = value; }
        }
    }
}
