/*
 * Holds a row ID and an integer SceneId for protobuf-net, with the ID under required tag 1 and
 * SceneId under optional tag 2.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSpaceSignalInfo")]
    [Serializable]
    public class ConfigDataSpaceSignalInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _SceneId;
        /// <summary>
        /// SceneId is not required, so a value of 0 is left out when written and reads back as the
        /// field's default of 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"SceneId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SceneId
        {
            get { return _SceneId; }
            set { _SceneId = value; }
        }
    }
}
