/*
 * Holds an id, a level and a weight as three optional integer fields for protobuf-net.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"IdLevelWeightItem")]
    [Serializable]
    public class IdLevelWeightItem
    {
        private int _Id;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private int _Level;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        /// <summary>
        /// The setter takes any int, including 0 or a negative number; absent from the data, it
        /// reads as 0.
        /// </summary>
        private int _Weight;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Weight", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Weight
        {
            get { return _Weight; }
            set { _Weight = value; }
        }
    }
}
