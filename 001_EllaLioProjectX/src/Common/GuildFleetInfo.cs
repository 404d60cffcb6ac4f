/*
 * Guild fleet data: members whose fleet positions are stored as bits of one uint, fleets with a
 * member list and formation settings, a list of fleets, and per-member live ship data. It also
 * holds a fleet summary naming its commander and a player's fleet summary within a star system.
 * GuildFleetMemberInfo's set, unset, check and list methods all read or write the same
 * m_memberPosition mask, where FleetPosition value n owns bit n.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildFleetMemberInfo
    {
        public string m_memberGameUserId;
        public uint m_memberPosition;
        public int m_navigatorSubstituteSeq;  // 航行员接替优先级，-1表示没有设置
        public int m_fireControllerSubstituteSeq;    // 火力官接替优先级，-1表示没有设置

        public GuildFleetMemberInfo()
        {
            m_navigatorSubstituteSeq = -1;
            m_fireControllerSubstituteSeq = -1;
        }

        /// <summary>
        /// Position values must stay in 0 to 31, because C# masks a uint shift count to five bits,
        /// so 32 would address bit 0.
        /// </summary>
        public bool CheckFleetPosition(ConfigData.FleetPosition position)
        {
            // With positions 0 and 2 set, the mask is 5; checking 1 gives (5 >> 1) & 1 = 0, so the
            // result is false.
            return ((m_memberPosition >> (int)position) & 1) != 0;
        }

        public void SetFleetPosition(ConfigData.FleetPosition position)
        {
            // Setting a position that is already held leaves the mask unchanged.
            m_memberPosition |= ((uint)1 << (int)position);
        }

        public void UnsetFleetPosition(ConfigData.FleetPosition position)
        {
            // Clears only that bit; other positions stay.
            m_memberPosition &= ~((uint)1 << (int)position);
        }

        public void ClearFleetPosition()
        {
            m_memberPosition = 0;
        }

        public List<ConfigData.FleetPosition> GetAllFleetPositions()
        {
            List<ConfigData.FleetPosition> result = new List<ConfigData.FleetPosition>();
            // Only positions 0, 1 and 2 are examined, so bits above 2 never appear in the result;
            // positions come back in ascending order.
            for (ushort i = 0; i < 3; ++i)
            {
                ConfigData.FleetPosition position = (ConfigData.FleetPosition)i;
                if (this.CheckFleetPosition(position))
                {
                    result.Add(position);
                }
            }
            return result;
        }
    }

    [Serializable]
    public class GuildFleetInfo
    {
        public ulong m_fleetInstanceId;  // 军团舰队ID
        public int m_fleetSeqId;  // 军团舰队序列ID
        public string m_fleetCustomName; // 舰队自定义名称，为空表示没有设置自定义名称
        public List<GuildFleetMemberInfo> m_fleetMemberList; //舰队成员列表

        public int m_formationConfId; // 舰队阵型配置ID
        public bool m_allowToJoinFleetManual; // 开启军团旗舰的护航请求功能
        public bool m_isFormationActive; // 如果这个值是true，表示是当前active的舰队，false不是当前active的舰队

        public GuildFleetInfo()
        {
            m_fleetMemberList = new List<GuildFleetMemberInfo>();
        }
    }

    [Serializable]
    public class GuildFleetListInfo
    {
        public List<GuildFleetInfo> m_fleetList;

        public GuildFleetListInfo()
        {
            m_fleetList = new List<GuildFleetInfo>();
        }
    }

    [Serializable]
    public class GuildFleetMemberDynamicInfo
    {
        public string m_gameUserId;
        public int m_currShipConfigId;
        public int m_currShipLocation;
        public bool m_isInSpace;
    }

    [Serializable]
    public class GuildFleetSimpleInfo
    {
        public ulong m_fleetInstanceId; // 军团舰队ID
        public int m_fleetSeqId; // 军团舰队序列ID
        public string m_fleetCustomName; // 舰队自定义名称，为空表示没有设置自定义名称
        public int m_fleetMemberCount; //舰队成员数量
        public string m_fleetCommanderName;// 舰队指挥官名字
        public int m_fleetCommanderAvatarId;// 舰队指挥官头像ID
        public string m_fleetCommanderGameUserId;// 舰队指挥官UserID
        public string m_fleetFireControllerGameUserId; // 舰队火力官UserID
        public string m_fleetNavigatorGameUserId; // 舰队航行员UserID
    }

    [Serializable]
    public class SolarSystemPlayerGuildFleetInfo // 星团里军团舰队的摘要信息
    {
        public ulong m_fleetId; // 舰队ID
        public List<ConfigData.FleetPosition> m_fleetPositionList; // 舰队职责列表
        public bool m_isFormationActive; // 是否是当前使用的舰队
        public FormationType m_formationType;
    }
}
