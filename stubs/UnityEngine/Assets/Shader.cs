// Stand-in for the Unity engine: Shader, known by name; property names map to stable ids.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

        public static int PropertyToID(string name)
        {
            lock (s_ids)
            {
                if (!s_ids.TryGetValue(name, out int id))
                {
                    id = s_ids.Count + 1;
                    s_ids[name] = id;
                }
                return id;
            }
        }

        internal static string IdToName(int id)
        {
            lock (s_ids)
            {
                foreach (var kv in s_ids) if (kv.Value == id) return kv.Key;
            }
            return null;
        }

        /// <summary>The shader of that name; the stand-in knows every name asked for.</summary>
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (!s_shaders.TryGetValue(name, out var s))
            {
                s = new Shader { name = name };
                s_shaders[name] = s;
            }
            return s;
        }
    }
}
