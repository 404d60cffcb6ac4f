/*
 * A protobuf-net row holding per-device settings: a required ID, a device model string and two
 * bools for horizontal and vertical margin fixes.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataDeviceSetting")]
    [Serializable]
    public class ConfigDataDeviceSetting
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _DeviceModel;
        /// <summary>
        /// Null when tag 2 is absent. Nothing here changes case or whitespace, so the string is
        /// exactly as stored.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"DeviceModel", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DeviceModel
        {
            get { return _DeviceModel; }
            set { _DeviceModel = value; }
        }

        private bool _MarginFixHorizontal;
        /// <summary>
        /// The two flags are independent, and each defaults to false when its tag is missing.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"MarginFixHorizontal", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool MarginFixHorizontal
        {
            get { return _MarginFixHorizontal; }
            set { _MarginFixHorizontal = value; }
        }

        private bool _MarginFixVertical;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"MarginFixVertical", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool MarginFixVertical
        {
            get { return _MarginFixVertical; }
            set { _MarginFixVertical = value; }
        }
    }
}
