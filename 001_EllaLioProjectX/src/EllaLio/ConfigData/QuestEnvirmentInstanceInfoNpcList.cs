/*
 * Describes one NPC entry of a quest environment as a protobuf-net contract: its list index, the
 * solar system and space station it sits in, and the NPC id, under tags 1 to 4. The properties
 * only wrap their backing fields, so no check ties the station to the solar system.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// An NPC of the quest environment under its index, with where it is.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute(Name = @"QuestEnvirmentInstanceInfoNpcList")]
    [Serializable]
    public class QuestEnvirmentInstanceInfoNpcList
    {
        private int _index;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"index", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        private int _SolarSystemId;
        /// <summary>
        /// TwosComplement stores the id as a plain varint, and an id absent from the data reads
        /// back as 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"SolarSystemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SolarSystemId
        {
            get { return _SolarSystemId; }
            set { _SolarSystemId = value; }
        }

        private int _SpaceStationId;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"SpaceStationId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SpaceStationId
        {
            get { return _SpaceStationId; }
            set { _SpaceStationId = value; }
        }

        private int _NpcId;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"NpcId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int NpcId
        {
            get { return _NpcId; }
            set { _NpcId = value; }
        }
    }
}
