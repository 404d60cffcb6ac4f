/*
 * Data shapes for guild flagships: the stored static record of a flagship, hangar basic and detail
 * info, a lighter in-space record, a scene summary and timed offline buffs. The static and
 * in-space records create their module slot and offline buff lists empty, so those lists never
 * start null. The other types have no constructor, and their reference fields start null. The
 * hangar detail keeps separate version numbers for its basic info and its ship list, so each part
 * can be judged stale on its own.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildStaticFlagShipInstanceInfo   // 军团静态旗舰实例实例数据结构
    {
        public ulong m_instanceId;  // 舰船实例id
        public int m_shipConfId;   // 舰船配置id
        public string m_shipName;  // 舰船自定义名称
        public bool m_isDestroyed; // 是否被摧毁

        public double m_currFuel;   // 当前燃料
        public List<int> m_moduleSlotList;  //装配的舰船配件
        public uint m_armorCurr;   // 当前装甲值
        public uint m_shieldCurr; //  当前护盾
        public int m_shipHangarIndex;  // 所在的旗舰机库的索引

        public bool m_isDeleted;    // 是否已被删除
        
        public DateTime m_unpackTime;
        public int m_storeItemIndex;

        public PlayerSimplestInfo m_captainInfo; //舰船驾船员信息

        public int m_solarSystemId;
        public ShipState m_shipState;

        public DateTime m_shipDestroyedTime; // 被摧毁时间

        public List<OffLineBufInfo> m_offLineBufList;

        public GuildStaticFlagShipInstanceInfo()
        {
            m_moduleSlotList = new List<int>();
            // Unpack time defaults to DateTime.MinValue and store item index to -1 until assigned.
            m_unpackTime = DateTime.MinValue;
            m_storeItemIndex = -1;

            m_offLineBufList = new List<OffLineBufInfo>();
        }
    }

    [Serializable]
    public class GuildFlagShipHangarBasicInfo
    {
        public int m_solarSystemId; // 旗舰机库所在星团ID
        public ulong m_buildingInstanceId; // 制造旗舰机库ID
        public int m_buildingLevel; // 制造旗舰机库等级
        public bool m_isDestroyed; // 制造旗舰机库是否被摧毁
        public bool m_isRecycled; // 制造旗舰机库是否被回收
        public DateTime m_deployedTime; // 建造时间
    }

    [Serializable]
    public class GuildFlagShipHangarDetailInfo
    {
        public ulong m_instanceId; // 旗舰机库ID
        public GuildFlagShipHangarBasicInfo m_basicInfo; // 基础信息	
        public List<GuildStaticFlagShipInstanceInfo> m_shipList; // 旗舰信息列表
        public int m_basicInfoVersion; // 基础信息版本号，用于判断信息是否已过期
        public int m_shipListVersion; // 旗舰信息列表版本号，用于判断信息是否已过期
    }

    /// <summary>
    /// Holds a subset of the static record's fields: no hangar index, captain, destroyed or deleted
    /// flags, or store data.
    /// </summary>
    [Serializable]
    public class GuildFlagShipInSpaceInfo   // 军团动态旗舰实例实例数据结构
    {
        public ulong m_instanceId;  // 舰船实例id
        public int m_shipConfId;   // 舰船配置id
        public string m_shipName;  // 舰船自定义名称

        public double m_currFuel;   // 当前燃料
        public List<int> m_moduleSlotList;  //装配的舰船配件
        public uint m_armorCurr;   // 当前装甲值
        public uint m_shieldCurr; //  当前护盾
        public ShipState m_shipState;

        public List<OffLineBufInfo> m_offLineBufList;

        public GuildFlagShipInSpaceInfo()
        {
            m_moduleSlotList = new List<int>();
            m_offLineBufList = new List<OffLineBufInfo>();
        }
    }

    [Serializable]
    public class GuildFlagShipSceneInfo
    {
        public int m_confId;   // 舰船配置id
        public int m_shipHangarIndex;  // 所在的旗舰机库的索引
        public string m_shipName;  // 舰船自定义名称
        /// <summary>
        /// State is kept as a plain int here, not as the ShipState used in the other records.
        /// </summary>
        public int m_state;
    }

    /// <summary>
    /// One buff on a ship, named by config id and lasting until m_lifeEndTime.
    /// </summary>
    [Serializable]
    public class OffLineBufInfo
    {
        public int m_configId;
        public DateTime m_lifeEndTime;
    }
}
