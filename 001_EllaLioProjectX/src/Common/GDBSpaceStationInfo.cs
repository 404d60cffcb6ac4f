/*
 * Describes one space station as a protobuf-net message: faction and grand faction, a description
 * localization key and flag, a double-precision position, a Y rotation, a model resource and the
 * NPCs it hosts. NpcList nests GDBSpaceStationNpcTalkerInfo messages, so a station and all its
 * talkers are read and written in one pass. Properties are plain field wrappers, so tags 1 to 12
 * fix the shape of the message, and changing a tag breaks reading data written with the old one.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GDBSpaceStationInfo")]
    [Serializable]
    public class GDBSpaceStationInfo
    {
        /// <summary>
        /// Stored apart from the IsDescNeedLocalization flag under tag 5; nothing here links the
        /// two, so setting one leaves the other unchanged.
        /// </summary>
        private string _DescLocalizationKey;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"DescLocalizationKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string DescLocalizationKey
        {
            get { return _DescLocalizationKey; }
            set { _DescLocalizationKey = value; }
        }

        private int _FactionId;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"FactionId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int FactionId
        {
            get { return _FactionId; }
            set { _FactionId = value; }
        }

        private GrandFaction _GrandFaction;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"GrandFaction", DataFormat = ProtoBuf.DataFormat.Default)]
        public GrandFaction GrandFaction
        {
            get { return _GrandFaction; }
            set { _GrandFaction = value; }
        }

        private int _Id;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private bool _IsDescNeedLocalization;
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"IsDescNeedLocalization", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsDescNeedLocalization
        {
            get { return _IsDescNeedLocalization; }
            set { _IsDescNeedLocalization = value; }
        }

        /// <summary>
        /// Station positions are doubles of eight fixed bytes each and include a Y axis, unlike the
        /// float X/Z pair of a solar system summary.
        /// </summary>
        private double _LocationX;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"LocationX", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double LocationX
        {
            get { return _LocationX; }
            set { _LocationX = value; }
        }

        private double _LocationY;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"LocationY", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double LocationY
        {
            get { return _LocationY; }
            set { _LocationY = value; }
        }

        private double _LocationZ;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"LocationZ", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public double LocationZ
        {
            get { return _LocationZ; }
            set { _LocationZ = value; }
        }

        /// <summary>
        /// Empty from construction, so a station with no NPCs reads back with an empty list, not
        /// null; each entry is a nested message under tag 9.
        /// </summary>
        private List<EllaLio.ProjectX.Common.GDBSpaceStationNpcTalkerInfo> _NpcList = new List<EllaLio.ProjectX.Common.GDBSpaceStationNpcTalkerInfo>();
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"NpcList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<EllaLio.ProjectX.Common.GDBSpaceStationNpcTalkerInfo> NpcList
        {
            get { return _NpcList; }
            set { _NpcList = value; }
        }

        private int _ResId;
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"ResId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int ResId
        {
            get { return _ResId; }
            set { _ResId = value; }
        }

        /// <summary>
        /// Unsigned and written as a varint, so smaller values take fewer bytes; it cannot hold a
        /// negative value.
        /// </summary>
        private uint _RotationY;
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"RotationY", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint RotationY
        {
            get { return _RotationY; }
            set { _RotationY = value; }
        }

        private int _WithPlanetId;
        /// <summary>
        /// The planet-like building the station belongs to (its portal station), 0 for none.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"WithPlanetId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int WithPlanetId
        {
            get { return _WithPlanetId; }
            set { _WithPlanetId = value; }
        }
    }
}
