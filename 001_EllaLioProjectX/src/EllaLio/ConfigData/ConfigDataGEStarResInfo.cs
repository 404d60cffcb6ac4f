/*
 * Pairs an ID with the integer StarLensFlareResID under protobuf-net tags 1 and 2.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataGEStarResInfo")]
    [Serializable]
    public class ConfigDataGEStarResInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Only ID is required. A StarLensFlareResID of 0 is not written and reads back as 0, so a
        /// stored 0 cannot be told apart from an absent value.
        /// </summary>
        private int _StarLensFlareResID;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"StarLensFlareResID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int StarLensFlareResID
        {
            get { return _StarLensFlareResID; }
            set { _StarLensFlareResID = value; }
        }
    }
}
