/*
 * Describes the galaxy map as a whole: where a color block template is placed (X and Z location,
 * rotation, scale, template id), the links between solar systems, and the starfields. Each public
 * property wraps a private field tagged for protobuf-net. The tag numbers 1 to 7 define the wire
 * layout, not the order of declaration, so changing a number makes data written earlier load into
 * the wrong property. Links and starfields are written as repeated embedded messages.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GDBGalaxyInfo")]
    [Serializable]
    public class GDBGalaxyInfo
    {
        /// <summary>
        /// The ints use TwosComplement, a plain varint: values from 0 to 127 take one byte, and any
        /// negative value takes ten.
        /// </summary>
        private int _ColorBlockLocationX;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"ColorBlockLocationX", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ColorBlockLocationX
        {
            get { return _ColorBlockLocationX; }
            set { _ColorBlockLocationX = value; }
        }

        private int _ColorBlockLocationZ;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ColorBlockLocationZ", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ColorBlockLocationZ
        {
            get { return _ColorBlockLocationZ; }
            set { _ColorBlockLocationZ = value; }
        }

        private int _ColorBlockRotation;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"ColorBlockRotation", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ColorBlockRotation
        {
            get { return _ColorBlockRotation; }
            set { _ColorBlockRotation = value; }
        }

        /// <summary>
        /// Scale is a float with FixedSize, so it always takes four bytes, unlike the varint ints
        /// around it.
        /// </summary>
        private float _ColorBlockScale;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ColorBlockScale", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float ColorBlockScale
        {
            get { return _ColorBlockScale; }
            set { _ColorBlockScale = value; }
        }

        private int _ColorBlockTemplateId;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"ColorBlockTemplateId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ColorBlockTemplateId
        {
            get { return _ColorBlockTemplateId; }
            set { _ColorBlockTemplateId = value; }
        }

        /// <summary>
        /// Both lists start empty, so code can enumerate a new instance without a null check;
        /// assigning null through a setter removes that guarantee.
        /// </summary>
        private List<EllaLio.ProjectX.Common.GDBLinkInfo> _LinkList = new List<EllaLio.ProjectX.Common.GDBLinkInfo>();
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"LinkList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<EllaLio.ProjectX.Common.GDBLinkInfo> LinkList
        {
            get { return _LinkList; }
            set { _LinkList = value; }
        }

        private List<EllaLio.ProjectX.Common.GDBStarfieldsSimpleInfo> _Starfields = new List<EllaLio.ProjectX.Common.GDBStarfieldsSimpleInfo>();
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"Starfields", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<EllaLio.ProjectX.Common.GDBStarfieldsSimpleInfo> Starfields
        {
            get { return _Starfields; }
            set { _Starfields = value; }
        }
    }
}
