/*
 * One planet in the galaxy data, held in GDBSolarSystemInfo.Planets. It carries an art resource
 * id, id, type and location; orbit values (eccentricity, orbit radius, orbital period); physical
 * values (escape velocity, gravity, mass, radius, temperature); and its moons as nested
 * GDBMoonInfo messages. Tags 1 to 15 follow the ordinal order of the property names, so
 * OrbitRadius (11) comes before OrbitalPeriod (12) because upper-case R sorts before lower-case a.
 * A new member should take 16 rather than a place in that order, or older data would load into the
 * wrong property.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GDBPlanetInfo")]
    [Serializable]
    public class GDBPlanetInfo
    {
        private int _ArtResourcesId;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"ArtResourcesId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ArtResourcesId
        {
            get { return _ArtResourcesId; }
            set { _ArtResourcesId = value; }
        }

        /// <summary>
        /// Eccentricity is an int varint, unlike the float and double values beside it, so it holds
        /// whole numbers only.
        /// </summary>
        private int _Eccentricity;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Eccentricity", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Eccentricity
        {
            get { return _Eccentricity; }
            set { _Eccentricity = value; }
        }

        /// <summary>
        /// Escape velocity and gravity are floats stored as fixed four-byte values.
        /// </summary>
        private float _EscapeVelocity;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"EscapeVelocity", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float EscapeVelocity
        {
            get { return _EscapeVelocity; }
            set { _EscapeVelocity = value; }
        }

        private float _Gravity;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"Gravity", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float Gravity
        {
            get { return _Gravity; }
            set { _Gravity = value; }
        }

        private int _Id;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private double _LocationX;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"LocationX", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double LocationX
        {
            get { return _LocationX; }
            set { _LocationX = value; }
        }

        private double _LocationY;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"LocationY", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double LocationY
        {
            get { return _LocationY; }
            set { _LocationY = value; }
        }

        private double _LocationZ;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"LocationZ", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double LocationZ
        {
            get { return _LocationZ; }
            set { _LocationZ = value; }
        }

        // In kilograms (the planet menu shows 5.972E+24 for the Earth), past any integer's range.
        private double _Mass;
        /// <summary>
        /// FixedSize writes all eight bytes of the double, so a value of that size round-trips
        /// exactly as stored.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"Mass", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double Mass
        {
            get { return _Mass; }
            set { _Mass = value; }
        }

        /// <summary>
        /// Starts as an empty list, so moons can be added to a new planet with Add without first
        /// creating the list.
        /// </summary>
        private List<EllaLio.ProjectX.Common.GDBMoonInfo> _Moons = new List<EllaLio.ProjectX.Common.GDBMoonInfo>();
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"Moons", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<EllaLio.ProjectX.Common.GDBMoonInfo> Moons
        {
            get { return _Moons; }
            set { _Moons = value; }
        }

        private double _OrbitRadius;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"OrbitRadius", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double OrbitRadius
        {
            get { return _OrbitRadius; }
            set { _OrbitRadius = value; }
        }

        private double _OrbitalPeriod;
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"OrbitalPeriod", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double OrbitalPeriod
        {
            get { return _OrbitalPeriod; }
            set { _OrbitalPeriod = value; }
        }

        /// <summary>
        /// Radius here is a double, while GDBMoonInfo.Radius and GDBPlanetLikeBuildingInfo.Radius
        /// are floats.
        /// </summary>
        private double _Radius;
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"Radius", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double Radius
        {
            get { return _Radius; }
            set { _Radius = value; }
        }

        /// <summary>
        /// Temperature is a signed int; as a TwosComplement varint, any value below zero takes ten
        /// bytes.
        /// </summary>
        private int _Temperature;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"Temperature", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Temperature
        {
            get { return _Temperature; }
            set { _Temperature = value; }
        }

        /// <summary>
        /// Type is a bare int rather than an enum, so whatever int the data holds is read back
        /// unchanged.
        /// </summary>
        private int _Type;
        [ProtoBuf.ProtoMemberAttribute(15, Name = @"Type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
    }
}
