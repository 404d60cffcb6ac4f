// Stand-in for the game server's config data loader: the common logic's
// ConfigDataHelper.ConfigDataLoader, whose row lookups (GetConfigData<Table>(id)) it answers from the
// shipped rows the stand-in reads (ConfigDataFiles), so the stand-in runs the game's own helpers
// where they read the tables. It serves no other member.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace GameServer
{
    public class ServerConfigDataLoader : DispatchProxy
    {
        private string m_dataRoot;
        private readonly Dictionary<Type, Dictionary<int, object>> m_tables = new Dictionary<Type, Dictionary<int, object>>();

        /// <summary>
        /// The loader the common logic reads: the client's where one runs in this process (the
        /// tests' in-process server), else one over the shipped rows under dataRoot.
        /// </summary>
        public static IConfigDataLoader CommonLoader(string dataRoot)
        {
            if (ConfigDataHelper.ConfigDataLoader == null)
            {
                var loader = Create<IConfigDataLoader, ServerConfigDataLoader>();
                ((ServerConfigDataLoader)(object)loader).m_dataRoot = dataRoot;
                ConfigDataHelper.ConfigDataLoader = loader;
            }
            return ConfigDataHelper.ConfigDataLoader;
        }

        protected override object Invoke(MethodInfo method, object[] args)
        {
            if (!method.Name.StartsWith("GetConfigData") || args.Length != 1 || !(args[0] is int))
            {
                throw new NotSupportedException("the stand-in's loader answers row lookups only: " + method.Name);
            }
            var type = method.ReturnType;
            lock (m_tables)
            {
                Dictionary<int, object> rows;
                if (!m_tables.TryGetValue(type, out rows))
                {
                    rows = new Dictionary<int, object>();
                    var id = type.GetProperty("ID");
                    var read = typeof(ConfigDataFiles).GetMethod("ReadRows").MakeGenericMethod(type);
                    foreach (var row in (IEnumerable)read.Invoke(null, new object[] { m_dataRoot, type.Name + ".asset", (Action<string>)(line => { }) }))
                    {
                        rows[(int)id.GetValue(row)] = row;
                    }
                    m_tables[type] = rows;
                }
                object found;
                return rows.TryGetValue((int)args[0], out found) ? found : null;
            }
        }
    }
}
