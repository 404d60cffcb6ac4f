using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// A colour of the brush (an HTML colour string) and the value it starts at.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"GEBrushInfoBrushColorElementList")]
    [Serializable]
    public class GEBrushInfoBrushColorElementList
    {
        private string _BrushColorStr;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"BrushColorStr", DataFormat = ProtoBuf.DataFormat.Default)]
        public string BrushColorStr
        {
            get { return _BrushColorStr; }
            set { _BrushColorStr = value; }
        }

        private float _BrushValue;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BrushValue", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float BrushValue
        {
            get { return _BrushValue; }
            set { _BrushValue = value; }
        }
    }
}
