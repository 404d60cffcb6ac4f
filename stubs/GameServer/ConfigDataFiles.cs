// Stand-in for the game server: reading the config data the client ships.
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf.Meta;

namespace GameServer
{
    /// <summary>
    /// The config data files under the data root's config data folder: each holds the protobuf
    /// bytes of a List&lt;T&gt; of rows, as the client's loader reads them.
    /// </summary>
    public static class ConfigDataFiles
    {
        /// <summary>
        /// The rows of the named file; none without a data root or the file, or when it does not
        /// read (logged).
        /// </summary>
        public static List<T> ReadRows<T>(string dataRoot, string fileName, Action<string> log)
        {
            if (string.IsNullOrEmpty(dataRoot))
            {
                return new List<T>();
            }
            var file = Path.Combine(dataRoot, GalaxyStartLocations.ConfigDataFolder, fileName);
            return File.Exists(file) ? ReadFile<T>(file, "config", log) : new List<T>();
        }

        /// <summary>
        /// The rows of one file; none when it does not read (logged after logPrefix).
        /// </summary>
        public static List<T> ReadFile<T>(string file, string logPrefix, Action<string> log)
        {
            try
            {
                using (var stream = File.OpenRead(file))
                {
                    var rows = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<T>)) as List<T>;
                    if (rows != null)
                    {
                        return rows;
                    }
                }
            }
            catch (Exception e)
            {
                log(string.Format("{0}: {1} does not read: {2}", logPrefix, Path.GetFileName(file), e.Message));
            }
            return new List<T>();
        }
    }
}
