/*
 * Holds one entry of an NPC last-name pool for protobuf-net: an ID, a flag, a faction enum and a
 * string key for the name.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataNpcLastNamePool")]
    [Serializable]
    public class ConfigDataNpcLastNamePool
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Unlike the first-name pool, this row has no Gender field, so GrandFaction takes tag 3
        /// and NameStrKey tag 4; data written for one type cannot be read as the other without
        /// values landing in the wrong fields.
        /// </summary>
        private bool _CanBePlayerName;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"CanBePlayerName", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool CanBePlayerName
        {
            get { return _CanBePlayerName; }
            set { _CanBePlayerName = value; }
        }

        private GrandFaction _GrandFaction;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"GrandFaction", DataFormat = ProtoBuf.DataFormat.Default)]
        public GrandFaction GrandFaction
        {
            get { return _GrandFaction; }
            set { _GrandFaction = value; }
        }

        private string _NameStrKey;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"NameStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string NameStrKey
        {
            get { return _NameStrKey; }
            set { _NameStrKey = value; }
        }
    }
}
