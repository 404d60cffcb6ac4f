using System;
using System.Collections.Generic;
using Dest.Math;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A signal left by another player (or a fake NPC invader) that leads into a dynamic scene where
    /// that player can be fought.
    /// </summary>
    [Serializable]
    public class PVPSignalInfo
    {
        public SignalType m_type;
        public ulong m_instanceId;
        public uint m_dynamicSceneInstanceId;
        // The config id of the player's ship in the scene, shown by its ship name.
        public int m_dynamicScenePlayerShipId;
        public int m_dynamicSceneRelativeQuestId;
        public int m_solarSystemId;
        public Vector3D m_location;
        public DateTime m_expiryTime;
        public PlayerSimpleInfo m_srcPlayerInfo;
        public SignalInfo m_sourceSignal;
        public NpcInvadeInfo m_npcInvadeInfo;
        public List<int> m_captainShipList = new List<int>();
        public List<ItemInfo> m_rewardList = new List<ItemInfo>();
    }
}
