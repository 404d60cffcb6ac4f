/*
 * The full record of one solar system in the galaxy data, and the root of its nesting. It holds
 * the star, the asteroid belt and the editor channel settings; the planets with their moons; the
 * planet-like buildings with their portal stations; and the space stations, star gates, wormhole
 * gates and guild building locations. It also holds the galaxy-map position, name, localization,
 * id, template id and type. Tags 1 to 17 follow the ordinal order of the property names.
 * Protobuf-net matches data to properties only by these numbers, so no number may change or be
 * reused once data exists.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [ProtoBuf.ProtoContractAttribute(Name = @"GDBSolarSystemInfo")]
    [Serializable]
    public class GDBSolarSystemInfo
    {
        /// <summary>
        /// AsteroidBeltInfo, EditorChannelInfo and Star have no initializer and stay null until set
        /// or read from data, unlike the lists below, which start empty.
        /// </summary>
        private EllaLio.ProjectX.Common.GDBAsteroidBeltInfo _AsteroidBeltInfo;
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"AsteroidBeltInfo", DataFormat = ProtoBuf.DataFormat.Default)]
        public EllaLio.ProjectX.Common.GDBAsteroidBeltInfo AsteroidBeltInfo
        {
            get { return _AsteroidBeltInfo; }
            set { _AsteroidBeltInfo = value; }
        }

        private EllaLio.ProjectX.Common.GDBSolarSystemEditorChannelInfo _EditorChannelInfo;
        [ProtoBuf.ProtoMemberAttribute(2, Name = @"EditorChannelInfo", DataFormat = ProtoBuf.DataFormat.Default)]
        public EllaLio.ProjectX.Common.GDBSolarSystemEditorChannelInfo EditorChannelInfo
        {
            get { return _EditorChannelInfo; }
            set { _EditorChannelInfo = value; }
        }

        /// <summary>
        /// The galaxy-map position has only X and Z, as floats with about seven significant digits,
        /// while planets, moons and buildings use doubles on all three axes.
        /// </summary>
        private float _GLocationX;
        [ProtoBuf.ProtoMemberAttribute(3, Name = @"GLocationX", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float GLocationX
        {
            get { return _GLocationX; }
            set { _GLocationX = value; }
        }

        private float _GLocationZ;
        [ProtoBuf.ProtoMemberAttribute(4, Name = @"GLocationZ", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float GLocationZ
        {
            get { return _GLocationZ; }
            set { _GLocationZ = value; }
        }

        /// <summary>
        /// Starts empty, like every list here, so entries can be added to a new instance right
        /// away.
        /// </summary>
        private List<GuildBuildingLocationInfo> _GuildBuildingLocationList = new List<GuildBuildingLocationInfo>();
        [ProtoBuf.ProtoMemberAttribute(5, Name = @"GuildBuildingLocationList", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<GuildBuildingLocationInfo> GuildBuildingLocationList
        {
            get { return _GuildBuildingLocationList; }
            set { _GuildBuildingLocationList = value; }
        }

        /// <summary>
        /// Id and TemplateId (tag 16) are separate ints, and nothing here ties one to the other.
        /// </summary>
        private int _Id;
        [ProtoBuf.ProtoMemberAttribute(6, Name = @"Id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// The localization flag and key are separate fields, with no check between them.
        /// </summary>
        private bool _IsNeedLocalization;
        [ProtoBuf.ProtoMemberAttribute(7, Name = @"IsNeedLocalization", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsNeedLocalization
        {
            get { return _IsNeedLocalization; }
            set { _IsNeedLocalization = value; }
        }

        private string _LocalizationKey;
        [ProtoBuf.ProtoMemberAttribute(8, Name = @"LocalizationKey", DataFormat = ProtoBuf.DataFormat.Default)]
        public string LocalizationKey
        {
            get { return _LocalizationKey; }
            set { _LocalizationKey = value; }
        }

        private string _Name;
        [ProtoBuf.ProtoMemberAttribute(9, Name = @"Name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// PlanetLikeBuildings (10) sorts before Planets (11) in ordinal order because upper-case L
        /// comes before lower-case s.
        /// </summary>
        private List<EllaLio.ProjectX.Common.GDBPlanetLikeBuildingInfo> _PlanetLikeBuildings = new List<EllaLio.ProjectX.Common.GDBPlanetLikeBuildingInfo>();
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"PlanetLikeBuildings", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<EllaLio.ProjectX.Common.GDBPlanetLikeBuildingInfo> PlanetLikeBuildings
        {
            get { return _PlanetLikeBuildings; }
            set { _PlanetLikeBuildings = value; }
        }

        private List<EllaLio.ProjectX.Common.GDBPlanetInfo> _Planets = new List<EllaLio.ProjectX.Common.GDBPlanetInfo>();
        [ProtoBuf.ProtoMemberAttribute(11, Name = @"Planets", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<EllaLio.ProjectX.Common.GDBPlanetInfo> Planets
        {
            get { return _Planets; }
            set { _Planets = value; }
        }

        /// <summary>
        /// SolarsystemType is a bare int and is read back exactly as the data holds it.
        /// </summary>
        private int _SolarsystemType;
        [ProtoBuf.ProtoMemberAttribute(12, Name = @"SolarsystemType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int SolarsystemType
        {
            get { return _SolarsystemType; }
            set { _SolarsystemType = value; }
        }

        /// <summary>
        /// Space stations here are full GDBSpaceStationInfo messages, the same type as a building's
        /// PortalStation.
        /// </summary>
        private List<EllaLio.ProjectX.Common.GDBSpaceStationInfo> _SpaceStations = new List<EllaLio.ProjectX.Common.GDBSpaceStationInfo>();
        [ProtoBuf.ProtoMemberAttribute(13, Name = @"SpaceStations", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<EllaLio.ProjectX.Common.GDBSpaceStationInfo> SpaceStations
        {
            get { return _SpaceStations; }
            set { _SpaceStations = value; }
        }

        /// <summary>
        /// A single nested star, not a list, so a system holds at most one star.
        /// </summary>
        private EllaLio.ProjectX.Common.GDBStarInfo _Star;
        [ProtoBuf.ProtoMemberAttribute(14, Name = @"Star", DataFormat = ProtoBuf.DataFormat.Default)]
        public EllaLio.ProjectX.Common.GDBStarInfo Star
        {
            get { return _Star; }
            set { _Star = value; }
        }

        /// <summary>
        /// Star gates and wormhole gates are kept in separate lists, written as repeated embedded
        /// messages under tags 15 and 17.
        /// </summary>
        private List<EllaLio.ProjectX.Common.GDBStargateInfo> _StarGates = new List<EllaLio.ProjectX.Common.GDBStargateInfo>();
        [ProtoBuf.ProtoMemberAttribute(15, Name = @"StarGates", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<EllaLio.ProjectX.Common.GDBStargateInfo> StarGates
        {
            get { return _StarGates; }
            set { _StarGates = value; }
        }

        private int _TemplateId;
        [ProtoBuf.ProtoMemberAttribute(16, Name = @"TemplateId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int TemplateId
        {
            get { return _TemplateId; }
            set { _TemplateId = value; }
        }

        private List<EllaLio.ProjectX.Common.GDBWormholeGateInfo> _WormholeGates = new List<EllaLio.ProjectX.Common.GDBWormholeGateInfo>();
        [ProtoBuf.ProtoMemberAttribute(17, Name = @"WormholeGates", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<EllaLio.ProjectX.Common.GDBWormholeGateInfo> WormholeGates
        {
            get { return _WormholeGates; }
            set { _WormholeGates = value; }
        }

        // A system kept off the star map, as GDBSolarSystemSimpleInfo.IsHide; field number chosen
        // as the next free one.
        private bool _IsHide;
        /// <summary>
        /// Data written before tag 18 existed has no IsHide entry, so it reads back as false, the
        /// not-hidden value.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(18, Name = @"IsHide", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool IsHide
        {
            get { return _IsHide; }
            set { _IsHide = value; }
        }
    }
}
