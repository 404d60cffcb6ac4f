/*
 * Keeps a ship's guild and alliance data as given to Initialize. While that data is null, reads
 * return defaults: 0 ids, a null code name, an empty alliance name and a default fleet setting.
 * UpdateShipGuildInfo overwrites the stored ShipGuildInfo fields in place, then raises
 * EventOnShipGuildInfoUpdate with the owner ship and the new ids.
 */
using EllaLio.ConfigData;
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LogicBlockShipCompGuildInfo
    {
        public event Action<ILBSpaceTarget, uint, uint> EventOnShipGuildInfoUpdate;

        protected ILBInSpaceShip m_shipOwner;
        protected ShipGuildInfo m_shipGuildInfo;

        public LogicBlockShipCompGuildInfo()
        {
        }

        public bool Initialize(ILBInSpaceShip owner, ShipGuildInfo guildInfo)
        {
            m_shipOwner = owner;
            m_shipGuildInfo = guildInfo;

            return true;
        }

        public bool PostInitialize()
        {
            return true;
        }

        public uint GetGuildId()
        {
            return m_shipGuildInfo == null ? 0 : m_shipGuildInfo.m_guildId;
        }

        public string GetGuildCodeName()
        {
            return m_shipGuildInfo == null ? null : m_shipGuildInfo.m_codeName;
        }

        public uint GetAllianceId()
        {
            return m_shipGuildInfo == null ? 0 : m_shipGuildInfo.m_allianceId;
        }

        public string GetAllianceName()
        {
            // When unset this returns an empty string, not null as GetGuildCodeName does.
            return m_shipGuildInfo == null ? string.Empty : m_shipGuildInfo.m_allianceName;
        }

        public GuildFleetPersonalSetting GetGuildFleetSetting()
        {
            return m_shipGuildInfo == null ? default(GuildFleetPersonalSetting) : m_shipGuildInfo.m_guildFleetSetting;
        }

        /// <summary>
        /// Unlike the getters, there is no null check here, so Initialize must have supplied a
        /// non-null info object. Fields are written before the event fires, so handlers see the new
        /// values.
        /// </summary>
        public void UpdateShipGuildInfo(uint guildId, string codeName, uint allianceId, string allianceName)
        {
            m_shipGuildInfo.m_guildId = guildId;
            m_shipGuildInfo.m_codeName = codeName;
            m_shipGuildInfo.m_allianceId = allianceId;
            m_shipGuildInfo.m_allianceName = allianceName;

            // ntf
            if (EventOnShipGuildInfoUpdate != null)
            {
                EventOnShipGuildInfoUpdate(m_shipOwner, m_shipGuildInfo.m_guildId, m_shipGuildInfo.m_allianceId);
            }
        }

        /// <summary>
        /// No event is raised here, unlike in UpdateShipGuildInfo.
        /// </summary>
        public void UpdateGuildFleetPersonalSetting(GuildFleetPersonalSetting setting)
        {
            m_shipGuildInfo.m_guildFleetSetting = setting;
        }
    }
}
