// Stand-in for the game server: the configurable constants it reads from the config data the client ships.
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace GameServer
{
    /// <summary>
    /// ConfigDataConfigableConst.asset under the config data folder (the protobuf bytes of a
    /// List&lt;ConfigDataConfigableConst&gt;, as the client's loader reads it), by id. A missing
    /// folder, file or id reads as 0.
    /// </summary>
    public class ConfigConstants
    {
        private readonly Dictionary<int, int> m_values = new Dictionary<int, int>();

        public static ConfigConstants Load(string dataRoot, Action<string> log)
        {
            var constants = new ConfigConstants();
            foreach (var row in ConfigDataFiles.ReadRows<ConfigDataConfigableConst>(dataRoot, "ConfigDataConfigableConst.asset", log))
            {
                constants.m_values[row.ID] = row.Value;
            }
            return constants;
        }

        public int Get(ConfigableConstId id)
        {
            int value;
            return m_values.TryGetValue((int)id, out value) ? value : 0;
        }
    }
}
