/*
 * Lists one ship ability level's stats as a protobuf-net contract: a required integer ID plus six
 * integer values for Attack, Collect, Defence, Energy, Range and Speed under tags 2 to 7. Each
 * stat is a private field behind a get/set property, with no link between the stats inside this
 * class.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataShipAbilityLevelInfo")]
    [Serializable]
    public class ConfigDataShipAbilityLevelInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Each stat is a TwosComplement varint. A stat of 0 is skipped when saving and reads back
        /// as 0, small positive values take one or two bytes, and a negative value takes ten. No
        /// range check is done here.
        /// </summary>
        private int _Attack;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"Attack", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Attack
        {
            get { return _Attack; }
            set { _Attack = value; }
        }

        private int _Collect;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"Collect", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Collect
        {
            get { return _Collect; }
            set { _Collect = value; }
        }

        private int _Defence;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"Defence", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Defence
        {
            get { return _Defence; }
            set { _Defence = value; }
        }

        private int _Energy;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"Energy", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Energy
        {
            get { return _Energy; }
            set { _Energy = value; }
        }

        private int _Range;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"Range", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Range
        {
            get { return _Range; }
            set { _Range = value; }
        }

        private int _Speed;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"Speed", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Speed
        {
            get { return _Speed; }
            set { _Speed = value; }
        }
    }
}
