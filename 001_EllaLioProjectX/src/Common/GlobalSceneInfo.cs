/*
 * Serializable struct placing an object by scene id, scene instance and position; the nullable
 * wormhole-gate field lets a location carry gate data or none.
 */
using System;
using Dest.Math;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public struct GlobalSceneInfo
    {
        public uint m_objId;
        public Vector3D m_location;
        public int m_sceneId;
        public uint m_sceneInstanceId;
        public string m_sceneReplaceName;
        public WormholeGateInfo? m_wormholeGateInfo;
        public int m_wormholeTunnelDestSolarSystemId;
        public ulong m_guildBuildingInstanceId;
    }
}
