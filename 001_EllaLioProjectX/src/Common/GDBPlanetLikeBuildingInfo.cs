/*
 * A planet-like building in a solar system, held in GDBSolarSystemInfo.PlanetLikeBuildings. It
 * carries an art resource id, id, name with a localization flag and key, radius, location, and the
 * station that ships jump through. Its location fields sit at tags 7 to 9, after Name and Radius,
 * whereas GDBMoonInfo puts its location at tags 5 to 7. The two contracts share field names but
 * not tag numbers, so data written as one does not read correctly as the other.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GDBPlanetLikeBuildingInfo")]
    [Serializable]
    public class GDBPlanetLikeBuildingInfo
    {
        private int _ArtResourcesId;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"ArtResourcesId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ArtResourcesId
        {
            get { return _ArtResourcesId; }
            set { _ArtResourcesId = value; }
        }

        private int _Id;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// The flag and the key are separate fields, and nothing here enforces a link between them.
        /// </summary>
        private bool _IsNeedLocalization;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"IsNeedLocalization", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsNeedLocalization
        {
            get { return _IsNeedLocalization; }
            set { _IsNeedLocalization = value; }
        }

        private string _LocalizationKey;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"LocalizationKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string LocalizationKey
        {
            get { return _LocalizationKey; }
            set { _LocalizationKey = value; }
        }

        private string _Name;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"Name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Radius is a float, written as four fixed bytes.
        /// </summary>
        private float _Radius;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"Radius", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float Radius
        {
            get { return _Radius; }
            set { _Radius = value; }
        }

        /// <summary>
        /// The coordinates are doubles, each written as a fixed eight-byte value.
        /// </summary>
        private double _LocationX;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"LocationX", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double LocationX
        {
            get { return _LocationX; }
            set { _LocationX = value; }
        }

        private double _LocationY;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"LocationY", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double LocationY
        {
            get { return _LocationY; }
            set { _LocationY = value; }
        }

        private double _LocationZ;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"LocationZ", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double LocationZ
        {
            get { return _LocationZ; }
            set { _LocationZ = value; }
        }

        /// <summary>
        /// This field has no initializer, unlike the list members of the other contracts. It stays
        /// null until it is set or read from data, so code that uses the portal station's location
        /// must check it first.
        /// </summary>
        private GDBSpaceStationInfo _PortalStation;
        /// <summary>
        /// The station through which ships jump to the building; its location gives the jump
        /// direction.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"PortalStation", DataFormat = ProtoBuf.DataFormat.Default)]
        public GDBSpaceStationInfo PortalStation
        {
            get { return _PortalStation; }
            set { _PortalStation = value; }
        }
    }
}
