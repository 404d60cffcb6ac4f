/*
 * Maps a quest-level row ID to an integer Level, both carried as protobuf-net varints. Tag 1 is
 * written even when ID is 0, while a Level of 0 is left out and reads back as 0.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataQuestLevelInfo")]
    [Serializable]
    public class ConfigDataQuestLevelInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _Level;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }
    }
}
