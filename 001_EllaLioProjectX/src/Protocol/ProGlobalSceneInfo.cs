/*
 * Describes one scene: object id, scene id, instance id, a double-precision Location, an optional
 * SceneReplaceName and a GuildBuildingInstanceId. The remaining fields carry wormhole data,
 * including a star group id, destination solar systems, a timestamp, a rarity flag and a tunnel
 * destination.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace EllaLio.ProjectX.Protocol
{
    [ProtoContract]
    public class ProGlobalSceneInfo
    {
        [ProtoMember(1)]
        public uint ObjId { get; set; }

        [ProtoMember(2)]
        public ProVectorDouble Location { get; set; }

        [ProtoMember(3)]
        public int SceneId { get; set; }

        [ProtoMember(4)]
        public uint SceneInstanceId { get; set; }

        [ProtoMember(5)]
        public string SceneReplaceName { get; set; }

        /// <summary>
        /// Set when the scene is a wormhole gate; the Wormhole* members below describe it.
        /// </summary>
        [ProtoMember(6)]
        public bool HasWormholeGate { get; set; }

        [ProtoMember(7)]
        public int WormholeStarGroupId { get; set; }

        /// <summary>
        /// This list starts empty, so a scene without a wormhole gate still carries a non-null
        /// list.
        /// </summary>
        [ProtoMember(8)]
        public List<int> WormholeDestSolarSystemIdList { get; set; } = new List<int>();

        [ProtoMember(9)]
        public long WormholeTimeStamp { get; set; }

        [ProtoMember(10)]
        public bool WormholeIsRare { get; set; }

        [ProtoMember(11)]
        public int WormholeTunnelDestSolarSystemId { get; set; }

        [ProtoMember(12)]
        public ulong GuildBuildingInstanceId { get; set; }
    }
}
