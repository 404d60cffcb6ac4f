/*
 * Groups an ID, two lists of element objects, a list of color strings and four string keys into
 * one protobuf-net contract with tags 1 to 8. Every list starts empty and every string starts
 * null, so a row that lacks a field yields an empty list or a null key rather than failing.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGEBrushInfo")]
    [Serializable]
    public class ConfigDataGEBrushInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private List<GEBrushInfoBrushColorElementList> _BrushColorElementList = new List<GEBrushInfoBrushColorElementList>();
        /// <summary>
        /// DataFormat.Default leaves the encoding of each element to the element's own type.
        /// Elements are written one by one under tag 2 in list order and are read back in that
        /// order.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"BrushColorElementList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<GEBrushInfoBrushColorElementList> BrushColorElementList
        {
            get { return _BrushColorElementList; }
            set { _BrushColorElementList = value; }
        }

        private string _DescStrKey;
        /// <summary>
        /// Tags 2 to 8 run alphabetically by member name. A new member needs a new, unused tag;
        /// shifting these numbers would break data that is already stored.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        /// <summary>
        /// ExtraBrushColor holds colors as plain strings, and nothing here parses or checks their
        /// format.
        /// </summary>
        private List<string> _ExtraBrushColor = new List<string>();
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ExtraBrushColor", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<string> ExtraBrushColor
        {
            get { return _ExtraBrushColor; }
            set { _ExtraBrushColor = value; }
        }

        private List<GEBrushInfoGradualLegendColorElementList> _GradualLegendColorElementList = new List<GEBrushInfoGradualLegendColorElementList>();
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"GradualLegendColorElementList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<GEBrushInfoGradualLegendColorElementList> GradualLegendColorElementList
        {
            get { return _GradualLegendColorElementList; }
            set { _GradualLegendColorElementList = value; }
        }

        /// <summary>
        /// The left and right info keys at tags 6 and 7 are independent of each other, so either
        /// may be null while the other is set.
        /// </summary>
        private string _GradualLegendLeftInfoStrKey;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"GradualLegendLeftInfoStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string GradualLegendLeftInfoStrKey
        {
            get { return _GradualLegendLeftInfoStrKey; }
            set { _GradualLegendLeftInfoStrKey = value; }
        }

        private string _GradualLegendRightInfoStrKey;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"GradualLegendRightInfoStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string GradualLegendRightInfoStrKey
        {
            get { return _GradualLegendRightInfoStrKey; }
            set { _GradualLegendRightInfoStrKey = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }
    }
}
