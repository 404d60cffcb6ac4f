// Stand-in for the game server: the avatars a player may take, from the config data the client ships.
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace GameServer
{
    /// <summary>
    /// ConfigDataNpcTalkerResInfo.asset under the config data folder: the rows flagged CanBePlayer,
    /// by id. The character screen offers these for a faction and profession; the server takes
    /// only an avatar that the row allows for the asked faction, profession and gender.
    /// </summary>
    public class PlayerAvatars
    {
        private readonly Dictionary<int, ConfigDataNpcTalkerResInfo> m_rows = new Dictionary<int, ConfigDataNpcTalkerResInfo>();

        public static PlayerAvatars Load(string dataRoot, Action<string> log)
        {
            var avatars = new PlayerAvatars();
            foreach (var row in ConfigDataFiles.ReadRows<ConfigDataNpcTalkerResInfo>(dataRoot, "ConfigDataNpcTalkerResInfo.asset", log))
            {
                if (row.CanBePlayer)
                {
                    avatars.m_rows[row.ID] = row;
                }
            }
            return avatars;
        }

        public int Count
        {
            get { return m_rows.Count; }
        }

        /// <summary>
        /// Whether a player of the faction and profession may wear the avatar, with its gender.
        /// </summary>
        public bool Allows(int avatarId, GrandFaction faction, ProfessionType profession, GenderType gender)
        {
            ConfigDataNpcTalkerResInfo row;
            if (!m_rows.TryGetValue(avatarId, out row))
            {
                return false;
            }
            return row.Gender == gender && row.RaceList.Contains(faction) && row.ProfessionList.Contains(profession);
        }
    }
}
