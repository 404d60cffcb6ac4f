/*
 * Keeps a minimum and a maximum orbit space as two float fields for protobuf-net.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// The orbit spacing a planet type is drawn with on the star map.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"GEPlanetDataInfoDisplayOnStarMapOrbitSpace")]
    [Serializable]
    public class GEPlanetDataInfoDisplayOnStarMapOrbitSpace
    {
        /// <summary>
        /// Each float is four fixed bytes; the setters store values as given, so the pair keeps
        /// whatever order the data has.
        /// </summary>
        private float _MinOrbitSpace;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"MinOrbitSpace", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float MinOrbitSpace
        {
            get { return _MinOrbitSpace; }
            set { _MinOrbitSpace = value; }
        }

        /// <summary>
        /// Field 2; when absent from the data it reads as 0.
        /// </summary>
        private float _MaxOrbitSpace;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"MaxOrbitSpace", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float MaxOrbitSpace
        {
            get { return _MaxOrbitSpace; }
            set { _MaxOrbitSpace = value; }
        }
    }
}
