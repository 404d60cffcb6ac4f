// Stand-in for the Unity engine: Material, a shader and the values of its properties (kept, not drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
        // A material kept in a prefab file, as the engine reads it from its asset.
        Material() : this((Shader)null) { }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var kv in source.m_values) m_values[kv.Key] = kv.Value;
        }

        public Shader shader { get; set; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        T Get<T>(string name, T fallback) { return m_values.TryGetValue(name, out var v) && v is T t ? t : fallback; }

        static string Name(int id) { return Shader.IdToName(id) ?? ("#" + id); }

        /// <summary>
        /// True only for a property set on this material or copied from its source, not for one its
        /// shader declares, unlike Unity, where HasProperty asks the shader.
        /// </summary>
        public bool HasProperty(string name) { return m_values.ContainsKey(name); }
        public bool HasProperty(int nameID) { return HasProperty(Name(nameID)); }

        public void SetFloat(string name, float value) { m_values[name] = value; }
        public void SetFloat(int nameID, float value) { SetFloat(Name(nameID), value); }
        public float GetFloat(string name) { return Get(name, 0f); }
        public float GetFloat(int nameID) { return GetFloat(Name(nameID)); }
        public void SetInt(string name, int value) { m_values[name] = (float)value; }
        public int GetInt(string name) { return (int)Get(name, 0f); }
        public void SetColor(string name, Color value) { m_values[name] = value; }
        public void SetColor(int nameID, Color value) { SetColor(Name(nameID), value); }
        public Color GetColor(string name) { return Get(name, new Color(0f, 0f, 0f, 0f)); }
        public void SetVector(string name, Vector4 value) { m_values[name] = value; }
        public void SetVector(int nameID, Vector4 value) { SetVector(Name(nameID), value); }
        public void SetTexture(string name, Texture value) { m_values[name] = value; }
        public void SetTexture(int nameID, Texture value) { SetTexture(Name(nameID), value); }
        public void SetTextureOffset(string name, Vector2 value) { m_values[name + "_ST.offset"] = value; }
        public Vector2 GetTextureOffset(string name) { return Get(name + "_ST.offset", Vector2.zero); }
        public void SetTextureScale(string name, Vector2 value) { m_values[name + "_ST.scale"] = value; }
        public Vector2 GetTextureScale(string name) { return Get(name + "_ST.scale", Vector2.one); }
    }
}
