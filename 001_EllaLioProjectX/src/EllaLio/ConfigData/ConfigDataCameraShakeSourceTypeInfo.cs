/*
 * Defines a protobuf-net record with a required int ID and a list of
 * CameraShakeSourceTypeInfoParams objects, both plain pass-throughs.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataCameraShakeSourceTypeInfo")]
    [Serializable]
    public class ConfigDataCameraShakeSourceTypeInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Starts empty. Each item is a nested message under tag 2, kept in the order it was
        /// written.
        /// </summary>
        private List<CameraShakeSourceTypeInfoParams> _Params = new List<CameraShakeSourceTypeInfoParams>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Params", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<CameraShakeSourceTypeInfoParams> Params
        {
            get { return _Params; }
            set { _Params = value; }
        }
    }
}
