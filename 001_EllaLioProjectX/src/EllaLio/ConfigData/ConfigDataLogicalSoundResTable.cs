/*
 * One row of the logical sound table as a protobuf-net contract, pairing an ID with a cue name and
 * a loop flag behind plain properties.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataLogicalSoundResTable")]
    [Serializable]
    public class ConfigDataLogicalSoundResTable
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _CueName;
        /// <summary>
        /// Length-delimited string. A null cue name is not written and stays null after loading.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"CueName", DataFormat = ProtoBuf.DataFormat.Default)]
        public string CueName
        {
            get { return _CueName; }
            set { _CueName = value; }
        }

        private bool _IsAudioLoop;
        /// <summary>
        /// Written as varint 0 or 1. False is the default, so a row without this field loads as not
        /// looping.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"IsAudioLoop", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsAudioLoop
        {
            get { return _IsAudioLoop; }
            set { _IsAudioLoop = value; }
        }
    }
}
