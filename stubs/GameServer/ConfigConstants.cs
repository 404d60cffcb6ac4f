// Stand-in for the game server: the configurable constants it reads from the config data the client ships.
using System;
using System.Collections.Generic;
using System.IO;
using EllaLio.ConfigData;
using ProtoBuf.Meta;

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
            if (string.IsNullOrEmpty(dataRoot))
            {
                return constants;
            }
            var file = Path.Combine(dataRoot, GalaxyStartLocations.ConfigDataFolder, "ConfigDataConfigableConst.asset");
            if (!File.Exists(file))
            {
                return constants;
            }
            try
            {
                using (var stream = File.OpenRead(file))
                {
                    var rows = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<ConfigDataConfigableConst>)) as List<ConfigDataConfigableConst>;
                    if (rows != null)
                    {
                        foreach (var row in rows)
                        {
                            constants.m_values[row.ID] = row.Value;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log(string.Format("config: {0} does not read: {1}", Path.GetFileName(file), e.Message));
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
