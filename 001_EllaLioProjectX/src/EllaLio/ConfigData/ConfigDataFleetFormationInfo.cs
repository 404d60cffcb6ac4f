/*
 * Stores an ID, a list of doubles and an integer FormationType, serialized by protobuf-net with
 * tags 1 to 3.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"ConfigDataFleetFormationInfo")]
    [Serializable]
    public class ConfigDataFleetFormationInfo
    {
        private int _ID;
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ID", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// The list starts empty, so a row without parameters yields an empty list. Each double is
        /// written FixedSize as eight bytes with its own tag, since packing is not enabled. Nothing
        /// here fixes how many parameters a given FormationType expects.
        /// </summary>
        private List<double> _FormationParams = new List<double>();
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"FormationParams", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public List<double> FormationParams
        {
            get { return _FormationParams; }
            set { _FormationParams = value; }
        }

        private int _FormationType;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"FormationType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FormationType
        {
            get { return _FormationType; }
            set { _FormationType = value; }
        }
    }
}
