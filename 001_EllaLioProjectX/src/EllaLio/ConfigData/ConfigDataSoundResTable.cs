/*
 * Maps a required integer ID to a sound cue name string, serialized by protobuf-net under tags 1
 * and 2; a null CueName is not written and reads back as null.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSoundResTable")]
    [Serializable]
    public class ConfigDataSoundResTable
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _CueName;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"CueName", DataFormat = ProtoBuf.DataFormat.Default)]
        public string CueName
        {
            get { return _CueName; }
            set { _CueName = value; }
        }
    }
}
