/*
 * Holds an ID, one string, four integers and a bool under protobuf-net tags 1 to 7. Each property
 * reads and writes its own backing field, and nothing ties the values together.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGESolarSystemTemplateInfo")]
    [Serializable]
    public class ConfigDataGESolarSystemTemplateInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// AmbientColor is kept as an unparsed string. UseAmbientColor at tag 7 is a separate flag,
        /// and nothing in this class makes either depend on the other.
        /// </summary>
        private string _AmbientColor;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"AmbientColor", DataFormat = ProtoBuf.DataFormat.Default)]
        public string AmbientColor
        {
            get { return _AmbientColor; }
            set { _AmbientColor = value; }
        }

        private int _AmbientIntensity;
        /// <summary>
        /// AmbientIntensity is stored as an integer varint, not as a float. A value of 0 is omitted
        /// on write and reads back as 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"AmbientIntensity", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int AmbientIntensity
        {
            get { return _AmbientIntensity; }
            set { _AmbientIntensity = value; }
        }

        private int _ReflectionProbe;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"ReflectionProbe", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ReflectionProbe
        {
            get { return _ReflectionProbe; }
            set { _ReflectionProbe = value; }
        }

        private int _SkyBoxCubmapResID;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"SkyBoxCubmapResID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SkyBoxCubmapResID
        {
            get { return _SkyBoxCubmapResID; }
            set { _SkyBoxCubmapResID = value; }
        }

        private int _SkyBoxResID;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"SkyBoxResID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SkyBoxResID
        {
            get { return _SkyBoxResID; }
            set { _SkyBoxResID = value; }
        }

        private bool _UseAmbientColor;
        /// <summary>
        /// False is the default, so a false flag is never written. Data without tag 7 therefore
        /// reads back with UseAmbientColor false.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"UseAmbientColor", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool UseAmbientColor
        {
            get { return _UseAmbientColor; }
            set { _UseAmbientColor = value; }
        }
    }
}
