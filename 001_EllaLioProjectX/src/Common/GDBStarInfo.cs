/*
 * Holds the physical data of one star for protobuf-net: age and radius as doubles, brightness,
 * spectrum and temperature as ints, an art resource id and its own id. Each property wraps a field
 * with no checks, so any value, including zero or a negative, is stored and sent as given.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GDBStarInfo")]
    [Serializable]
    public class GDBStarInfo
    {
        /// <summary>
        /// Age and Radius use FixedSize, so each takes eight bytes on the wire regardless of its
        /// size.
        /// </summary>
        private double _Age;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"Age", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double Age
        {
            get { return _Age; }
            set { _Age = value; }
        }

        private int _ArtResourcesId;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ArtResourcesId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ArtResourcesId
        {
            get { return _ArtResourcesId; }
            set { _ArtResourcesId = value; }
        }

        /// <summary>
        /// Brightness, Spectrum and Temperature are whole numbers written as varints, so no
        /// fractional part can be kept.
        /// </summary>
        private int _Brightness;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Brightness", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Brightness
        {
            get { return _Brightness; }
            set { _Brightness = value; }
        }

        private int _Id;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private double _Radius;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"Radius", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double Radius
        {
            get { return _Radius; }
            set { _Radius = value; }
        }

        private int _Spectrum;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"Spectrum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Spectrum
        {
            get { return _Spectrum; }
            set { _Spectrum = value; }
        }

        private int _Temperature;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"Temperature", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Temperature
        {
            get { return _Temperature; }
            set { _Temperature = value; }
        }
    }
}
