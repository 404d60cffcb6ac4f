/*
 * Pairs a required ID with one integer initial quest-pool count, stored through protobuf-net under
 * tags 1 and 2.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSolarSystemPoolCountInitInfo")]
    [Serializable]
    public class ConfigDataSolarSystemPoolCountInitInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _QuestPoolCountInitValue;
        /// <summary>
        /// Not required, so an initial value of 0 is left out when written and reads back as 0.
        /// Negative values are kept, but each one costs ten varint bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"QuestPoolCountInitValue", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int QuestPoolCountInitValue
        {
            get { return _QuestPoolCountInitValue; }
            set { _QuestPoolCountInitValue = value; }
        }
    }
}
