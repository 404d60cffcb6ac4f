using System;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime.Resource
{
    /// <summary>
    /// Builds a GameObject hierarchy from a prefab file of this build, a JSON object:
    /// { "name": "Root", "active": true,
    ///   "components": [ { "type": "UnityEngine.UI.Text", "fields": { "text": "..." } } ],
    ///   "children": [ { "name": "Child", ... } ] }
    /// A component type is a full name ("Assembly@Full.Name" or a name found in the loaded
    /// assemblies); its fields set public fields or properties of strings, numbers, bools and
    /// enums.
    /// </summary>
    public static class PrefabFileReader
    {
        public static GameObject Read(string json)
        {
            using (var doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
            {
                return CreateNode(doc.RootElement, null);
            }
        }

        private static GameObject CreateNode(JsonElement node, Transform parent)
        {
            JsonElement value;
            var name = node.TryGetProperty("name", out value) ? value.GetString() : "GameObject";
            var go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            if (node.TryGetProperty("components", out value))
            {
                foreach (var componentDesc in value.EnumerateArray())
                {
                    AddComponent(go, componentDesc);
                }
            }
            if (node.TryGetProperty("children", out value))
            {
                foreach (var child in value.EnumerateArray())
                {
                    CreateNode(child, go.transform);
                }
            }
            if (node.TryGetProperty("active", out value) && value.ValueKind == JsonValueKind.False)
            {
                go.SetActive(false);
            }
            return go;
        }

        private static void AddComponent(GameObject go, JsonElement componentDesc)
        {
            JsonElement value;
            if (!componentDesc.TryGetProperty("type", out value))
            {
                return;
            }
            var type = ClassLoader.Instance.LoadType(new TypeDNName(value.GetString()));
            if (type == null || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError(string.Format("PrefabFileReader: {0} is not a component type", value.GetString()));
                return;
            }
            var component = go.GetComponent(type) ?? go.AddComponent(type);
            if (component == null || !componentDesc.TryGetProperty("fields", out value))
            {
                return;
            }
            foreach (var field in value.EnumerateObject())
            {
                SetMember(component, field.Name, field.Value);
            }
        }

        private static void SetMember(object target, string memberName, JsonElement value)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
            var type = target.GetType();
            var field = type.GetField(memberName, flags);
            var property = field == null ? type.GetProperty(memberName, flags) : null;
            var memberType = field != null ? field.FieldType : property != null && property.CanWrite ? property.PropertyType : null;
            if (memberType == null)
            {
                Debug.LogError(string.Format("PrefabFileReader: {0} has no member {1}", type.Name, memberName));
                return;
            }
            object converted;
            if (memberType == typeof(string))
            {
                converted = value.GetString();
            }
            else if (memberType == typeof(bool))
            {
                converted = value.GetBoolean();
            }
            else if (memberType.IsEnum)
            {
                converted = Enum.Parse(memberType, value.ToString());
            }
            else if (memberType.IsPrimitive)
            {
                converted = Convert.ChangeType(value.GetDouble(), memberType);
            }
            else
            {
                Debug.LogError(string.Format("PrefabFileReader: member {0}.{1} of type {2} can not be set", type.Name, memberName, memberType.Name));
                return;
            }
            if (field != null)
            {
                field.SetValue(target, converted);
            }
            else
            {
                property.SetValue(target, converted);
            }
        }
    }
}
