/*
 * Stores a minimum and a maximum orbit radius as two double fields for protobuf-net, each written
 * as eight fixed bytes.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// The orbit radius band a dynamic scene is placed in.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"DynamicSceneLocationInfoOrbitRadiusRange")]
    [Serializable]
    public class DynamicSceneLocationInfoOrbitRadiusRange
    {
        /// <summary>
        /// The setters store values as given, so the two bounds keep whatever order the data has.
        /// </summary>
        private double _MinOrbitRadius;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"MinOrbitRadius", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double MinOrbitRadius
        {
            get { return _MinOrbitRadius; }
            set { _MinOrbitRadius = value; }
        }

        /// <summary>
        /// FixedSize on a double means a 64-bit field, so the value round-trips without loss.
        /// </summary>
        private double _MaxOrbitRadius;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"MaxOrbitRadius", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double MaxOrbitRadius
        {
            get { return _MaxOrbitRadius; }
            set { _MaxOrbitRadius = value; }
        }
    }
}
