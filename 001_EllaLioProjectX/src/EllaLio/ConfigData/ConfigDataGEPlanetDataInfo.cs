/*
 * Combines an ID, a list of orbit-space elements, a float scale and a name key into a protobuf-net
 * contract with tags 1 to 4.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGEPlanetDataInfo")]
    [Serializable]
    public class ConfigDataGEPlanetDataInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// The list is created empty at construction and appended to during deserialization.
        /// Elements keep their stored order under tag 2, and each element's encoding comes from its
        /// own type.
        /// </summary>
        private List<GEPlanetDataInfoDisplayOnStarMapOrbitSpace> _DisplayOnStarMapOrbitSpace = new List<GEPlanetDataInfoDisplayOnStarMapOrbitSpace>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DisplayOnStarMapOrbitSpace", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<GEPlanetDataInfoDisplayOnStarMapOrbitSpace> DisplayOnStarMapOrbitSpace
        {
            get { return _DisplayOnStarMapOrbitSpace; }
            set { _DisplayOnStarMapOrbitSpace = value; }
        }

        private float _DisplayOnStarMapScale;
        /// <summary>
        /// FixedSize writes the float as four bytes. A scale of 0 is the default, so it is not
        /// written and comes back as 0, and nothing here replaces it with another value.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"DisplayOnStarMapScale", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float DisplayOnStarMapScale
        {
            get { return _DisplayOnStarMapScale; }
            set { _DisplayOnStarMapScale = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }
    }
}
