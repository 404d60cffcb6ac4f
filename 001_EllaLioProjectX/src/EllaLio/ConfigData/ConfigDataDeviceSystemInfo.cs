/*
 * Holds one device configuration row that protobuf-net reads and writes through the tagged
 * properties. Each property only wraps its private field, so the class stores values and does no
 * checking or matching itself.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataDeviceSystemInfo")]
    [Serializable]
    public class ConfigDataDeviceSystemInfo
    {
        private int _ID;
        /// <summary>
        /// IsRequired makes protobuf-net write ID even when it is 0, so a row with ID 0 still
        /// carries the bytes 08 00 for tag 1.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _DeviceRatingLevel;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DeviceRatingLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int DeviceRatingLevel
        {
            get { return _DeviceRatingLevel; }
            set { _DeviceRatingLevel = value; }
        }

        private string _GpuNameMatchStr;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"GpuNameMatchStr", DataFormat = ProtoBuf.DataFormat.Default)]
        public string GpuNameMatchStr
        {
            get { return _GpuNameMatchStr; }
            set { _GpuNameMatchStr = value; }
        }
    }
}
