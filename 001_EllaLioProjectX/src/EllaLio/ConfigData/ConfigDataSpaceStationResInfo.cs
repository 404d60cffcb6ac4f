/*
 * Holds one row of values keyed by ID: an integer ArroundDistance, a float EnterStationDistance
 * and five string fields, each bound to a fixed protobuf-net tag from 1 to 8. Only the ID is
 * required. Every other member is left out of the output while it holds its default (0 or null),
 * and it reads back as that default. Tags, not names, identify fields on the wire, so renumbering
 * a member breaks data already written.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataSpaceStationResInfo")]
    [Serializable]
    public class ConfigDataSpaceStationResInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _ArroundDistance;
        /// <summary>
        /// TwosComplement writes a plain varint: a value of 300 takes two bytes, while any negative
        /// value takes ten because it is sign-extended to 64 bits.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"ArroundDistance", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ArroundDistance
        {
            get { return _ArroundDistance; }
            set { _ArroundDistance = value; }
        }

        /// <summary>
        /// A null string is not written and reads back as null, so code reading the string fields
        /// here should expect null.
        /// </summary>
        private string _ArtResource;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"ArtResource", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ArtResource
        {
            get { return _ArtResource; }
            set { _ArtResource = value; }
        }

        private string _DescStrKey;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"DescStrKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescStrKey
        {
            get { return _DescStrKey; }
            set { _DescStrKey = value; }
        }

        private float _EnterStationDistance;
        /// <summary>
        /// FixedSize stores the float as four raw IEEE 754 bytes, so the value round-trips exactly
        /// whatever its size.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"EnterStationDistance", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float EnterStationDistance
        {
            get { return _EnterStationDistance; }
            set { _EnterStationDistance = value; }
        }

        private string _LobbyArtResName;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"LobbyArtResName", DataFormat = ProtoBuf.DataFormat.Default)]
        public string LobbyArtResName
        {
            get { return _LobbyArtResName; }
            set { _LobbyArtResName = value; }
        }

        private string _ShipHangarArtResName;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"ShipHangarArtResName", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ShipHangarArtResName
        {
            get { return _ShipHangarArtResName; }
            set { _ShipHangarArtResName = value; }
        }

        private string _ProduceArtResPath;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"ProduceArtResPath", DataFormat = ProtoBuf.DataFormat.Default)]
        public string ProduceArtResPath
        {
            get { return _ProduceArtResPath; }
            set { _ProduceArtResPath = value; }
        }
    }
}
