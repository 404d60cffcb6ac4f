/*
 * Holds a gradient stop as a colour string and a float ratio, two optional protobuf-net fields.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// A stop of the brush legend's gradient: its colour and its place (0 to 1).
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"GEBrushInfoGradualLegendColorElementList")]
    [Serializable]
    public class GEBrushInfoGradualLegendColorElementList
    {
        /// <summary>
        /// Length-delimited in field 1; stays null when absent from the data.
        /// </summary>
        private string _GradualColor;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"GradualColor", DataFormat = ProtoBuf.DataFormat.Default)]
        public string GradualColor
        {
            get { return _GradualColor; }
            set { _GradualColor = value; }
        }

        /// <summary>
        /// Four fixed bytes in field 2; the setter takes any float, so no range is enforced in this
        /// class.
        /// </summary>
        private float _GradualRatio;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"GradualRatio", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float GradualRatio
        {
            get { return _GradualRatio; }
            set { _GradualRatio = value; }
        }
    }
}
