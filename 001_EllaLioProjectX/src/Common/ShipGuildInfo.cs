using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild and alliance a ship in space flies for, and its fleet setting in that guild.
    /// </summary>
    [Serializable]
    public class ShipGuildInfo
    {
        public uint m_guildId;
        public string m_codeName;
        public uint m_allianceId;
        public string m_allianceName;
        public GuildFleetPersonalSetting m_guildFleetSetting;
    }
}
